namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// The kind of a sample.
    /// </summary>
    public enum SampleType
    {
        Sample,
        Blank,
        Standard,
        Control
    }
}
