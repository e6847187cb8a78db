namespace Brimerel.MIP.Reader.Domain
{
    /// <summary>
    /// The kind of a calculation step.
    /// </summary>
    public enum CalculationType
    {
        Subtraction,
        Ratio
    }
}
