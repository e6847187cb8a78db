/*
 * A result row that holds absorbance and an optional transmittance. GetValue maps result fields to
 * these or to the row's value and throws for any other field.
 */
using Brimerel.MIP.Platform.Domain;
using System;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class PhotometricResultRow : ResultRow
    {
        public double Absorbance { get; set; }

        public double? Transmittance { get; set; }

        public override double GetValue(ResultField field)
        {
            switch (field)
            {
                case ResultField.ResultValue:
                    return this.Value == null ? 0 : this.Value.Value;
                case ResultField.ResultTransmittance:
                    // A missing transmittance reads as 0, as a null value does above. Absorbance
                    // is not nullable and is returned as stored.
                    return this.Transmittance.HasValue ? this.Transmittance.Value : 0;
                case ResultField.ResultAbsorbance:
                    return this.Absorbance;
                default:
                    throw new NotSupportedException(string.Format("Result field {0} not supported by {1}", field, this.GetType()));
            }
        }
    }
}
