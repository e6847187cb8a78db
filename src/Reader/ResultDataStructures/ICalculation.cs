using System.Collections.Generic;
using Brimerel.MIP.Platform.Domain;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    /// <summary>
    /// Defines the interface for Results Calculation Steps
    /// </summary>
    public interface ICalculation
    {
        /// <summary>
        /// These are all settable, so the same calculation can be pointed at another item or layout
        /// before Calculate runs.
        /// </summary>
        Step Step { get; set; }
        ResultItem ParentItem { get; set; }
        ResultItem Item { get; set; }
        PlateLayout PlateLayout { get; set; }
        Protocol Protocol { get; set; }
        /// <summary>
        /// Validation problems are collected here, since Calculate returns only a Boolean.
        /// </summary>
        List<ValidationError> Errors { get; set; }

        void Initialize();
        void RetrieveStepParameters(ResultTree tree);

        void LogResult(string timestamp = null);
        
        /// <summary>
        /// Is the main calculation method for every calculation step
        /// reading from the PlateLayout and modifies the ResultValues
        /// of the ResultItem directly
        /// </summary>
        bool Calculate();

        /// <summary>
        /// Is the main calculation method for a subset of a calculation step.
        /// reading from the provided result rows and modifies the ResultValues
        /// of the provided ResultItem
        /// </summary>
        bool Calculate(List<ResultRow> rows, ResultItem targetItem);
    }
}
