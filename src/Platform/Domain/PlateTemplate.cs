namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// The shape of a plate.
    /// </summary>
    public class PlateTemplate
    {
        /// <summary>
        /// The number of rows of wells.
        /// </summary>
        public int WellCountY { get; set; }
    }
}
