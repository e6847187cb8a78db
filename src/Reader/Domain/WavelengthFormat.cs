namespace Brimerel.MIP.Reader.Domain
{
    /// <summary>
    /// The shape of the wavelength information of a measurement.
    /// </summary>
    public enum WavelengthFormat
    {
        None,
        Mixed,
        SingleWavelength,
        SingleWavelengthPair,
        MultipleWavelength,
        MultipleWavelengthPair,
        SingleSpectrum,
        SpectrumWithFixedWavelength,
        SpectrumCombination
    }
}
