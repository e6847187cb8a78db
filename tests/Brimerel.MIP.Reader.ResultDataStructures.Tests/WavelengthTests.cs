/*
 * Checks the reader's wavelength model. WavelengthInfo can be built from single wavelengths,
 * lists, pairs or spectra, and the tests cover what it derives from them: its format, its sorted
 * pair list, its default pair and flags, equality, a deep clone, filtering down to one listed
 * wavelength, and the spectral start and end ranges for a calculation. Equality of WavelengthPair,
 * SpectrumInfo and the pair comparer is checked against nulls and swapped values. Pairs renders
 * pairs as Ex/Em text, so each expectation reads as one string, with 0 on the side that holds no
 * wavelength.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Reader.Domain;
using Xunit;

namespace Brimerel.MIP.Reader.ResultDataStructures.Tests
{
    public class WavelengthTests
    {
        /// <summary>
        /// Joins pairs with spaces, so pairs 485/520 and 340/460 give "485/520 340/460"; an empty
        /// sequence gives an empty string.
        /// </summary>
        private static string Pairs(IEnumerable<WavelengthPair> pairs)
        {
            return string.Join(" ", pairs.Select(p => p.Ex + "/" + p.Em));
        }

        [Fact]
        public void ToWavelengthPairListGivesSortedPairsForEachFormat()
        {
            // An excitation list becomes pairs with emission 0, sorted ascending, so 620, 450, 540
            // gives 450/0 540/0 620/0.
            Assert.Equal("450/0 540/0 620/0", Pairs(new WavelengthInfo(new List<int> { 620, 450, 540 }, WavelengthType.Excitation).ToWavelengthPairList()));
            Assert.Equal("0/520 0/600", Pairs(new WavelengthInfo(new List<int> { 600, 520 }, WavelengthType.Emission).ToWavelengthPairList()));
            Assert.Equal("0/520", Pairs(new WavelengthInfo(520, WavelengthType.Emission).ToWavelengthPairList()));
            // Two ints form one pair, excitation first.
            Assert.Equal("485/520", Pairs(new WavelengthInfo(485, 520).ToWavelengthPairList()));
            var pairs = new List<WavelengthPair> { new WavelengthPair(485, 600), new WavelengthPair(485, 520), new WavelengthPair(340, 460) };
            // Pairs sort by excitation, then by emission, so the two 485 pairs put 520 before 600.
            Assert.Equal("340/460 485/520 485/600", Pairs(new WavelengthInfo(pairs).ToWavelengthPairList()));
            Assert.Empty(new WavelengthInfo().ToWavelengthPairList());
        }

        [Fact]
        public void EachFormatGivesItsPropertiesAndDefaultPair()
        {
            var spectrum = new SpectrumInfo(300, 700, 10);
            // Each case holds an info, the format it should report and the text of its default
            // pair. A list's default is its lowest value: 620 and 450 give 450, on the list's
            // side. A one-item list counts as a single wavelength. Pairs give the first pair after
            // sorting, 340/460. A spectrum gives its start, 300, on its own side, with a fixed
            // wavelength on the other (280/300, 300/720). Two spectra give both starts, 300/500.
            var cases = new Tuple<WavelengthInfo, WavelengthFormat, string>[]
            {
                Tuple.Create(new WavelengthInfo(), WavelengthFormat.None, "0/0"),
                Tuple.Create(new WavelengthInfo(450, WavelengthType.Excitation), WavelengthFormat.SingleWavelength, "450/0"),
                Tuple.Create(new WavelengthInfo(0, 520), WavelengthFormat.SingleWavelength, "0/520"),
                Tuple.Create(new WavelengthInfo(485, 520), WavelengthFormat.SingleWavelengthPair, "485/520"),
                Tuple.Create(new WavelengthInfo(new List<int> { 620, 450 }, WavelengthType.Excitation), WavelengthFormat.MultipleWavelength, "450/0"),
                Tuple.Create(new WavelengthInfo(new List<int> { 620, 450 }, WavelengthType.Emission), WavelengthFormat.MultipleWavelength, "0/450"),
                Tuple.Create(new WavelengthInfo(new List<int> { 620 }, WavelengthType.Emission), WavelengthFormat.SingleWavelength, "0/620"),
                Tuple.Create(new WavelengthInfo(new List<WavelengthPair> { new WavelengthPair(485, 520), new WavelengthPair(340, 460) }), WavelengthFormat.MultipleWavelengthPair, "340/460"),
                Tuple.Create(new WavelengthInfo(spectrum, WavelengthType.Excitation), WavelengthFormat.SingleSpectrum, "300/0"),
                Tuple.Create(new WavelengthInfo(spectrum, WavelengthType.Emission), WavelengthFormat.SingleSpectrum, "0/300"),
                Tuple.Create(new WavelengthInfo(spectrum, 280, WavelengthType.Excitation), WavelengthFormat.SpectrumWithFixedWavelength, "280/300"),
                Tuple.Create(new WavelengthInfo(spectrum, 720, WavelengthType.Emission), WavelengthFormat.SpectrumWithFixedWavelength, "300/720"),
                Tuple.Create(new WavelengthInfo(spectrum, new SpectrumInfo(500, 800, 5)), WavelengthFormat.SpectrumCombination, "300/500"),
            };

            foreach (var c in cases)
            {
                Assert.Equal(c.Item2, c.Item1.WavelengthFormat);
                Assert.Equal(c.Item3, Pairs(new[] { c.Item1.GetDefaultSingleWavelengthPair() }));
            }

            // A WavelengthInfo built from true alone is Mixed and has no default pair. It reports
            // pairs unless built with the Emission type, which reports emission but not excitation
            // wavelengths.
            Assert.Null(new WavelengthInfo(true).GetDefaultSingleWavelengthPair());
            Assert.Equal(WavelengthFormat.Mixed, new WavelengthInfo(true).WavelengthFormat);
            Assert.True(new WavelengthInfo(true).HasWavelengthPairs);
            Assert.False(new WavelengthInfo(true, WavelengthType.Emission).HasWavelengthPairs);
            Assert.True(new WavelengthInfo(true, WavelengthType.Emission).HasEmissionWavelengths);
            Assert.False(new WavelengthInfo(true, WavelengthType.Emission).HasExcitationWavelengths);
            // cases[10] has a fixed excitation of 280 and reports itself as an emission spectrum,
            // so the fixed type names the side with the single wavelength and the spectrum lies on
            // the other.
            Assert.True(cases[10].Item1.HasWavelengthPairs);
            Assert.True(cases[10].Item1.IsEmissionSpectrum && !cases[10].Item1.IsExcitationSpectrum);

            // cases[4], the two-item excitation list, has a multi type but no single type and no
            // single wavelength.
            var multi = cases[4].Item1;
            Assert.True(multi.IsMultiWavelength && !multi.IsSingleWavelength);
            Assert.Equal(WavelengthType.Excitation, multi.MultiWavelengthType);
            Assert.Null(multi.SingleWavelengthType);
            Assert.Null(multi.Wavelength);
            // cases[7], a list of two pairs, has no single pair.
            Assert.Null(cases[7].Item1.WavelenghtPair);
            Assert.Equal(WavelengthType.Excitation, cases[1].Item1.SingleWavelengthType);
            Assert.Null(cases[1].Item1.MultiWavelengthType);
            // The cast selects the list constructor, and a null list is rejected with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => new WavelengthInfo((List<int>)null, WavelengthType.Emission));
        }

        [Fact]
        public void EqualsComparesWavelengthsPairsAndSpectra()
        {
            var spectrum = new SpectrumInfo(300, 700, 10);
            // Two nulls are equal, while a value and null are not.
            Assert.True(WavelengthInfo.Equals(null, null));
            Assert.False(WavelengthInfo.Equals(new WavelengthInfo(), null));
            // List order does not matter, but the values and the count do, so a two-item list
            // differs from a single wavelength of one of its values.
            Assert.True(new WavelengthInfo(new List<int> { 450, 620 }, WavelengthType.Excitation).Equals(new WavelengthInfo(new List<int> { 620, 450 }, WavelengthType.Excitation)));
            Assert.False(new WavelengthInfo(new List<int> { 450, 620 }, WavelengthType.Excitation).Equals(new WavelengthInfo(new List<int> { 450, 540 }, WavelengthType.Excitation)));
            Assert.False(new WavelengthInfo(new List<int> { 450, 620 }, WavelengthType.Excitation).Equals(new WavelengthInfo(450, WavelengthType.Excitation)));
            // Two ints and the same values given as one WavelengthPair are equal.
            Assert.True(new WavelengthInfo(485, 520).Equals(new WavelengthInfo(new WavelengthPair(485, 520))));
            Assert.False(new WavelengthInfo(485, 520).Equals(new WavelengthInfo(485, 530)));
            // Spectra compare by value: a separate SpectrumInfo with the same three numbers
            // matches, while another side or a different third number does not.
            Assert.True(new WavelengthInfo(spectrum, WavelengthType.Excitation).Equals(new WavelengthInfo(new SpectrumInfo(300, 700, 10), WavelengthType.Excitation)));
            Assert.False(new WavelengthInfo(spectrum, WavelengthType.Excitation).Equals(new WavelengthInfo(spectrum, WavelengthType.Emission)));
            Assert.False(new WavelengthInfo(spectrum, WavelengthType.Excitation).Equals(new WavelengthInfo(new SpectrumInfo(300, 700, 5), WavelengthType.Excitation)));
            // The same wavelength on excitation and on emission differs, and an empty info differs
            // from a Mixed one.
            Assert.False(new WavelengthInfo(500, WavelengthType.Excitation).Equals(new WavelengthInfo(500, WavelengthType.Emission)));
            Assert.False(new WavelengthInfo().Equals(new WavelengthInfo(true)));

            Assert.True(WavelengthPair.Equals(null, null));
            Assert.False(new WavelengthPair(485, 520).Equals(null));
            // Pair equality keeps the order, so 485/520 is not 520/485.
            Assert.False(new WavelengthPair(485, 520).Equals(new WavelengthPair(520, 485)));
            Assert.True(SpectrumInfo.Equals(null, null));
            Assert.False(spectrum.Equals(new SpectrumInfo(300, 710, 10)));
            var comparer = new WavelengthPairEqualityComparer();
            Assert.True(comparer.Equals(new WavelengthPair(485, 520), new WavelengthPair(485, 520)));
            Assert.False(comparer.Equals(new WavelengthPair(485, 520), new WavelengthPair(485, 521)));
            // The comparer treats null against a pair as unequal.
            Assert.False(comparer.Equals(null, new WavelengthPair(485, 520)));
            Assert.Equal(comparer.GetHashCode(new WavelengthPair(485, 520)), comparer.GetHashCode(new WavelengthPair(485, 520)));
        }

        [Fact]
        public void CloneIsADeepCopy()
        {
            // With a fixed emission of 450, the spectrum sits on the excitation side, as the
            // ExcitationSpectrum check below relies on.
            var spectrumInfo = new WavelengthInfo(new SpectrumInfo(300, 700, 10), 450, WavelengthType.Emission);
            var pairInfo = new WavelengthInfo(new List<WavelengthPair> { new WavelengthPair(485, 520) });

            var spectrumClone = (WavelengthInfo)spectrumInfo.Clone();
            var pairClone = (WavelengthInfo)pairInfo.Clone();

            Assert.True(spectrumClone.Equals(spectrumInfo));
            Assert.True(pairClone.Equals(pairInfo));
            Assert.Equal(WavelengthFormat.SpectrumWithFixedWavelength, spectrumClone.WavelengthFormat);
            Assert.Equal(WavelengthType.Emission, spectrumClone.FixedWavelengthType);
            // The clone owns new spectrum, list and pair objects, so a change on one side cannot
            // reach the other.
            Assert.NotSame(spectrumInfo.ExcitationSpectrum, spectrumClone.ExcitationSpectrum);
            Assert.NotSame(spectrumInfo.Wavelengths, spectrumClone.Wavelengths);
            Assert.NotSame(pairInfo.WavelengthPairs, pairClone.WavelengthPairs);
            Assert.NotSame(pairInfo.WavelengthPairs[0], pairClone.WavelengthPairs[0]);
        }

        [Fact]
        public void FilterWavelengthsPicksAListedWavelengthOrPair()
        {
            var excitations = new WavelengthInfo(new List<int> { 450, 620 }, WavelengthType.Excitation);
            var emissions = new WavelengthInfo(new List<int> { 520, 600 }, WavelengthType.Emission);
            var pairs = new WavelengthInfo(new List<WavelengthPair> { new WavelengthPair(485, 520), new WavelengthPair(340, 460) });
            var single = new WavelengthInfo(450, WavelengthType.Excitation);

            // Filtering a list by a value it holds gives a single-wavelength info on the same
            // side. The argument for the other side is null.
            Assert.True(excitations.FilterWavelengths(620, null).Equals(new WavelengthInfo(620, WavelengthType.Excitation)));
            Assert.True(emissions.FilterWavelengths(null, 600).Equals(new WavelengthInfo(600, WavelengthType.Emission)));
            // For pairs, both values must match one listed pair, which gives a single pair.
            WavelengthInfo pair = pairs.FilterWavelengths(340, 460);
            Assert.Equal(WavelengthFormat.SingleWavelengthPair, pair.WavelengthFormat);
            Assert.Equal("340/460", Pairs(new[] { pair.WavelenghtPair }));

            // A value not in the list, or a mix of two listed pairs such as 485 with 460, returns
            // the same instance unchanged. So does an info that is already single.
            Assert.Same(excitations, excitations.FilterWavelengths(540, null));
            Assert.Same(emissions, emissions.FilterWavelengths(null, 450));
            Assert.Same(pairs, pairs.FilterWavelengths(485, 460));
            Assert.Same(single, single.FilterWavelengths(450, null));
        }

        [Fact]
        public void SpectralRangesAreTheFullRangeOrBoundByTheSpectrumAndTheProposals()
        {
            var spectrum = new WavelengthInfo(new SpectrumInfo(300, 700, 10), WavelengthType.Emission);

            // An info without a spectrum gives the full range, 200 to 1000, for both parts.
            Assert.Equal(Tuple.Create(200, 1000, 200, 1000), new WavelengthInfo(450, WavelengthType.Excitation).GetSpectralStartEndMinMaxRanges(CalculationType.Ratio, 400, 600));
            // A subtraction keeps the spectrum bounds, 300 to 700, in both parts, whatever the
            // proposals are.
            Assert.Equal(Tuple.Create(300, 700, 300, 700), spectrum.GetSpectralStartEndMinMaxRanges(CalculationType.Subtraction, 400, 600));
            // For a ratio, the proposals 400 and 600 inside 300 to 700 give 300 to 600 and 400 to
            // 700.
            Assert.Equal(Tuple.Create(300, 600, 400, 700), spectrum.GetSpectralStartEndMinMaxRanges(CalculationType.Ratio, 400, 600));
            // Proposals outside the spectrum, or none at all, leave both parts at the spectrum
            // bounds.
            Assert.Equal(Tuple.Create(300, 700, 300, 700), spectrum.GetSpectralStartEndMinMaxRanges(CalculationType.Ratio, 200, 800));
            Assert.Equal(Tuple.Create(300, 700, 300, 700), spectrum.GetSpectralStartEndMinMaxRanges(CalculationType.Ratio));
        }
    }
}
