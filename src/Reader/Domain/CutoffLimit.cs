namespace Brimerel.MIP.Reader.Domain
{
    /// <summary>
    /// A cutoff limit of a classification calculation.
    /// </summary>
    public enum CutoffLimit
    {
    }
}
