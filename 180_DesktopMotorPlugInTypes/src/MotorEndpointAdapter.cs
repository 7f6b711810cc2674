/*
 * Yields at most one DRIVE-CLiQ endpoint for a motor device. Alien motors are checked first: their
 * signal settings are read from Graph through a read-only alien motor persistence, an endpoint is
 * allowed only for SingleCable or Resolver signals, a Resolver adds an X500 port built from the
 * stored signal connector, and a non-Siemens motor takes its order number from that persistence.
 * CreateMotorEndpoint then restores the device's "Motor" article container, falls back to its
 * first single article's order number, and builds names from the project path. Any missing piece
 * yields an empty sequence instead of an endpoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.DriveCliq;
using Shared.Common.PlugIn.Persistence;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor;
using Shared.Motor.Infrastructure.Persistence.AlienMotor;
using Desktop.Common.PlugIn.Types.Article;
using Shared.Common.DomainModel.Commons;
using Shared.Common.PlugIn.Article;

namespace Desktop.Motor.PlugIn.Types
{
    /// <summary>
    /// This class reads the dynamic data for a motor endpoint for the dialog legend of drive system builder
    /// </summary>
    public sealed class MotorEndpointAdapter : DriveCliqEndpointAdapterBase<IReadOnlyDevice>, IMotorEndpointAdapter
    {
        /// <inheritdoc />
        protected override IEnumerable<DriveCliqEndpoint> GetEndpoints(IReadOnlyDevice accessor)
        {
            // Starts true so that a device that is not an alien motor always reaches
            // CreateMotorEndpoint.
            var deviceIsProvided = true;
            DriveCliqPort signalConnectorDqPort = null;
            string motorOrderNumber = string.Empty;
            // A null accessor counts as not alien; CreateMotorEndpoint then returns null for it,
            // so nothing is yielded.
            var motorDeviceTypeIsAlienMotor = accessor != null && accessor.DeviceType.DeviceTypeId == Guids4Plugin.AlienMotorDeviceTypeId.ToString();

            if (motorDeviceTypeIsAlienMotor)
            {
                if (Graph == null)
                {
                    throw new InvalidOperationException("Graph must be set before accessing endpoints.");
                }

                var sizerMotor = new SizerMotor(accessor.Id);
                var repository = new ReadOnlyAlienMotorPersistence(new TstReadOnlyPropertyPersistence(Graph));

                var signalConnIsSelected = repository.GetSignalConnIsSelected(sizerMotor);
                // signalType stays null unless the signal connector is marked as selected (a null
                // flag counts as not selected), and the check below therefore rejects it.
                SignalType? signalType = signalConnIsSelected == true ? repository.GetSignalType(sizerMotor).ToDomain() : (SignalType?)null;
                
                // Null and every signal type other than SingleCable or Resolver mark the device as
                // not provided, so no endpoint is created.
                if (signalType != SignalType.SingleCable && signalType != SignalType.Resolver)
                {
                    deviceIsProvided = false;
                }
                if (signalType == SignalType.Resolver)
                {
                    var signalConnector = repository.GetSignalConnector(sizerMotor).ToDomain();
                    // Only a Resolver gets a port (X500 at 100 Mbit); a SingleCable motor gets an
                    // endpoint without ports, which sets its state to DataMissing below.
                    signalConnectorDqPort = new DriveCliqPort(Port.X500, signalConnector.ToDqConnector(), Speed.Mbit100);
                }
                // For a Siemens alien motor the order number stays empty and is taken from the
                // restored articles in CreateMotorEndpoint.
                if (!repository.GetIsSiemens(sizerMotor))
                {
                    motorOrderNumber = repository.GetOrderNumber(sizerMotor);
                }
            }

            var motorEndpoint = deviceIsProvided ? CreateMotorEndpoint(accessor, motorOrderNumber, signalConnectorDqPort) : null;
            // Null covers both a device that is not provided and a failed CreateMotorEndpoint, and
            // yields an empty sequence.
            if (motorEndpoint != null)
            {
                yield return motorEndpoint;
            }
        }

        /// <summary>
        /// Creates the endpoint for a motor device
        /// </summary>
        /// <param name="motor">The motor device</param>
        /// <param name="motorOrderNumber">The motor order number</param>
        /// <param name="dqPort">The dq port</param>
        private DriveCliqEndpoint CreateMotorEndpoint(IReadOnlyDevice motor, string motorOrderNumber, DriveCliqPort dqPort)
        {
            if (motor == null)
            {
                return null;
            }

            var articleConfig = new ArticleConfig("Motor");
            ((ArticleConfigBase)articleConfig).Restore(motor);
            // The endpoint Id comes from the first article container whose ContainerType is
            // "Motor"; without one no endpoint exists.
            var articleStore = articleConfig.Config.FirstOrDefault(x => x.ContainerType == "Motor");
            if (articleStore == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(motorOrderNumber))
            {
                // Falls back to the order number of the first SingleArticle; "?." leaves null when
                // there is none, which the next check turns into no endpoint.
                motorOrderNumber = articleStore.Articles.FirstOrDefault(x => x.Type == ArticleType.SingleArticle)?.OrderNumber;
            }
            if (string.IsNullOrEmpty(motorOrderNumber))
            {
                return null;
            }

            // The translated "ID_MotorEncoder" text is appended as the last path element. With a
            // path of {A, B, C}, EndpointName is C, ParentName is B and FullName is "A > B > C".
            var pathToEncoder = Desktop.Common.PlugIn.Types.ProjectPathHelper.GetProjectPath(motor.GetGroup(), new[]{SizerGlobalization?.GetTranslatedText("ID_MotorEncoder")});

            // State is Ok only when a port was built; the encoder type and the
            // predefined-connection id are the same for every motor endpoint.
            var endpoint = new DriveCliqEndpoint
            {
                Id = articleStore.Id,
                EndpointName = pathToEncoder[pathToEncoder.Length - 1],
                ParentName = pathToEncoder[pathToEncoder.Length - 2],
                FullName = string.Join(" > ", pathToEncoder),
                EndpointDevice = EndpointDevice.Motor,
                OrderNumber = motorOrderNumber,
                GroupingInfo = new EndpointGroupingInfo(motor.GetGroup().Id, EndpointGroupType.MainComponent),
                
                Ports = dqPort != null ? new[] { dqPort } : Array.Empty<DriveCliqPort>(),
                State = dqPort != null ? EndpointState.Ok : EndpointState.DataMissing,
                AdditionalProps = new PropertyStorage
                {
                    { EndpointProperties.EncoderType, DriveCliqEncoderType.AbsoluteMultiturn },
                    { EndpointProperties.Id4PredefinedConnections, "Motor encoder" },
                },
            };
            return endpoint;
        }
    }
}
