using Brimerel.MIP.Platform.Domain;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    /// <summary>
    /// Two lists are equal when they have the same count and every group id in x also occurs in y.
    /// List order does not matter.
    /// </summary>
    public class SampleGroupsComparer : IEqualityComparer<List<SampleGroup>>
    {
        public bool Equals(List<SampleGroup> x, List<SampleGroup> y)
        {
            // sample groups ar equal if they contain the same sample groups and both have the same number of groups
            if (x.Count != y.Count)
            {
                return false;
            }

            foreach (SampleGroup groupInX in x)
            {
                // Groups are matched by Id only, not by reference or by any other field.
                if (!y.Exists(g => g.Id == groupInX.Id))
                {
                    return false;
                }
            }

            return true;
        }

        public int GetHashCode(List<SampleGroup> obj)
        {
            if (obj == null)
            {
                return 0;
            }

            string hashString = string.Empty;
            // Ordering by id makes the hash independent of list order, so lists that Equals
            // accepts in any order still hash alike.
            foreach (SampleGroup s in obj.OrderBy(g => g.Id))
            {
                hashString += s.Id.ToString();
            }

            // An empty list gets the same hash as null.
            return hashString != string.Empty ? hashString.GetHashCode() : 0;
        }
    }

    /// <summary>
    /// Two lists are equal as soon as they share one group id. An empty x is never equal to
    /// anything.
    /// </summary>
    public class SampleGroupsAllInclusiveComparer : IEqualityComparer<List<SampleGroup>>
    {
        public bool Equals(List<SampleGroup> x, List<SampleGroup> y)
        {
            // sample groups are considered to be equal if one sample group of x is found in y
            foreach (SampleGroup sampleGroup in x)
            {
                if (y.Exists(g => g.Id == sampleGroup.Id))
                {
                    return true;
                }
            }

            return false;
        }

        public int GetHashCode(List<SampleGroup> obj)
        {
            // lists that share one sample group are equal whatever else they hold, so no hash of their ids
            // keeps to Equals: all lists get the same hash and Equals decides
            return 0;
        }
    }
}
