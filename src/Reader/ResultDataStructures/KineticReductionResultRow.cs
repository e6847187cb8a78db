/*
 * A result row that adds the average, standard deviation and coefficient of variation of a kinetic
 * reduction, and returns them or its value through GetValue.
 */
using Brimerel.MIP.Platform.Domain;
using System;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class KineticReductionResultRow : ResultRow
    {
        public KineticReductionResultRow()
        {
            // Statistics that are never set read as NaN rather than 0, so a missing average cannot
            // pass for a real zero.
            this.SD = this.CV = this.AVG = double.NaN;
        }

        public double AVG { get; set; }

        public double SD { get; set; }

        public double CV { get; set; }

        public override double GetValue(ResultField field)
        {
            switch (field)
            {
                case ResultField.ResultValue:
                    // A null value is reported as 0.
                    return this.Value == null ? 0 : this.Value.Value;
                case ResultField.ResultAverage:
                    return this.AVG;
                case ResultField.ResultSD:
                    return this.SD;
                case ResultField.ResultCV:
                    return this.CV;
                default:
                    throw new NotSupportedException(string.Format("Result field {0} not supported by {1}", field, this.GetType()));
            }
        }
    }
}
