/*
 * A result row that also carries a category text and an integer color.
 */
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class ClassificationResultRow : ResultRow
    {
        public ClassificationResultRow()
        {
        }

        public string Category { get; set; }
        public int Color { get; set; }
    }
}
