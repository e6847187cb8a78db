namespace Brimerel.MIP.Reader.ResultDataStructures
{
    /// <summary>
    /// The interface definition for a graph calculation.
    /// </summary>
    public interface IGraphCalculation : ICalculation
    {
        /// <summary>
        /// The IGraphCalculationData, which includes the graph type
        /// and the chart data.
        /// </summary>
        IGraphCalculationData Data { get; }
    }
}
