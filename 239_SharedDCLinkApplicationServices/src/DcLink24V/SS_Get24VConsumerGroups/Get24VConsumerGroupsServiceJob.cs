/*
 * Assembles the 24 V consumer list with consumption data. Six pipeline stages are registered in
 * order and fed input.Consumers. They draw on the five database adapters, the per-axis motor
 * consumptions and the input's Smes. The adapters are injected once and kept for the job's
 * lifetime, so every Execute call shares them. The pipeline result is returned as Consumers.
 */
using System.Collections.Immutable;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes;
using Shared.DCLink.DomainServices.Interfaces.Database;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;

public sealed class Get24VConsumerGroupsServiceJob : ServiceJobExBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>
{
    /// <summary>
    /// The adapters are stored unchanged and passed only to the stages below; this job never
    /// queries them itself.
    /// </summary>
    private readonly IDBAdapterForCables _dbForCables;
    private readonly IDBAdapterForMotorModules _dbForMomo;
    private readonly IDBAdapterForLineModules _dbForLineModule;
    private readonly IDBAdapterForFreqConv _dbForBrakingModule;
    private readonly IDBAdapterForDcLink _dbForDcLink;

    public Get24VConsumerGroupsServiceJob(
        IDBAdapterForCables dbForCables,
        IDBAdapterForMotorModules dbForMomo,
        IDBAdapterForLineModules dbForLineModule,
        IDBAdapterForFreqConv dbForBrakingModule,
        IDBAdapterForDcLink dbForDcLink,
        IServiceInfrastructure serviceInfrastructure) : base(serviceInfrastructure)
    {
        _dbForCables = dbForCables;
        _dbForMomo = dbForMomo;
        _dbForLineModule = dbForLineModule;
        _dbForBrakingModule = dbForBrakingModule;
        _dbForDcLink = dbForDcLink;
    }

    public override Get24VConsumerGroupsResult Execute(
        Get24VConsumerGroupsInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // Consumptions are keyed by AxisId. ToDictionary throws ArgumentException if two entries
        // share an AxisId, so duplicate axes stop the job before the pipeline starts.
        var motorData = input.MotorData.GetConsumptions().ToDictionary(x => x.AxisId);

        // Grouping is registered after the creation, extension and placement stages, and the
        // terminal-adapter check is registered last. Moving a stage shifts what the later stages
        // receive.
        var consumers = new Pipeline<ImmutableArray<DcLink24VConsumer>, ImmutableArray<DcLink24VConsumer>>()
            .SetInitialForResult(ImmutableArray<DcLink24VConsumer>.Empty)
            .Pipes(
                new CreateMainConsumers(_dbForMomo, _dbForLineModule, _dbForBrakingModule, _dbForDcLink),
                new ExtendWithMotorConsumptions(motorData),
                new ExtendWithSmeConsumption(_dbForCables, input.Smes),
                new PlaceCombiInternalItemsUnderLineModule(),
                new CreateConsumerGroups(),
                new SetConsumptionToNullIfTerminalAdaptersCountIsNotCorrect())
            .GetResultFor(input.Consumers);

        return new Get24VConsumerGroupsResult { Consumers = consumers };
    }
}
