/*
 * Checks how sample variables are built from result rows. Rows are grouped into a per-sample
 * average and, for samples with several rows, one well replicate per row. Averages take unread
 * values as NaN. Construction errors carry texts read from the library's resources, and wells are
 * named by row letters and a column number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Brimerel.MIP.Platform.Domain;
using Xunit;

namespace Brimerel.MIP.Reader.ResultDataStructures.Tests
{
    public class SampleVariableTests
    {
        /// <summary>
        /// Reads the resource set from the assembly that holds SampleVariable, so the expected
        /// error texts follow whatever the resources hold.
        /// </summary>
        private static readonly ResourceManager Texts = new ResourceManager(
            "Brimerel.MIP.Reader.ResultDataStructures.Resources.ResultDataStructures", typeof(SampleVariable).Assembly);

        [Fact]
        public void GenerateSampleVariablesGivesAnAverageASampleAndAWellVariableAReplicate()
        {
            Sample s1 = Make.Sample("S1"), s2 = Make.Sample("S2");
            // S2 has one row and S1 has two, at wells B1 and A1, with values 0.5 and 0.25.
            var rows = new List<ResultRow> { Make.Row(s2, 1, 0, 0.75), Make.Row(s1, 0, 1, 0.5), Make.Row(s1, 0, 0, 0.25) };

            List<SampleVariable> variables = rows.GenerateSampleVariables();

            // Averages come in the order their samples first appear, S2 then S1. S2, with one row,
            // gets no well variable. S1's wells follow in order A1 then B1, though its rows held
            // B1 first.
            Assert.Equal(new[] { "S2", "S1", "S1 A1", "S1 B1" }, variables.Select(v => v.Symbol));
            // S1's average is (0.5 + 0.25) / 2 = 0.375.
            Assert.Equal(new[] { 0.75, 0.375, 0.25, 0.5 }, variables.Select(v => v.Value));
            Assert.Equal(new[] { VariableType.SampleAverage, VariableType.SampleAverage, VariableType.Well, VariableType.Well }, variables.Select(v => v.Type));

            // With the A1 value cleared, the two remaining S1 rows give values 0.5 and NaN, so
            // their average is NaN.
            rows[2].Value = null;
            var unread = new SampleVariable(rows.Skip(1).ToList(), VariableType.SampleAverage);
            Assert.True(double.IsNaN(unread.Value));
            Assert.Equal(new[] { 0.5, double.NaN }, unread.Values);
        }

        [Fact]
        public void ErrorsTakeTheirTextsFromTheResources()
        {
            Sample s1 = Make.Sample("S1");
            var noWell = Make.Row(s1, 0, 0, 1);
            noWell.Well = null;

            // A sample with no name gives the no-sample-information error.
            var noName = new SampleVariable(Make.Row(new Sample(), 0, 0, 1));
            // One row without a well makes the whole average invalid, whether that row comes first
            // or last.
            var someWells = new SampleVariable(new List<ResultRow> { Make.Row(s1, 0, 0, 1), noWell }, VariableType.SampleAverage);
            var someWellsLast = new SampleVariable(new List<ResultRow> { noWell, Make.Row(s1, 0, 0, 1) }, VariableType.SampleAverage);
            // Two rows on the same well break the one-data-point-per-well rule. So do two rows
            // given as a single Well variable, even on different wells.
            var oneWell = new SampleVariable(new List<ResultRow> { Make.Row(s1, 2, 3, 1), Make.Row(s1, 2, 3, 2) }, VariableType.SampleAverage);
            var twoRowsAsWell = new SampleVariable(new List<ResultRow> { Make.Row(s1, 0, 0, 1), Make.Row(s1, 0, 1, 2) }, VariableType.Well);

            Assert.Equal(Texts.GetString("SampleVariableNoSampleInformation"), noName.Error);
            Assert.Equal(Texts.GetString("SampleVariableInvalidDataPoints"), someWells.Error);
            Assert.Equal(Texts.GetString("SampleVariableInvalidDataPoints"), someWellsLast.Error);
            Assert.Equal(Texts.GetString("SampleVariableOnlySingleDataPointPerWellAllowed"), oneWell.Error);
            Assert.Equal(Texts.GetString("SampleVariableOnlySingleDataPointPerWellAllowed"), twoRowsAsWell.Error);
            Assert.All(new[] { noName, someWells, someWellsLast, oneWell, twoRowsAsWell }, v => Assert.False(v.IsValid));
            // ResourceManager.GetString gives null for a missing key, so without this check the
            // Equal assertions above would pass on two nulls.
            Assert.All(new[] { noName.Error, someWells.Error, oneWell.Error }, text => Assert.False(string.IsNullOrEmpty(text)));
        }

        [Fact]
        public void RowsPastZNameTheirWellWithTwoLetters()
        {
            // The third argument, 27, runs past Z at 25 to AA at 26 and AB at 27. The second
            // argument, 2, gives column 3.
            var row = Make.Row(Make.Sample("S1"), 2, 27, 1);
            // The row gets a plate whose template has a WellCountY of 32, larger than 27.
            row.Plate = new Plate { PlateTemplate = new PlateTemplate { WellCountY = 32 } };

            Assert.Equal("S1 AB3", new SampleVariable(row).Symbol);
        }
    }
}
