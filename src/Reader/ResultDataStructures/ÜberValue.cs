/*
 * Wraps a result number with its unit string and value type; two instances compare equal only when
 * all three match.
 */
using System;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.ResultDataStructures
{

    
    /// <summary>
    /// A value container, allowing us to specify number of digits and unit.
    /// </summary>
    public class ÜberValue
    {
        public double Value { get; set; }
        public String Unit { get; set; }
        public ResultValueTypes ResultValueType { get; set; }

        public override int GetHashCode()
        {
            // Hashing only Value stays consistent with Equals, since equal objects share Value.
            // Because == is used, a NaN Value never compares equal, even to itself.
            return Value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is ÜberValue))
            {
                return false;
            }

            var res = (ÜberValue)obj;
            if (Value == res.Value && string.Equals(Unit, res.Unit) && ResultValueType == res.ResultValueType)
            {
                return true;
            }
            return false;
        }
    }
}
