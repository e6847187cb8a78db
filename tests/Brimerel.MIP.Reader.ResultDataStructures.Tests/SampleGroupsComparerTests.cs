/*
 * Checks two equality comparers over lists of sample groups. The strict comparer treats lists as
 * equal when they hold the same group ids in any order. The inclusive comparer treats them as
 * equal when they share at least one id.
 */
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Xunit;

namespace Brimerel.MIP.Reader.ResultDataStructures.Tests
{
    public class SampleGroupsComparerTests
    {
        private static readonly SampleGroup G1 = Make.Group("G1"), G2 = Make.Group("G2"), G3 = Make.Group("G3");

        [Fact]
        public void SampleGroupsComparerNeedsTheSameGroups()
        {
            var comparer = new SampleGroupsComparer();
            var groups = new List<SampleGroup> { G1, G2 };
            // These are new instances that carry only the ids, in reverse order, so a match must
            // come from Id and not from the same references or order.
            var sameGroups = new List<SampleGroup> { new SampleGroup { Id = G2.Id }, new SampleGroup { Id = G1.Id } };

            Assert.True(comparer.Equals(groups, sameGroups));
            Assert.Equal(comparer.GetHashCode(groups), comparer.GetHashCode(sameGroups));
            Assert.False(comparer.Equals(groups, new List<SampleGroup> { G1, G3 }));
            Assert.False(comparer.Equals(groups, new List<SampleGroup> { G1 }));
        }

        [Fact]
        public void SampleGroupsAllInclusiveComparerNeedsOneGroupInCommon()
        {
            var comparer = new SampleGroupsAllInclusiveComparer();

            // The lists share a single id, G2, and that is enough, although each also holds a
            // group the other lacks.
            Assert.True(comparer.Equals(new List<SampleGroup> { G1, G2 }, new List<SampleGroup> { G3, new SampleGroup { Id = G2.Id } }));
            Assert.False(comparer.Equals(new List<SampleGroup> { G1, G2 }, new List<SampleGroup> { G3 }));
            // Two empty lists share no group, so they are not equal.
            Assert.False(comparer.Equals(new List<SampleGroup>(), new List<SampleGroup>()));
            // Distinct only calls Equals on items whose hash codes agree, so this also needs
            // matching hash codes for the third list, which shares only G2 with the first.
            Assert.Single(new[] { new List<SampleGroup> { G1, G2 }, new List<SampleGroup> { G2, G1 }, new List<SampleGroup> { G2, G3 } }.Distinct(comparer));
        }
    }
}
