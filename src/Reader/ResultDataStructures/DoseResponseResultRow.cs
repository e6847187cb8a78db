/*
 * Holds a dose-response row with the ED level, its id, the fitted ED signal and the sample group
 * id. GetValue maps ParentValue (0 when unset) and EDLevel, and throws for anything else.
 */
using System;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class DoseResponseResultRow : ResultRow
    {
        public double EDLevel { get; set; }

        public Guid EDLevelId { get; set; }

        public double FittedEDSignal { get; set; }


        public Guid SampleGroup { get; set; }

        /// <summary>
        /// Well and MeasurementTime read as null and NaN only through this type; the base
        /// properties keep their stored values.
        /// </summary>
        public new Well Well { get { return null; } }

        public new double MeasurementTime { get { return double.NaN; } }


        /// <summary>
        /// Returns a value of type double, according to the curve fit field 
        /// </summary>
        public override double GetValue(ResultField field)
        {
            switch (field)
            {
                case ResultField.ParentValue:
                    return (Value == null ? 0 : Value.Value);
                case ResultField.EDLevel:
                    return EDLevel;
                default: throw new NotSupportedException(string.Format("Result field {0} not supported by {1}", field, GetType()));
            }
        }
    }
}
