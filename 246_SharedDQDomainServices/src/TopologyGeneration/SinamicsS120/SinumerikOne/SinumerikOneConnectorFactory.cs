/*
 * Connector factory for Sinumerik One that swaps in combi-specific connectors for motor encoders
 * and DMS endpoints when the system is a combi system; every other case falls back to the base
 * factory's choice.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.SinumerikOne;

public sealed class SinumerikOneConnectorFactory : SinamicsS120.Commons.ConnectorFactory
{
    /// <summary>
    /// Set once in the constructor. When false, both overrides defer to the base factory, even for
    /// combi endpoints.
    /// </summary>
    private readonly bool _isCombiSystem;

    public SinumerikOneConnectorFactory(bool isCombiSystem)
    {
        _isCombiSystem = isCombiSystem;
    }

    protected override IConnectorStrategy CreateForMotorEncoder(DriveCliqEndpoint endpoint)
    {
        if (_isCombiSystem && endpoint.IsCombiMotorEncoder())
        {
            return new SinamicsS120.Commons.CombiMotorEncoderConnector();
        }

        return base.CreateForMotorEncoder(endpoint);
    }

    protected override IConnectorStrategy CreateForDms(DriveCliqEndpoint endpoint)
    {
        if (_isCombiSystem && endpoint.IsCombiDms())
        {
            return new CombiDmsConnector();
        }

        return base.CreateForDms(endpoint);
    }
}
