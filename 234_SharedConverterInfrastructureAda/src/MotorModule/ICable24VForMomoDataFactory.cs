using System.Collections.Generic;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule
{
    /// <summary>
    /// Adapter interface for providing 24V infeed cable data for MOMO.
    /// </summary>
    public interface ICable24VForMomoDataFactory
    {

        /// <summary>
        /// Gives access to the cable relevant data for sensor module externals (their cables).
        /// </summary>
        /// <param name="axisId">Drive unit of the axes.</param>
        /// <returns>Cable 24V data for sensor module external cables.</returns>
        IEnumerable<Cable24VSmxForMomo> GetSensorModuleExternalsForMomo(string axisId);

        /// <summary>
        /// Creates consumption provider for momo infeed cable.
        /// </summary>
        /// <returns></returns>
        ICable24VConsumptionProviderForMomo CreateConsumptionProviderForMomo();
    }
}
