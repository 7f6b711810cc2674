/*
 * Builds a drive topology result by first choosing a connector factory that fits the controller
 * behind the endpoints, then passing that factory with the unchanged inputs to the base class's
 * GenerateResult. The choice is made fresh on each Generate call and is not stored, so the
 * generator keeps no state of its own between calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.Sinumerik828D;
using Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120.SinumerikOne;

namespace Shared.DQ.DomainServices.TopologyGeneration.SinamicsS120
{
	public sealed class SinamicsS120Generator : TopologyGeneratorBase
	{
		public SinamicsS120Generator(IDateTimeProvider dateTimeProvider, IEndpointArrangerFactory arrangerFactory, IHubCreatorFactory hubCreatorFactory) : base(dateTimeProvider, arrangerFactory, hubCreatorFactory)
		{
		}

		public override TopologyGeneratorResult Generate(IEnumerable<DriveCliqEndpoint> endpoints, IReadOnlyList<DriveCliqConnection> predefinedConnections, IDQArrangementInfoProvider arrangementInfoProvider, CancellationToken cancelToken)
		{
			IConnectorFactory connectorFactory = CreateConnectorFactory(endpoints);
			return GenerateResult(endpoints, predefinedConnections, arrangementInfoProvider, connectorFactory, cancelToken);
		}

		/// <summary>
		/// The CPU type comes from the main control unit's additional properties. SinumerikOne and
		/// Sinumerik828D each get their own factory, told whether any endpoint is a combi line
		/// module; any other value gets the common factory, which does not take that flag.
		/// </summary>
		private static IConnectorFactory CreateConnectorFactory(IEnumerable<DriveCliqEndpoint> endpoints)
		{
			CpuType cpuType = endpoints.GetMainControlUnit().AdditionalProps.GetOrDefault<CpuType>(EndpointProperties.CpuType);
			bool hasClm = endpoints.Any((DriveCliqEndpoint x) => x.IsCombiLineModule());
			switch (cpuType)
			{
			case CpuType.SinumerikOne:
				return new SinumerikOneConnectorFactory(hasClm);
			case CpuType.Sinumerik828D:
				return new Sinumerik828DConnectorFactory(hasClm);
			default:
				return new Commons.ConnectorFactory();
			}
		}
	}
}
