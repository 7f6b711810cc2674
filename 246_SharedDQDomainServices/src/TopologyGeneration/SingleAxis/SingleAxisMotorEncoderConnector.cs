using System;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.Common.DomainServices.Commons.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SingleAxis;

/// <summary>
/// Same order as the DMS connector, applied to motor encoders.
/// </summary>
public sealed class SingleAxisMotorEncoderConnector : IConnectorStrategy
{
    public void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint, nameof(endpoint));
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        if (!endpoint.IsMotorEncoder())
        {
            return;
        }

        // Try to connect to first free port of CU
        if (SingleAxisConnectorHelper.TryToConnectToFirstFreePortOfCu(endpoint, topologyState))
        {
            return;
        }

        // With several control-unit ports and none free, the encoder is left unconnected rather
        // than chained.
        if (topologyState.MainControlUnit.Ports.Length != 1)
        {
            return;
        }

        // Try to connect to second port of last device of first line
        SingleAxisConnectorHelper.TryToConnectToEndOfFirstLine(endpoint, topologyState);
    }
}
