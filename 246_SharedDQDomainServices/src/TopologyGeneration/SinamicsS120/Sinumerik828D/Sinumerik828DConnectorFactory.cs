/*
 * Specializes the connector factory for combi systems: when built with isCombiSystem set, it hands
 * combi motor encoders, safety terminal modules, hubs and combi DMS to combi connectors, and
 * otherwise defers each case to ConnectorFactory.
 */
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Sinumerik828D;

public sealed class Sinumerik828DConnectorFactory(bool isCombiSystem)
    : ConnectorFactory
{
    private readonly bool _isCombiSystem = isCombiSystem;

    protected override IConnectorStrategy? CreateForMotorEncoder(DriveCliqEndpoint endpoint)
    {
        if (_isCombiSystem && endpoint.IsCombiMotorEncoder())
        {
            return new CombiMotorEncoderConnector();
        }
        return base.CreateForMotorEncoder(endpoint);
    }

    protected override IConnectorStrategy? CreateForTerminalModule(DriveCliqEndpoint endpoint)
    {
        // endpoint may be null here; the category is then null and the base method returns null.
        var category = endpoint?.EndpointDevice.GetTerminalModuleCategory();

        // This check runs before the base method's axis-grouping test, so in a combi system a
        // safety terminal module gets the combi connector even when it belongs to an axis.
        if (_isCombiSystem && category == TerminalModuleCategory.Safety)
        {
            return new CombiTMSafetyConnector();
        }
        
        return base.CreateForTerminalModule(endpoint);
    }

    protected override IConnectorStrategy? CreateForHub(DriveCliqEndpoint endpoint)
    {
        if (_isCombiSystem)
        {
            return new CombiHubConnector();
        }
        
        return base.CreateForHub(endpoint);
    }

    protected override IConnectorStrategy? CreateForDms(DriveCliqEndpoint endpoint)
    {
        if (_isCombiSystem && endpoint.IsCombiDms())
        {
            return new CombiDmsConnector();
        }
        
        return base.CreateForDms(endpoint);
    }
}
