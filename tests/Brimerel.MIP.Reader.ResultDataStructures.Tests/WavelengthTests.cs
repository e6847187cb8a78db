using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Reader.Domain;
using Xunit;

namespace Brimerel.MIP.Reader.ResultDataStructures.Tests
{
    public class WavelengthTests
    {
        private static string Pairs(IEnumerable<WavelengthPair> pairs)
        {
            return string.Join(" ", pairs.Select(p => p.Ex + "/" + p.Em));
        }

        [Fact]
        public void ToWavelengthPairListGivesSortedPairsForEachFormat()
        {
            Assert.Equal("450/0 540/0 620/0", Pairs(new WavelengthInfo(new List<int> { 620, 450, 540 }, WavelengthType.Excitation).ToWavelengthPairList()));
            Assert.Equal("0/520 0/600", Pairs(new WavelengthInfo(new List<int> { 600, 520 }, WavelengthType.Emission).ToWavelengthPairList()));
            Assert.Equal("0/520", Pairs(new WavelengthInfo(520, WavelengthType.Emission).ToWavelengthPairList()));
            Assert.Equal("485/520", Pairs(new WavelengthInfo(485, 520).ToWavelengthPairList()));
            var pairs = new List<WavelengthPair> { new WavelengthPair(485, 600), new WavelengthPair(485, 520), new WavelengthPair(340, 460) };
            Assert.Equal("340/460 485/520 485/600", Pairs(new WavelengthInfo(pairs).ToWavelengthPairList()));
            Assert.Empty(new WavelengthInfo().ToWavelengthPairList());
        }
    }
}
