using System.Data;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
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
            item.ResultData.Add(Make.Row(s2, 11, 7, 0.3, Make.Group("G1"), Make.Group("G2")));
            item.ResultData.Add(Make.Row(s1, 0, 1, 0.2, Make.Group("G1")));
            item.ResultData.Add(Make.Row(s1, 1, 0, 0.1));
            item.ResultData[0].SpecificBlank = blank;
            item.ResultData[1].ReplicateString = "2";
            item.ResultData[2].ReplicateString = "1";
            item.ResultData[2].Well = null;

            DataTable table = item.ResultDataToDataTable();

            Assert.Equal(new[] { "S1", "S1", "S2" }, table.Rows.Cast<DataRow>().Select(r => (string)r["SampleName"]));
            Assert.Equal(new[] { "1", "2" }, table.Rows.Cast<DataRow>().Take(2).Select(r => (string)r["Replicate"]));
            Assert.All(table.Rows.Cast<DataRow>(), r => Assert.Equal("Plate 1", r["Plate"]));
            Assert.Equal(new[] { "-", "B01", "H12" }, table.Rows.Cast<DataRow>().Select(r => (string)r["Well"]));
            Assert.Equal(new[] { "", "G1", "G1/G2" }, table.Rows.Cast<DataRow>().Select(r => (string)r["Group"]));
            Assert.Equal(new[] { "-", "-", "B1" }, table.Rows.Cast<DataRow>().Select(r => (string)r["Sp.Blank"]));
            Assert.Equal("Sample", table.Rows[2]["SampleType"]);
            Assert.Equal(0.3, table.Rows[2]["C-value"]);
        }
    }
}
