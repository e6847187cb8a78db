using System;
using System.Collections.Generic;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    /// <summary>
    /// An item of the summary view: the columns and rows that sum up one calculation.
    /// </summary>
    public class SummaryItem
    {
        /// <summary>
        /// The lists and the row dictionaries are stored by reference, so later changes by the
        /// caller show through this item.
        /// </summary>
        public SummaryItem(SummaryItemType type, IList<Tuple<String, String>> fixedColumns,
            IList<Tuple<String, String>> stepColumns, IList<IDictionary<String, SummaryCell>> rows)
        {
            this.Type = type;
            this.FixedColumns = fixedColumns;
            this.StepColumns = stepColumns;
            this.Rows = rows;
        }

        public SummaryItemType Type { get; private set; }

        public IList<Tuple<String, String>> FixedColumns { get; private set; }

        public IList<Tuple<String, String>> StepColumns { get; private set; }

        public IList<IDictionary<String, SummaryCell>> Rows { get; private set; }

        /// <summary>
        /// The id of the step whose calculation this item sums up.
        /// </summary>
        public Guid RelatedId { get; protected set; }

        /// <summary>
        /// The handle that identifies this item.
        /// </summary>
        public SummaryItemHandle Handle
        {
            // Each read builds a new handle, so compare handles with Equals, never by reference.
            get { return this.GetHandle(); }
        }

        /// <summary>
        /// Derived classes may override this to hand out a different handle.
        /// </summary>
        protected virtual SummaryItemHandle GetHandle()
        {
            return new SummaryItemHandle(this);
        }
    }
}
