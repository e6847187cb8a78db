namespace Brimerel.MIP.Reader.ResultDataStructures
{
    /// <summary>
    /// A cell of a summary item's row.
    /// </summary>
    public class SummaryCell
    {
    }
}
