/*
 * Chooses validation pipes by the device type of the main control unit among the given endpoints.
 * The constructor builds one pair of creator delegates for the S120 family and one for single-axis
 * devices, then maps each supported device type to a pair. Each Create call looks up the pair and
 * invokes it, so every call returns a new pipe instance.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.Validation.Commons.Connection;
using Shared.DQ.DomainServices.Validation.Commons.Topology;
using Shared.DQ.DomainServices.Validation.SingleAxis;
using Shared.DQ.DomainServices.Validation.SinamicsS120;

namespace Shared.DQ.DomainServices.Validation;

public sealed class ValidatorPipeFactory
{
    private readonly Dictionary<EndpointDevice, Creators> _mapping;

    public ValidatorPipeFactory(
        IDBAdapterForDriveCliq dqDbAdapter,
        IDBAdapterForPortfolioSelection portfolioDbAdapter,
        IEnumerable<DriveCliqConnection> connections)
    {
        Creators sinamicsS120 = new(
            Connection: () => new SinamicsS120ConnectionValidatorPipe(dqDbAdapter),
            Topology: (IEnumerable<DriveCliqEndpoint> endpoints) => new SinamicsS120TopologyValidatorPipe(endpoints)
        );
        // The single-axis topology creator discards its endpoints argument, and its connection
        // creator captures the connections given to this factory.
        Creators singleAxis = new(
            Connection: () => new SingleAxisConnectionValidatorPipe(dqDbAdapter, connections),
            Topology: (_) => new SingleAxisTopologyValidatorPipe(portfolioDbAdapter)
        );
        _mapping = new()
        {
            { EndpointDevice.S120_CU320_2, sinamicsS120 },
            { EndpointDevice.Integrated, sinamicsS120 },
            { EndpointDevice.NX, sinamicsS120 },

            { EndpointDevice.S120_CU310_2, singleAxis },
            { EndpointDevice.S210, singleAxis },
            { EndpointDevice.CU305, singleAxis },
            { EndpointDevice.G220, singleAxis },
            { EndpointDevice.CU250S_2, singleAxis },
            { EndpointDevice.S120_CU320_2_CM, singleAxis }
        };
    }

    public ConnectionValidatorPipeBase? CreateConnectionValidatorPipe(IEnumerable<DriveCliqEndpoint>? endpoints)
    {
        // Null endpoints, or no main control unit found, fall back to the enum default, so the
        // result is null unless that value is mapped; unmapped device types also give null.
        EndpointDevice endpointDevice = endpoints?.GetMainControlUnit()?.EndpointDevice ?? default;

        return _mapping.GetValueOrDefault(endpointDevice)?.Connection();
    }

    public TopologyValidatorPipeBase? CreateTopologyValidatorPipe(IEnumerable<DriveCliqEndpoint>? endpoints)
    {
        EndpointDevice endpointDevice = endpoints?.GetMainControlUnit()?.EndpointDevice ?? default;

        return _mapping.GetValueOrDefault(endpointDevice)?.Topology(endpoints!);
    }

    /// <summary>
    /// Pairs the two creators for one device family; Topology takes the endpoints because the S120
    /// chain picks one of its rules from them.
    /// </summary>
    private sealed record Creators(
        Func<ConnectionValidatorPipeBase> Connection,
        Func<IEnumerable<DriveCliqEndpoint>, TopologyValidatorPipeBase> Topology
        );
}
