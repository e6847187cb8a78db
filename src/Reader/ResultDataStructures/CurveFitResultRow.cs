/*
 * Holds rows produced by curve fitting. Each row keeps the fitted signal and concentration,
 * whether it was extrapolated, and the fit group it belongs to, and derives Residual as
 * ParentValue minus FittedSignal. CurveFitAverageRow adds average, standard deviation and
 * coefficient of variation. Its GetValue passes every other field to the fit row's lookup, so it
 * answers both sets of fields.
 */
using System;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class CurveFitResultRow : ResultRow
    {
        public CurveFitRowType RowType { get; set; }

        public double FittedSignal { get; set; }

        public double FittedConcentration { get; set; }

        public double Residual
        {
            get
            {
                // Any NaN or infinite operand yields NaN, so the residual is either finite or NaN.
                // For example, ParentValue 1.2 and FittedSignal 1.0 give about 0.2, while an
                // infinite FittedSignal gives NaN.
                if (Double.IsNaN(ParentValue))
                {
                    return double.NaN;
                }
                if (Double.IsNaN(FittedSignal))
                {
                    return double.NaN;
                }
                if (Double.IsInfinity(ParentValue))
                {
                    return double.NaN;
                }
                if (Double.IsInfinity(FittedSignal))
                {
                    return double.NaN;
                }
                return ParentValue - FittedSignal;
            }
        }

        public bool IsExtrapolated { get; set; }


        public Guid FitGroup { get; set; }

        /// <summary>
        /// Returns a value of type double, according to the curve fit field 
        /// </summary>
        public override double GetValue(ResultField field)
        {
            switch (field)
            {
                case ResultField.Absorbance:
                    return (Value == null ? 0 : Value.Value);
                case ResultField.MeasurementTime:
                    return MeasurementTime;
                case ResultField.FittedSignal:
                    return FittedSignal;
                case ResultField.FittedConcentration:
                    return FittedConcentration;
                default: throw new NotSupportedException(string.Format("Result field {0} not supported by {1}", field, GetType()));
            }
        }
    }

    public class CurveFitAverageRow : CurveFitResultRow
    {
        public double AVG { get; set; }

        public double SD { get; set; }

        public double CV { get; set; }

        /// <summary>
        /// Reads through a CurveFitAverageRow see NaN. GetValue(MeasurementTime) still returns the
        /// stored base property, because the inherited switch binds to ResultRow.MeasurementTime.
        /// </summary>
        public new double MeasurementTime { get { return double.NaN; } }

        /// <summary>
        /// Returns a value of type double, according to the curve fit field 
        /// </summary>
        public override double GetValue(ResultField field)
        {
            switch (field)
            {
                case ResultField.AVG:
                    return AVG;
                case ResultField.SD:
                    return SD;
                case ResultField.CV:
                    return CV;
                default:
                    return base.GetValue(field);
            }
        }
    }
}
