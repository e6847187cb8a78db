namespace Brimerel.MIP.Reader.Domain
{
    /// <summary>
    /// Whether a wavelength excites or is emitted.
    /// </summary>
    public enum WavelengthType
    {
        Excitation,
        Emission
    }
}
