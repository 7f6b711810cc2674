/*
 * Maps an endpoint to the connector strategy that will wire it into the topology, first by device
 * type and then by axis control mode, terminal module category or encoder role. Create is the
 * entry point, and each device-specific branch is a protected virtual method so a derived factory
 * can swap in other strategies for single cases. A null result means the endpoint gets no
 * strategy, while unsupported control modes and terminal module categories throw instead.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.MotorModule;
using Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons.TerminalModule;
using Shared.Common.DomainServices.Commons.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Commons
{
    public class ConnectorFactory : IConnectorFactory
    {
        public virtual IConnectorStrategy? Create(DriveCliqEndpoint endpoint)
        {
            if (endpoint == null)
            {
                return null;
            }

            // A sensor module becomes a motor encoder connector when it is a motor encoder,
            // otherwise a DMS connector only if it is a DMS, and null if neither; an external
            // encoder is taken only as a DMS.
            var result = endpoint.EndpointDevice.GetDeviceType() switch
            {
                EndpointDeviceType.ControlUnit => CreateForControlUnit(endpoint),
                EndpointDeviceType.FrequencyConverterWithCu => CreateForControlUnit(endpoint),
                EndpointDeviceType.LineModule => CreateForLineModule(endpoint),
                EndpointDeviceType.MotorModule => CreateByAxisProperties(endpoint),
                EndpointDeviceType.FrequencyConverterWithCua => CreateByAxisProperties(endpoint),
                EndpointDeviceType.FrequencyConverterWithCim => CreateByAxisProperties(endpoint),
                EndpointDeviceType.Motor => CreateForMotorEncoder(endpoint),
                EndpointDeviceType.SensorModule => endpoint.IsMotorEncoder()
                    ? CreateForMotorEncoder(endpoint)
                    : endpoint.IsDms()
                        ? CreateForDms(endpoint)
                        : null,
                EndpointDeviceType.ExternalEncoder => endpoint.IsDms() ? CreateForDms(endpoint) : null,
                EndpointDeviceType.Vsm => CreateForVsm(endpoint),
                EndpointDeviceType.TerminalModule => CreateForTerminalModule(endpoint),
                EndpointDeviceType.Hub => CreateForHub(endpoint),
                _ => null,
            };

            return result;
        }

        protected virtual IConnectorStrategy? CreateForHub(DriveCliqEndpoint endpoint)
        {
            // Hubs get no strategy here; a derived factory must override this to connect them.
            return null;
        }

        protected virtual IConnectorStrategy? CreateForControlUnit(DriveCliqEndpoint endpoint)
        {
            // Only the NX device gets a connector, so any other control unit or converter with CU
            // yields null.
            return endpoint?.EndpointDevice == EndpointDevice.NX ? new NxConnector() : null;
        }

        protected virtual IConnectorStrategy? CreateForLineModule(DriveCliqEndpoint endpoint)
        {
            return new LineModuleConnector();
        }

        protected virtual IConnectorStrategy? CreateByAxisProperties(DriveCliqEndpoint endpoint)
        {
            // Only the master axis decides; an endpoint with no axes or no master yields null.
            var axis = endpoint?.GetAxes()?.Master;
            if (axis == null)
            {
                return null;
            }

            // Servo splits by performance level, e.g. Servo with High gives ServoHighConnector and
            // any other level ServoDefaultConnector; both vector modes share one connector.
            return axis.ControlMode switch
            {
                ControlMode.Servo => axis.PerformanceLevel == PerformanceLevel.High ? new ServoHighConnector() : new ServoDefaultConnector(),
                ControlMode.Vector => new VectorConnector(),
                ControlMode.Vector_FW64 => new VectorConnector(),
                ControlMode.V_f => new UfConnector(),
                _ => throw new NotSupportedException($"Control mode {axis.ControlMode} is not supported"),
            };
        }

        protected virtual IConnectorStrategy? CreateForTerminalModule(DriveCliqEndpoint endpoint)
        {
            if (endpoint == null)
            {
                return null;
            }

            // Axis-grouped terminal modules take the axis-related connector before the category is
            // even looked at.
            if (endpoint.GroupingInfo?.GroupType == EndpointGroupType.Axis)
            {
                return new TMAxisRelatedConnector();
            }

            var category = endpoint.EndpointDevice.GetTerminalModuleCategory();

            // A category outside the three listed ones throws rather than returning null.
            return category switch
            {
                TerminalModuleCategory.HighPerformance => new TMHighPerformanceConnector(),
                TerminalModuleCategory.Standard => new TMStandardConnector(),
                TerminalModuleCategory.Safety => new TMSafetyConnector(),
                _ => throw new NotSupportedException($"Terminal module category {category} is not supported"),
            };
        }

        protected virtual IConnectorStrategy? CreateForMotorEncoder(DriveCliqEndpoint endpoint)
        {
            return new MotorEncoderConnector();
        }

        protected virtual IConnectorStrategy? CreateForDms(DriveCliqEndpoint endpoint)
        {
            return new DmsConnector();
        }

        protected virtual IConnectorStrategy? CreateForVsm(DriveCliqEndpoint endpoint)
        {
            return new VsmConnector();
        }
    }
}
