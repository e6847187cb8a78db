/*
 * A result row with a normalization reference value. GetValue returns that value or the row's
 * value, and throws NotSupportedException for any other field.
 */
using Brimerel.MIP.Platform.Domain;
using System;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class NormalizationResultRow : ResultRow
    {
        public double ReferenceValue { get; set; }

        public override double GetValue(ResultField field)
        {
            switch (field)
            {
                case ResultField.ResultValue:
                    // A null value reads as 0, so callers always get a number.
                    return this.Value == null ? 0 : this.Value.Value;
                case ResultField.NormalizationReferenceValue:
                    return this.ReferenceValue;
                default:
                    throw new NotSupportedException(string.Format("Result field {0} not supported by {1}", field, this.GetType()));
            }
        }
    }
}
