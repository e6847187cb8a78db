/*
 * Holds a statistics row with average, standard deviation and coefficient of variation. GetValue
 * exposes those three plus the row's own value, and throws NotSupportedException for any other
 * field.
 */
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class AverageRowSDCVResultRow : ResultRow
    {
        public AverageRowSDCVResultRow() : base()
        {
            // NaN marks the stored measurement time as not applicable to this row.
            MeasurementTime = double.NaN;
        }

        public double AVG { get; set; }

        public double SD { get; set; }

        public double CV { get; set; }

        /// <summary>
        /// Reads through this type see null, but code holding the row as a ResultRow still reads
        /// the stored base Well.
        /// </summary>
        public new Well Well { get { return null; } }


        /// <summary>
        /// Returns a value of type double, according to the curve fit field 
        /// </summary>
        public override double GetValue(ResultField field)
        {
            switch (field)
            {
                case ResultField.ParentValue:
                    return (Value == null ? 0 : Value.Value);
                case ResultField.AVG:
                    return AVG;
                case ResultField.SD:
                    return SD;
                case ResultField.CV:
                    return CV;
                default: throw new System.NotSupportedException(string.Format("Result field {0} not supported by {1}", field, GetType()));
            }
        }
    }
}
