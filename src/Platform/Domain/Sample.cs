using System;

namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// A sample of the plate layout.
    /// </summary>
    public class Sample
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The sample type, null in older protocols that have none.
        /// </summary>
        public SampleType? SampleType { get; set; }
    }
}
