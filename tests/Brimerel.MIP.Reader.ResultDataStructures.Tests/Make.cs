/*
 * Builds the data the result structure tests hand to the library: one shared plate of eight rows,
 * samples of type Sample, and groups with fresh ids. Every result row made here sits on that one
 * static plate.
 */
using System;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.ResultDataStructures;

namespace Brimerel.MIP.Reader.ResultDataStructures.Tests
{
    /// <summary>
    /// Makes the domain objects that a caller hands to the library.
    /// </summary>
    internal static class Make
    {
        internal static readonly Plate Plate = new Plate { Id = Guid.NewGuid(), Name = "Plate 1", PlateTemplate = new PlateTemplate { WellCountY = 8 } };

        internal static Sample Sample(string name)
        {
            return new Sample { Id = Guid.NewGuid(), Name = name, SampleType = SampleType.Sample };
        }

        internal static SampleGroup Group(string name)
        {
            return new SampleGroup { Id = Guid.NewGuid(), Name = name };
        }

        /// <summary>
        /// x and y are the well's column and row, counted from zero. value becomes the row's
        /// ÜberValue, and the groups, possibly none, become the row's sample groups.
        /// </summary>
        internal static ResultRow Row(Sample sample, int x, int y, double value, params SampleGroup[] groups)
        {
            return new ResultRow
            {
                Plate = Plate,
                Sample = sample,
                Well = new Well { WellLocationX = x, WellLocationY = y },
                Value = new ÜberValue { Value = value },
                SampleGroups = groups.ToList()
            };
        }
    }
}
