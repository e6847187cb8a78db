/*
 * Stores the intermediate and final numbers of an absorbance calculation: blank value, correction
 * factor, blanked and corrected absorbance, calculated concentration and path length.
 */
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class PLCResultRow : ResultRow
    {

        public double BlankValue { get; set; }

        public double CorrectionFactor { get; set; }

        public double BlankedAbs { get; set; }

        public double CorrectedAbs { get; set; }

        public double CalculatedConcentration { get; set; }

        public double PathLength { get; set; }
        /// <summary>
        /// Returns a value of type double, according to the curve fit field 
        /// </summary>
        public override double GetValue(ResultField field)
        {
            switch (field)
            {
                // Absorbance is read from Value, giving 0 when unset. CorrectionFactor and
                // PathLength have no ResultField case here, so requesting any field not listed
                // throws NotSupportedException.
                case ResultField.Absorbance:
                    return (Value == null ? 0 : Value.Value);
                case ResultField.BlankValue:
                    return BlankValue;
                case ResultField.BlankedAbs:
                    return BlankedAbs;
                case ResultField.CorrectedAbs:
                    return CorrectedAbs;
                case ResultField.CalculatedConcentration:
                    return CalculatedConcentration;
                default: throw new System.NotSupportedException(string.Format("Result field {0} not supported by {1}", field, GetType()));
            }
        }
    }
}
