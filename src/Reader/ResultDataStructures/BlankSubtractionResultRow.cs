/*
 * Adds to a result row the blank value used in blank subtraction. GetValue maps only ParentValue
 * and BlankValue; any other field throws NotSupportedException.
 */
using System;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class BlankSubtractionResultRow : ResultRow
    {
        public double BlankValue { get; set; }

        /// <summary>
        /// Returns a value of type double, according to the curve fit field 
        /// </summary>
        public override double GetValue(ResultField field)
        {
            switch (field)
            {
                case ResultField.ParentValue:
                    // ParentValue is answered from Value, giving 0 when no value is set.
                    return (Value == null ? 0 : Value.Value);
                case ResultField.BlankValue:
                    return BlankValue;
                default: throw new NotSupportedException(string.Format("Result field {0} not supported by {1}", field, GetType()));
            }
        }
    }
}
