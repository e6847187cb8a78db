/*
 * Gives a summary item a value identity. The constructor copies the item's type and related step
 * id, and Equals and GetHashCode use only those two. Handles made from different items with the
 * same type and id therefore compare equal.
 */
using System;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    /// <summary>
    /// Identifies a summary item by its type and the id of its step.
    /// </summary>
    public class SummaryItemHandle
    {
        public SummaryItemHandle(SummaryItem item)
        {
            this.Type = item.Type;
            // Copied once, so a later change to the item's RelatedId does not reach this handle.
            this.RelatedId = item.RelatedId;
        }

        public SummaryItemType Type { get; private set; }

        public Guid RelatedId { get; private set; }

        public override bool Equals(object obj)
        {
            SummaryItemHandle handle = obj as SummaryItemHandle;
            if (handle == null)
            {
                return false;
            }

            return this.Type == handle.Type && this.RelatedId == handle.RelatedId;
        }

        public override int GetHashCode()
        {
            return this.Type.GetHashCode() ^ this.RelatedId.GetHashCode();
        }
    }
}
