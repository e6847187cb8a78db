namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// The layout of samples on the plates of a protocol.
    /// </summary>
    public class PlateLayout
    {
    }
}
