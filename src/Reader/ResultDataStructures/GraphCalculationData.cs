/*
 * Declares the chart payload for graph calculations: a line or bar type paired with a sequence of
 * series-named points.
 */
using System;
using System.Collections.Generic;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public enum GraphCalculationType
    {
        Line,
        Bar
    }

    public interface IGraphCalculationData
    {
        GraphCalculationType GraphType { get; set; }
        IEnumerable<IGraphChartData> Data { get; set; }
    }

    public interface IGraphChartData
    {
        string SeriesName { get; }
        double YValue { get; }
        /// <summary>
        /// XValue is typed as Object, so unlike the double YValue its type is not fixed.
        /// </summary>
        Object XValue { get; }
    }
}
