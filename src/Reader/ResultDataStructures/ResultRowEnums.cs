/*
 * Defines slope categories, combinable row state flags and a list of result value kinds.
 */
namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public enum Slope
    {
        None,
        Zero,
        Falling,
        Rising
    }

    /// <summary>
    /// Each member is a distinct power of two, so states combine by bitwise OR; for example NaN |
    /// Disabled gives 0x05.
    /// </summary>
    [System.Flags]
    public enum ResultRowState
    {        
        NaN = 0x01,
        Saturated = 0x02,
        Disabled = 0x04,

        NegInfinity = 0x08,
        PosInfinity = 0x10,

        //these flags are used to provide diagnostic messages
        ResultRowNull = 0x20,
        ValueNull = 0x40,
        ValueOK = 0x80
    }

    public enum ResultValueTypes
    {
        NotDefined,
        CurveFittedAbs,
        CurveFittedConc,
        Blanked,
        QCPassed,
        Average,
        Category,
        Ratio,
        PathLengthCorrected,
        Rate,
        Time
    }
}
