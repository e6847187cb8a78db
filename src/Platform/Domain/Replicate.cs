namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// A replicate of a sample: one of the wells that hold the same sample.
    /// </summary>
    public class Replicate
    {
    }
}
