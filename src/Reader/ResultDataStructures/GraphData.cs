namespace Brimerel.MIP.Reader.ResultDataStructures
{
    /// <summary>
    /// Represents the X and Y axis values for a Curve Fit Calculation.
    /// </summary>
    public interface IGraphData
    {
        /// <summary>
        /// The X and Y axis values for the curve interpolation
        /// </summary>
        double[,] InterpolationCurve { get; set; }

        /// <summary>
        /// The X and Y axis values for the curve extrapolation
        /// </summary>
        double[,] ExtrapolationCurve { get; set; }

        /// <summary>
        /// The X and Y axis values for the standards
        /// </summary>
        double[,] StandardAverages { get; set; }

        /// <summary>
        /// The X and Y axis values for the standards
        /// </summary>
        double[,] StandardReplicates { get; set; }

        /// <summary>
        /// Indicates, whether the graph might/must be plotted with a logarithmic Y axis
        /// (in the case of higher well values and standards close to zero).
        /// </summary>
        bool LogYWarning { get; set; }

        /// <summary>
        /// Indicates, whether the graph might/must be plotted with a logarithmic X axis
        /// (in the case of higher well values and standards close to zero).
        /// </summary>
        bool LogXWarning { get; set; }
    }
}
