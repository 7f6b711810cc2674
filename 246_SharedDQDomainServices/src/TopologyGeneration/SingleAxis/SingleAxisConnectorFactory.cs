/*
 * Chooses a connector strategy for one endpoint from its device type, using one mapping when the
 * factory's endpoints form a cabinet-module topology and another otherwise. The topology check
 * runs on every Create call against the endpoint collection given to the constructor, not the
 * endpoint being connected. Null endpoints and unmapped device types produce null, which
 * TopologyGeneratorBase treats as nothing to connect.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SingleAxis;

public class SingleAxisConnectorFactory : IConnectorFactory
{
    public IEnumerable<DriveCliqEndpoint> Endpoints { get; }

    public SingleAxisConnectorFactory(IEnumerable<DriveCliqEndpoint> endpoints)
    {
        Endpoints = endpoints;
    }

    public virtual IConnectorStrategy Create(DriveCliqEndpoint endpoint)
    {
        if (endpoint == null)
        {
            return null;
        }

        var deviceType = endpoint.EndpointDevice.GetDeviceType();

        // Sensor modules that are neither motor encoders nor DMS fail every when guard and fall to
        // null.
        if (SingleAxisConnectorHelper.IsCabinetModuleTopology(Endpoints))
        {
            // ReSharper disable once SwitchExpressionHandlesSomeKnownEnumValuesWithExceptionInDefault
            return deviceType switch
            {
                EndpointDeviceType.FrequencyConverterWithCim => new SingleAxisCabinetModuleCimConnector(),
                EndpointDeviceType.Motor => new SingleAxisCabinetModuleEncoderConnector(),
                EndpointDeviceType.SensorModule when endpoint.IsMotorEncoder() =>
                    new SingleAxisCabinetModuleEncoderConnector(),
                EndpointDeviceType.SensorModule when endpoint.IsDms() => new SingleAxisCabinetModuleEncoderConnector(),
                EndpointDeviceType.SensorModule when endpoint.IsDms() => new SingleAxisCabinetModuleEncoderConnector(),
                EndpointDeviceType.TerminalModule => new SingleAxisCabinetModuleTmConnector(),
                EndpointDeviceType.Vsm => new SingleAxisCabinetModuleVsm10Connector(),
                _ => null
            };    
        }

        // Outside cabinet-module topologies, CIM and VSM devices get no connector, and DMS sensor
        // modules get SingleAxisDmsConnector rather than sharing the encoder connector.
        return deviceType switch
        {
            EndpointDeviceType.Motor => new SingleAxisMotorEncoderConnector(),
            EndpointDeviceType.SensorModule when endpoint.IsMotorEncoder() => new SingleAxisMotorEncoderConnector(),
            EndpointDeviceType.SensorModule when endpoint.IsDms() => new SingleAxisDmsConnector(),
            EndpointDeviceType.SensorModule when endpoint.IsDms() => new SingleAxisDmsConnector(),
            EndpointDeviceType.TerminalModule => new SingleAxisTerminalModuleConnector(),
            _ => null
        };
    }
}
