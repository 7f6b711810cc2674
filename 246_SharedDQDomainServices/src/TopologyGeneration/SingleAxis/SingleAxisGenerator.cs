/*
 * Builds a drive topology result for a single-axis setup by handing the base class's
 * GenerateResult a connector factory made for that setup, with no lookup of the controller type.
 */
using System.Collections.Generic;
using System.Threading;
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.DomainServices.TopologyGeneration.SingleAxis
{
	public sealed class SingleAxisGenerator : TopologyGeneratorBase
	{
		public SingleAxisGenerator(IDateTimeProvider dateTimeProvider, IEndpointArrangerFactory arrangerFactory, IHubCreatorFactory hubCreatorFactory) : base(dateTimeProvider, arrangerFactory, hubCreatorFactory)
		{
		}

		public override TopologyGeneratorResult Generate(IEnumerable<DriveCliqEndpoint> endpoints, IReadOnlyList<DriveCliqConnection> predefinedConnections, IDQArrangementInfoProvider arrangementInfoProvider, CancellationToken cancelToken)
		{
			// The factory is built from the same endpoint sequence that GenerateResult receives
			// next, so both work from identical input.
			IConnectorFactory connectorFactory = new SingleAxisConnectorFactory(endpoints);
			return GenerateResult(endpoints, predefinedConnections, arrangementInfoProvider, connectorFactory, cancelToken);
		}
	}
}
