// One component of a soft-starter feeder (soft starter, protection device, contactor) as the selectors list it.
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.SoftStarterSimulation.Models
{
    /// <summary>
    /// An article of a soft-starter feeder with its device type, description and ordered quantity.
    /// </summary>
    public class SoftStarterFeederComponent : ISoftStarterFeederComponent
    {
        public DeviceType DeviceType { get; set; }

        public string ArticleNumber { get; set; }

        public string Description { get; set; }

        public int OrderCount { get; set; }
    }
}
