using Desktop.DQ.UI.Backend.Controllers.Suitability.SingleAxis;
using Desktop.DQ.UI.Backend.Controllers.Suitability.SinamicsS120;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.UI.Backend.Suitability;
using Shared.DQ.DomainModel;
using System;
using System.Collections.Generic;

namespace Desktop.DQ.UI.Backend.Controllers.Suitability;

/// <summary>
/// Chooses the suitability rule set by control unit device type.
/// </summary>
public sealed class SuitabilityProviderFactory
{
    private readonly Dictionary<EndpointDevice, Func<SuitabilityProviderBase>> _mapping;

    public SuitabilityProviderFactory(DQTopologyData topology, ISuitabilityDetailFactory detailFactory)
    {
        // The topology is captured, so each Create builds a provider over the topology given to
        // this factory.
        Func<SuitabilityProviderBase> supportedFrequencyConverter = () => new SinamicsS120Suitability(topology, detailFactory);
        Func<SuitabilityProviderBase> supportedCu = () => new SingleAxisSuitability(topology, detailFactory);

        _mapping = new Dictionary<EndpointDevice, Func<SuitabilityProviderBase>>
        {
            { EndpointDevice.ControlUnit230_2PN, supportedFrequencyConverter },
            { EndpointDevice.ControlUnit530_2PN, supportedFrequencyConverter },
            { EndpointDevice.CUA31, supportedFrequencyConverter },
            { EndpointDevice.Control_Unit_310_2_GX, supportedCu },
            { EndpointDevice.CU_S_315_2_PN_GX, supportedCu },
            { EndpointDevice.CU_S_320_2_DP, supportedCu },
            { EndpointDevice.CU_SCompact_320_2_DP, supportedCu },
            { EndpointDevice.CU_SCompact_320_2_PN, supportedCu },
            { EndpointDevice.Control_Unit_305_2_PN_MC, supportedCu },
        };
    }

    public SuitabilityProviderBase Create(DriveCliqEndpoint controlUnit)
    {
        // A null control unit is treated as UnknownType, which is not mapped.
        EndpointDevice device = controlUnit?.EndpointDevice ?? EndpointDevice.UnknownType;
        if (_mapping.TryGetValue(device, out Func<SuitabilityProviderBase> factory))
        {
            return factory.Invoke();
        }

        // Null means no rule set exists for this device; callers must check for it.
        return null;
    }
}
