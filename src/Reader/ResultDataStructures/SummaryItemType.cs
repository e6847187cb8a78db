namespace Brimerel.MIP.Reader.ResultDataStructures
{
    /// <summary>
    /// The kind of calculation that a summary item sums up.
    /// </summary>
    public enum SummaryItemType
    {
        /// <summary>
        /// Together with RelatedId, this forms the identity of a summary item in SummaryItemHandle.
        /// </summary>
        DoseResponse,
        StandardCurve
    }
}
