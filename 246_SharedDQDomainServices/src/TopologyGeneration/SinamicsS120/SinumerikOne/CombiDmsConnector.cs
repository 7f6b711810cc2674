/*
 * Connects a combi DMS endpoint for the Sinumerik One variant by trying strategies in a fixed
 * order and stopping at the first success: the related converter, the first free CU port, a motor
 * module or frequency converter, and finally the CU-related terminal module, whose call is the
 * last resort and returns no result.
 */
using System;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.SinumerikOne;

public sealed class CombiDmsConnector : SinamicsS120.Commons.CombiDmsConnectorBase
{
    public override void Connect(DriveCliqEndpoint endpoint, TopologyState topologyState)
    {
        ArgumentNullException.ThrowIfNull(endpoint, nameof(endpoint));
        ArgumentNullException.ThrowIfNull(topologyState, nameof(topologyState));

        if (TryConnectToRelatedConverter(endpoint, topologyState))
        {
            return;
        }

        if (SinamicsS120.Commons.DmsConnector.TryConnectToFirstFreeCuPort(endpoint, topologyState))
        {
            return;
        }

        if (SinamicsS120.Commons.DmsConnector.TryConnectToMoMoOrFreqConv(endpoint, topologyState))
        {
            return;
        }

        SinamicsS120.Commons.DmsConnector.ConnectToCuRelatedTerminalModule(endpoint, topologyState);
    }
}
