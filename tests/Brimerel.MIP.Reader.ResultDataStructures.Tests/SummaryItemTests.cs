/*
 * Checks that summary item handles work as equality keys. A dose-response handle is equal, with
 * the same hash code, for items built from calculations on the same step. A standard-curve handle
 * also needs the same sample-group id. The stub calculation implements both calculation interfaces
 * so one instance can feed either item kind; its methods do nothing or return true.
 */
using System;
using System.Collections.Generic;
using Brimerel.MIP.Platform.Domain;
using Xunit;

namespace Brimerel.MIP.Reader.ResultDataStructures.Tests
{
    public class SummaryItemTests
    {
        /// <summary>
        /// A calculation as the reader's calculation engine hands one in; only its step is read.
        /// </summary>
        private class Calculation : IDoseResponseCalculation, IStandardCurveCalculation
        {
            public Step Step { get; set; }
            public ResultItem ParentItem { get; set; }
            public ResultItem Item { get; set; }
            public PlateLayout PlateLayout { get; set; }
            public Protocol Protocol { get; set; }
            public List<ValidationError> Errors { get; set; }
            public Dictionary<Guid, ICurveFit> CurveFits { get; set; }
            public Dictionary<Guid, List<CurveFitResultRow>> StandardRows { get; set; }
            public Dictionary<Guid, IGraphData> GraphData { get; set; }
            public void Initialize() { }
            public void RetrieveStepParameters(ResultTree tree) { }
            public void LogResult(string timestamp = null) { }
            public bool Calculate() { return true; }
            public bool Calculate(List<ResultRow> rows, ResultItem targetItem) { return true; }
        }

        /// <summary>
        /// Each stub gets a new step id, so First and Second differ only by their step.
        /// </summary>
        private static readonly Calculation First = new Calculation { Step = new Step { Id = Guid.NewGuid() } };
        private static readonly Calculation Second = new Calculation { Step = new Step { Id = Guid.NewGuid() } };

        [Fact]
        public void DoseResponseHandlesAreEqualForTheSameStep()
        {
            // Each handle comes from a separate item, so equality must come from the handles'
            // values and not from sharing one instance.
            SummaryItemHandle handle = new DoseResponseSummaryItem(First).Handle;

            Assert.Equal(handle, new DoseResponseSummaryItem(First).Handle);
            Assert.Equal(handle.GetHashCode(), new DoseResponseSummaryItem(First).Handle.GetHashCode());
            Assert.NotEqual(handle, new DoseResponseSummaryItem(Second).Handle);
        }

        [Fact]
        public void StandardCurveHandlesAreEqualForTheSameStepAndSampleGroup()
        {
            Guid group = Guid.NewGuid();
            SummaryItemHandle handle = new StandardCurveSummaryItem(First, group).Handle;

            // The standard-curve item hands out the derived handle type, not the base
            // SummaryItemHandle.
            Assert.IsType<StandardCurveSummaryItemHandle>(handle);
            Assert.Equal(handle, new StandardCurveSummaryItem(First, group).Handle);
            Assert.Equal(handle.GetHashCode(), new StandardCurveSummaryItem(First, group).Handle.GetHashCode());
            // A new group id on the same step, or the same group on another step, each make the
            // handle differ.
            Assert.NotEqual(handle, new StandardCurveSummaryItem(First, Guid.NewGuid()).Handle);
            Assert.NotEqual(handle, new StandardCurveSummaryItem(Second, group).Handle);
            // Equality is checked in both directions between the two handle kinds on the same
            // step, so neither kind may count the other as equal on the step alone.
            Assert.False(handle.Equals(new DoseResponseSummaryItem(First).Handle));
            Assert.False(new DoseResponseSummaryItem(First).Handle.Equals(handle));
        }
    }
}
