/*
 * Records one quality-control rule outcome with its tag, rule, comparison, pass flag, display
 * text, colour and rule index; there is no GetValue override.
 */
using System;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class QualityControlResultRow : ResultRow
    {
        public String Tag { get; set; }
        public String Rule { get; set; }
        public bool Passed { get; set; }
        public String Text { get; set; }
        public Int32 Color { get; set; }
        public Int32 RuleIndex { get; set; }
        public string Comparison { get; set; }
    }
}
