using System;

namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// A step of a protocol, under its parent step or, with no parent, a root step.
    /// </summary>
    public class Step
    {
        public Guid Id { get; set; }

        public int OrderNumber { get; set; }

        public Step Parent { get; set; }
    }
}
