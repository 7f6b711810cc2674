/*
 * Runs DRIVE-CLiQ topology generation as a scheduled service job. A generator chosen by the main
 * control unit builds connections from the endpoints and the predefined existing connections. Each
 * generated connection then takes its cable connector configuration and articles from a matching
 * existing connection. Finally, the input's cable provider selects recommended cables. Only the
 * Connections of the generator result are replaced; its other values pass through to the returned
 * result.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Shared.DQ.ApplicationServices.SS_GenerateDriveCliqTopology;

public sealed class SS_GenerateDriveCliqTopology :
    ServiceBase<GenerateDriveCliqTopologyInput, GenerateDriveCliqTopologyResult>,
    ISS_GenerateDriveCliqTopology
{
    private const int MaxRequestTableSize = 15;
    private readonly ITopologyGeneratorFactory _topologyGeneratorFactory;

    public SS_GenerateDriveCliqTopology(
        IServiceInfrastructure serviceInfrastructure,
        ITopologyGeneratorFactory topologyGeneratorFactory)
        : base(
            serviceInfrastructure,
            TaskPriority.Normal,
            MaxRequestTableSize)
    {
        _topologyGeneratorFactory = topologyGeneratorFactory;
    }

    protected override GenerateDriveCliqTopologyResult JobFunction(
        GenerateDriveCliqTopologyInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // Missing input, endpoints or existing connections give an empty result instead of an
        // exception.
        if (input == null || input.Endpoints == null || input.ExistingConnections == null)
        {
            return new GenerateDriveCliqTopologyResult();
        }

        var generateTopologyResult = Generate(input, cancelToken);

        // The with-expression copies the generator result and swaps in only the cable-processed
        // connections, keeping every other member as generated.
        TopologyGeneratorResult resultWithRecommendedCables = generateTopologyResult with
        {
            Connections = SelectCablesForConnections(generateTopologyResult.Connections, input, cancelToken)
        };

        return new GenerateDriveCliqTopologyResult(resultWithRecommendedCables);
    }

    private TopologyGeneratorResult Generate(
        GenerateDriveCliqTopologyInput input,
        CancellationToken cancelToken)
    {
        var mainControlUnit = input.Endpoints.GetMainControlUnit();
        // The factory picks a generator from the main control unit; when it returns null, an empty
        // generator result is returned and no cable processing has anything to work on.
        var generator = _topologyGeneratorFactory.Create(mainControlUnit);
        if (generator == null)
        {
            return new TopologyGeneratorResult();
        }

        return generator.Generate(
            input.Endpoints,
            input.ExistingConnections.Where(c => c.IsPredefined).ToArray(),
            input.ArrangementInfoProvider,
            cancelToken);
    }

    private static DriveCliqConnection[] SelectCablesForConnections(
        IEnumerable<DriveCliqConnection> generatedConnections,
        GenerateDriveCliqTopologyInput input,
        CancellationToken cancelToken)
    {
        // ToArray forces the lazy restore iterator to run here, once. It runs its cancellation
        // checks at this point, and the same array can then be passed twice below without
        // enumerating again.
        var connections = RestoreCablesFromExistingConnections(
            generatedConnections,
            input.ExistingConnections,
            cancelToken)
            .ToArray();

        // The restored array is passed in both connection positions of SelectRecommendedCables.
        connections = input.CableProvider
            .SelectRecommendedCables(
                connections,
                input.Endpoints,
                connections,
                cancelToken)
            .ToArray();
        return connections;
    }

    private static IEnumerable<DriveCliqConnection> RestoreCablesFromExistingConnections(
        IEnumerable<DriveCliqConnection> actualConnections,
        IEnumerable<DriveCliqConnection> existingConnections,
        CancellationToken cancelToken)
    {
        foreach (var connection in actualConnections)
        {
            // Cancellation is checked once per generated connection, so a cancelled job stops
            // partway with an OperationCanceledException.
            cancelToken.ThrowIfCancellationRequested();

            // A connection matches when both its module-end and motor-end device ids equal those
            // of an existing connection; if several match, the first one in the existing list is
            // used.
            var updatedConnection = existingConnections.FirstOrDefault(x =>
                x.ModuleEndDevice?.Id == connection.ModuleEndDevice.Id &&
                x.MotorEndDevice?.Id == connection.MotorEndDevice.Id);

            if (updatedConnection != default)
            {
                // The matched connection's cable settings are cloned, not referenced, so the
                // result does not share these objects with the input connections.
                yield return connection with
                {
                    CableConnectorsConfiguration = updatedConnection.CableConnectorsConfiguration.CloneSafe(),
                    Articles = updatedConnection.Articles.CloneEnumerable().ToArray()
                };
            }
            else
            {
                // Connections without a matching existing connection are yielded unchanged.
                yield return connection;
            }
        }
    }
}
