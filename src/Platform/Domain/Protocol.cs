using System.Collections.Generic;

namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// A protocol: its measurement steps and the result steps that calculate on them.
    /// </summary>
    public class Protocol
    {
        public Protocol()
        {
            this.ProtocolSteps = new List<Step>();
            this.ResultSteps = new List<Step>();
        }

        public List<Step> ProtocolSteps { get; set; }

        public List<Step> ResultSteps { get; set; }
    }
}
