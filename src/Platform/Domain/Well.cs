namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// A well of a plate, located by its column (X) and its row (Y), both counted from zero.
    /// </summary>
    public class Well
    {
        public int WellLocationX { get; set; }

        public int WellLocationY { get; set; }
    }
}
