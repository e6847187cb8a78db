namespace Brimerel.MIP.Reader.Domain
{
    /// <summary>
    /// The measurement technology that a result item comes from.
    /// </summary>
    public enum MeasurementSuperTechnologyType
    {
        Absorbance,
        Fluorescence
    }
}
