using System;

namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// A named group of samples.
    /// </summary>
    public class SampleGroup
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
