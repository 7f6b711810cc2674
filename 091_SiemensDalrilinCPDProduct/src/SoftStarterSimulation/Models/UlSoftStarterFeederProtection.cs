using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Interfaces;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Models;

namespace Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Models
{
    /// <summary>
    /// Class for ULSoftStarter Feeder Protection
    /// </summary>
    internal class UlSoftStarterFeederProtection : ISoftStarterFeederProtection
    {
        /// <summary>
        /// Gets or sets protection device
        /// </summary>
        public SoftStarterFeederComponent? ProtectionDevice { get; set; }

        /// <summary>
        /// Gets or sets max current
        /// </summary>
        public double MaxCurrent { get; set; }

        /// <summary>
        /// Gets or sets ShortCircuitCapacity
        /// </summary>
        public double ShortCircuitCapacity { get; set; }

        /// <summary>
        /// Gets Semiconductor fuse
        /// </summary>
        public SoftStarterFeederComponent? SemiConductorFuse => null;
    }
}
