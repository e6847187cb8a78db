/*
 * Tests ResultItem: how ResultDataToDataTable lays out and orders its rows, how the wavelength and
 * pseudo flags follow the wavelength info and the rows, what CloneWithoutResults keeps, the flag
 * rules of SetResultDataType, and how GroupResultRowsBySampleGroup files rows under their groups.
 * Rows built with Make all share the plate named Plate 1, which the Plate column must show.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;
using Xunit;

namespace Brimerel.MIP.Reader.ResultDataStructures.Tests
{
    public class ResultItemTests
    {
        [Fact]
        public void ResultDataToDataTableGivesOneRowEachSortedWithPlateNameAndWell()
        {
            Sample s1 = Make.Sample("S1"), s2 = Make.Sample("S2");
            var blank = Make.Sample("B1");
            var item = new ResultItem();
            // Added in reverse of the expected order, so the table's sorting shows: this S2 row at
            // column 11, row 7 comes first here but must come last.
            item.ResultData.Add(Make.Row(s2, 11, 7, 0.3, Make.Group("G1"), Make.Group("G2")));
            item.ResultData.Add(Make.Row(s1, 0, 1, 0.2, Make.Group("G1")));
            item.ResultData.Add(Make.Row(s1, 1, 0, 0.1));
            item.ResultData[0].SpecificBlank = blank;
            item.ResultData[1].ReplicateString = "2";
            item.ResultData[2].ReplicateString = "1";
            // A row with no well, whose Well column must read as a dash.
            item.ResultData[2].Well = null;

            DataTable table = item.ResultDataToDataTable();

            // The table must list S1 with replicate 1 before S1 with replicate 2, then S2, though
            // they were added the other way round.
            Assert.Equal(new[] { "S1", "S1", "S2" }, table.Rows.Cast<DataRow>().Select(r => (string)r["SampleName"]));
            Assert.Equal(new[] { "1", "2" }, table.Rows.Cast<DataRow>().Take(2).Select(r => (string)r["Replicate"]));
            Assert.All(table.Rows.Cast<DataRow>(), r => Assert.Equal("Plate 1", r["Plate"]));
            // A well reads as the row's letter and a two-digit column. x 0, y 1 gives B01; x 11, y
            // 7 gives H12; no well gives a dash.
            Assert.Equal(new[] { "-", "B01", "H12" }, table.Rows.Cast<DataRow>().Select(r => (string)r["Well"]));
            // A row's groups are joined with a slash in the row's own order, and a row with no
            // group gives an empty string.
            Assert.Equal(new[] { "", "G1", "G1/G2" }, table.Rows.Cast<DataRow>().Select(r => (string)r["Group"]));
            // Sp.Blank shows the specific blank's name, or a dash when the row has none.
            Assert.Equal(new[] { "-", "-", "B1" }, table.Rows.Cast<DataRow>().Select(r => (string)r["Sp.Blank"]));
            Assert.Equal("Sample", table.Rows[2]["SampleType"]);
            Assert.Equal(0.3, table.Rows[2]["C-value"]);
        }

        [Fact]
        public void WavelengthFlagsFollowTheFormatOfTheWavelengthInfo()
        {
            // An empty WavelengthInfo counts as no wavelength, the two-number constructor as
            // single wavelength, a list of wavelengths as multi, and a SpectrumInfo as spectral.
            var none = new ResultItem { WavelengthInfo = new WavelengthInfo() };
            var single = new ResultItem { WavelengthInfo = new WavelengthInfo(485, 520) };
            var multi = new ResultItem { WavelengthInfo = new WavelengthInfo(new List<int> { 450, 620 }, WavelengthType.Excitation) };
            var spectral = new ResultItem { WavelengthInfo = new WavelengthInfo(new SpectrumInfo(300, 700, 10), WavelengthType.Excitation) };
            // An item with no WavelengthInfo at all reports none of the four flags, not even no
            // wavelength.
            var unknown = new ResultItem();

            Assert.Equal(new[] { true, false, false, false }, new[] { none.IsNoWavelength, none.IsSingleWavelength, none.IsMultiWavelength, none.IsSpectral });
            Assert.Equal(new[] { false, true, false, false }, new[] { single.IsNoWavelength, single.IsSingleWavelength, single.IsMultiWavelength, single.IsSpectral });
            Assert.Equal(new[] { false, false, true, false }, new[] { multi.IsNoWavelength, multi.IsSingleWavelength, multi.IsMultiWavelength, multi.IsSpectral });
            Assert.Equal(new[] { false, false, false, true }, new[] { spectral.IsNoWavelength, spectral.IsSingleWavelength, spectral.IsMultiWavelength, spectral.IsSpectral });
            Assert.Equal(new[] { false, false, false, false }, new[] { unknown.IsNoWavelength, unknown.IsSingleWavelength, unknown.IsMultiWavelength, unknown.IsSpectral });
        }

        /// <summary>
        /// Each item built here has one excitation wavelength of 450, so any pseudo-spectral result
        /// must come from the rows.
        /// </summary>
        private static ResultItem Item(params ResultRow[] rows)
        {
            return new ResultItem { ResultData = rows.ToList(), WavelengthInfo = new WavelengthInfo(450, WavelengthType.Excitation) };
        }

        [Fact]
        public void PseudoFlagsAreSetBySeveralIterationsWavelengthsOrPoints()
        {
            // The second row differs from the default one in iteration, excitation wavelength and
            // well point X. With two distinct values of each, all three pseudo flags are expected
            // to be set.
            var severalOfEach = Item(new ResultRow(), new ResultRow { Iteration = 1, ExcitationWavelength = 450, WellPointX = 1 });
            var oneOfEach = Item(new ResultRow(), new ResultRow());

            Assert.True(severalOfEach.IsPseudoKinetic);
            Assert.True(severalOfEach.IsPseudoSpectral);
            Assert.True(severalOfEach.IsPseudoMultipoint);
            Assert.False(oneOfEach.IsPseudoKinetic);
            Assert.False(oneOfEach.IsPseudoSpectral);
            Assert.False(oneOfEach.IsPseudoMultipoint);
            // An item with no rows sets none of the pseudo flags.
            Assert.False(Item().IsPseudoKinetic || Item().IsPseudoSpectral || Item().IsPseudoMultipoint);

            // A pseudo flag turns off once the matching real flag is set on the item.
            severalOfEach.IsKinetic = severalOfEach.IsMultipoint = true;
            Assert.False(severalOfEach.IsPseudoKinetic);
            Assert.False(severalOfEach.IsPseudoMultipoint);
            // Pseudo spectral also turns off under spectral or multiple-wavelength info, and when
            // the wavelength info is null.
            severalOfEach.WavelengthInfo = new WavelengthInfo(new SpectrumInfo(300, 700, 10), WavelengthType.Excitation);
            Assert.False(severalOfEach.IsPseudoSpectral);
            severalOfEach.WavelengthInfo = new WavelengthInfo(new List<int> { 450, 620 }, WavelengthType.Excitation);
            Assert.False(severalOfEach.IsPseudoSpectral);
            severalOfEach.WavelengthInfo = null;
            Assert.False(severalOfEach.IsPseudoSpectral);
        }

        [Fact]
        public void CloneWithoutResultsKeepsTheShapeAndDropsTheRows()
        {
            var item = Item(new ResultRow());
            item.TechnologyType = MeasurementSuperTechnologyType.Fluorescence;
            item.ResultDataType = ResultDataType.WasCalculated;
            item.IsKinetic = item.IsMultipoint = item.IsPolarization = true;

            // The clone starts with empty result data but shares the very same WavelengthInfo
            // object. It keeps the technology type, data type and the kinetic, multipoint and
            // polarization flags.
            var clone = item.CloneWithoutResults();

            Assert.Empty(clone.ResultData);
            Assert.Same(item.WavelengthInfo, clone.WavelengthInfo);
            Assert.Equal(MeasurementSuperTechnologyType.Fluorescence, clone.TechnologyType);
            Assert.Equal(ResultDataType.WasCalculated, clone.ResultDataType);
            Assert.True(clone.IsKinetic && clone.IsMultipoint && clone.IsPolarization);
        }

        [Fact]
        public void SetResultDataTypeFollowsItsFlagRules()
        {
            var item = new ResultItem();

            item.SetResultDataType(ResultDataType.NoDataReduction);
            Assert.Equal(ResultDataType.NoDataReduction, item.ResultDataType);
            // HasErrors replaces the earlier NoDataReduction rather than joining it.
            item.SetResultDataType(ResultDataType.HasErrors);
            Assert.Equal(ResultDataType.HasErrors, item.ResultDataType);
            // NoDataReduction is then added beside HasErrors.
            item.SetResultDataType(ResultDataType.NoDataReduction);
            Assert.Equal(ResultDataType.HasErrors | ResultDataType.NoDataReduction, item.ResultDataType);
            // WasCalculated drops HasErrors but keeps NoDataReduction.
            item.SetResultDataType(ResultDataType.WasCalculated);
            Assert.Equal(ResultDataType.WasCalculated | ResultDataType.NoDataReduction, item.ResultDataType);

            item.SetResultDataType(ResultDataType.HasErrors);
            // Setting WasCalculated and NoDataReduction together after HasErrors leaves just those
            // two.
            item.SetResultDataType(ResultDataType.WasCalculated | ResultDataType.NoDataReduction);
            Assert.Equal(ResultDataType.WasCalculated | ResultDataType.NoDataReduction, item.ResultDataType);

            // With the second argument true, only the given flag is expected to remain.
            item.SetResultDataType(ResultDataType.NoDataReduction, true);
            Assert.Equal(ResultDataType.NoDataReduction, item.ResultDataType);
        }

        [Fact]
        public void GroupResultRowsBySampleGroupPutsARowUnderEachOfItsGroups()
        {
            SampleGroup g1 = Make.Group("G1"), g2 = Make.Group("G2");
            var s = Make.Sample("S1");
            // The first row is in G2 only, the second in G1 and G2, and the third in no group.
            var rows = new List<ResultRow> { Make.Row(s, 0, 0, 1, g2), Make.Row(s, 0, 1, 2, g1, g2), Make.Row(s, 0, 2, 3) };
            List<SampleGroup> groups;

            var all = rows.GroupResultRowsBySampleGroup();
            // The filter is a new object carrying only g1's id, so included groups must be matched
            // by id.
            var included = rows.GroupResultRowsBySampleGroup(new List<SampleGroup> { new SampleGroup { Id = g1.Id } });
            var allWithGroups = rows.GroupResultRowsBySampleGroup(out groups);

            // A row in two groups appears under both keys. The ungrouped row appears under none,
            // giving two keys, not three.
            Assert.Equal(new[] { rows[0], rows[1] }, all[g2.Id]);
            Assert.Equal(new[] { rows[1] }, all[g1.Id]);
            Assert.Equal(2, all.Count);
            Assert.Equal(new[] { g1.Id }, included.Keys);
            Assert.Equal(all, allWithGroups);
            // The out list gives each group once, in the order first met in the rows: G2 from the
            // first row, then G1.
            Assert.Equal(new[] { g2, g1 }, groups);

            // With an include list, the out list holds only the included groups.
            rows.GroupResultRowsBySampleGroup(new List<SampleGroup> { g1 }, out groups);
            Assert.Equal(new[] { g1 }, groups);
        }
    }
}
