using System;

namespace Brimerel.MIP.Reader.Domain
{
    /// <summary>
    /// The state of the data of a result item, as flags.
    /// </summary>
    [Flags]
    public enum ResultDataType
    {
        WasCalculated = 0x01,
        NoDataReduction = 0x02,
        HasErrors = 0x04
    }
}
