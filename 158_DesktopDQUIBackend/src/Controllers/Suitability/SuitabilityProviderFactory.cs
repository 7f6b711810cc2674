/*
 * Chooses which suitability provider to build for a control unit. The constructor maps endpoint
 * device types to delegates that capture the topology and the detail factory, and Create looks up
 * the control unit's device type. Each Create call builds a new provider instance. A null control
 * unit is treated as EndpointDevice.None, which has no entry, so it yields null just like any
 * unmapped device.
 */
using Desktop.DQ.UI.Backend.Controllers.Suitability.SingleAxis;
using Desktop.DQ.UI.Backend.Controllers.Suitability.SinamicsS120;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.UI.Backend.Suitability;
using Shared.DQ.DomainModel;
using System;
using System.Collections.Generic;

namespace Desktop.DQ.UI.Backend.Controllers.Suitability;

public sealed class SuitabilityProviderFactory
{
    private readonly Dictionary<EndpointDevice, Func<SuitabilityProviderBase>> _mapping;

    public SuitabilityProviderFactory(DQTopologyData topology, ISuitabilityDetailFactory detailFactory)
    {
        Func<SuitabilityProviderBase> supportedFrequencyConverter = () => new SinamicsS120Suitability(topology, detailFactory);
        Func<SuitabilityProviderBase> supportedCu = () => new SingleAxisSuitability(topology, detailFactory);

        _mapping = new Dictionary<EndpointDevice, Func<SuitabilityProviderBase>>
        {
            // The control units of this version's EndpointDevice: CU230-2/CU530-2 and CU315-2 have no member here.
            { EndpointDevice.CUA31, supportedFrequencyConverter },
            { EndpointDevice.S120_CU310_2, supportedCu },
            { EndpointDevice.S120_CU320_2, supportedCu },
            { EndpointDevice.S120_CU320_2_CM, supportedCu },
            { EndpointDevice.CU305, supportedCu },
        };
    }

    public SuitabilityProviderBase Create(DriveCliqEndpoint controlUnit)
    {
        EndpointDevice device = controlUnit?.EndpointDevice ?? EndpointDevice.None;
        if (_mapping.TryGetValue(device, out Func<SuitabilityProviderBase> factory))
        {
            return factory.Invoke();
        }

        // Callers must handle null, because an unmapped device gets no suitability provider.
        return null;
    }
}
