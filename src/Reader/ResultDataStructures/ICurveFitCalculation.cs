using System;
using System.Collections.Generic;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    /// <summary>
    /// Kinds of row in a curve fit result: standards versus targets, each either a per-sample
    /// average or a single replicate. The integer values are set explicitly, so they stay fixed if
    /// members are reordered.
    /// </summary>
    public enum CurveFitRowType: int
    {
        /// <summary>
        /// Averages take even values and replicates odd ones; the standard kinds come before the
        /// target kinds.
        /// </summary>
        StandardAverage = 0,
        StandardReplicate = 1,
        TargetAverage = 2,
        TargetReplicate = 3
    }

    /// <summary>
    /// Defines the interface for Curve Fit Result Calculations.
    /// </summary>
    public interface ICurveFitCalculation : ICalculation
    {
        /// <summary>
        /// The unique ID and CurveFit object.
        /// </summary>
        Dictionary<Guid, ICurveFit> CurveFits { get; }

        /// <summary>
        /// The unique ID and the result rows for the standards.
        /// </summary>
        Dictionary<Guid, List<CurveFitResultRow>> StandardRows { get; }

        /// <summary>
        /// The unique ID and the Graph Data.
        /// </summary>
        Dictionary<Guid, IGraphData> GraphData { get; }
    }

    /// <summary>
    /// Defines the interface for Curve Fit Result Calculations.
    /// </summary>
    public interface ICurveFitCalculation<T> : ICurveFitCalculation, ICalculation
        where T : ResultRow
    {
        /// <summary>
        /// The unique ID and the result rows for the targets.
        /// </summary>
        Dictionary<Guid, List<T>> TargetRows { get; }
    }

    /// <summary>
    /// Defines the interface for Dose Response Calculations.
    /// </summary>
    public interface IDoseResponseCalculation : ICurveFitCalculation
    {
    }

    /// <summary>
    /// Defines the interface for Standard Curve Calculations.
    /// </summary>
    public interface IStandardCurveCalculation : ICurveFitCalculation
    {
    }

    /// <summary>
    /// Defines the interface for Cutoff Result Calculations.
    /// Cutoff result calculations override the CutoffLimitValues
    /// property to return a set of clotoff limits calculated from
    /// the included result items, such as a set of normalized controls.
    /// </summary>
    public interface IClassificationCalculation : ICalculation
    {
        /// <summary>
        /// The cutoff values, as a Dictionary of CutoffLimit and double
        /// values. 
        /// </summary>
        IDictionary<Domain.CutoffLimit, double> CutoffLimitValues { get; }
    }
}
