using System;

namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// A measured plate, shaped by its plate template.
    /// </summary>
    public class Plate
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public PlateTemplate PlateTemplate { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
