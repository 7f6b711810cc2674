/*
 * Builds a result that holds a copy of each consumer group from the input, with its control units,
 * terminal modules, Smcs and hubs replaced by the lists the consumption queries return. A single
 * sensor module query is built from the input's Cable24VConsumptionProvider and is shared by the
 * control electronics query and the hub query. It is also used directly for the Smcs. Null input
 * yields an empty result.
 */
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.CE.DomainServices.ControlElectronics24V;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Shared.CE.ApplicationServices.SS_ConsumerGroupConsumptions;

public sealed class ConsumerGroupConsumptionsServiceJob(
    IServiceInfrastructure serviceInfrastructure,
    IDBAdapterForControlElectronics dbAdapter,
    IDBAdapterForDriveCliq driveCliqDbAdapter)
    : ServiceJobExBase<ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult>(serviceInfrastructure)
{
    private readonly IDBAdapterForControlElectronics _dbAdapter = dbAdapter;
    private readonly IDBAdapterForDriveCliq _driveCliqDbAdapter = driveCliqDbAdapter;

    public override ConsumerGroupConsumptionsResult Execute(ConsumerGroupConsumptionsInput input,
        CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        ConsumerGroupConsumptionsResult result = new();

        if (input is null)
        {
            return result;
        }

        // This one instance is passed into both other queries, so all of them read sensor module
        // consumption from the same provider.
        var sensorModuleConsumption = new QuerySensorModuleConsumption(input.Cable24VConsumptionProvider);
        var queryControlElectronicsConsumption = new QueryControlElectronicsConsumption(_dbAdapter, sensorModuleConsumption);
        var queryHubConsumption = new QueryHubConsumption(_driveCliqDbAdapter, sensorModuleConsumption);
        // Groups are added in input order; an empty group list gives a result with no groups.
        foreach (var consumerGroup in input.ConsumerGroupsForCe24V)
        {
            // The with expression creates a new group, so the input group keeps its lists and only
            // these four properties differ in the copy; every query gets the cancellation token.
            result.ConsumerGroupsForCe24V.Add(consumerGroup with
            {
                ControlUnits = new List<ControlUnit24V>(queryControlElectronicsConsumption
                    .GetCUConsumptions(consumerGroup.ControlUnits, cancelToken)),
                TerminalModules = new List<TerminalModule24V>(queryControlElectronicsConsumption
                    .GetTMConsumptions(consumerGroup.TerminalModules, cancelToken)),
                Smcs = new List<Smx24V>(sensorModuleConsumption.GetSmxConsumptions(consumerGroup.Smcs, cancelToken)),
                DriveCliqHubs = new List<DriveCliqHub24V>(queryHubConsumption.GetHubConsumption(consumerGroup.DriveCliqHubs, cancelToken))
            });
        }

        return result;
    }
}
