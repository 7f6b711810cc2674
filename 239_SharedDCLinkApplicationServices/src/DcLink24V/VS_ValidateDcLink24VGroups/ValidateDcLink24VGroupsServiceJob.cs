/*
 * Checks the 24 V supply of a DC link. The check merges the link's consumers, motor consumptions
 * and SMEs with those of any attached CSMs, runs them through a fixed pipeline that builds
 * consumer groups, and turns the groups into per-group current suitability, a list of devices
 * without a 24 V connector and a terminal adapter count check. Inputs with chassis devices or an
 * invalid DC link get an all-irrelevant result.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.InteropServices;
using Shared.Cable.DomainServices.Interfaces.Database;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.DcLink24V;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes;
using Shared.DCLink.DomainServices.Interfaces.Database;

namespace Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;

public sealed class ValidateDcLink24VGroupsServiceJob : ServiceJobExBase<ValidateDcLink24VGroupsInput, ValidateDcLink24VGroupsResult>
{
    private readonly IDBAdapterForCables _dbForCables;
    private readonly IDBAdapterForMotorModules _dbForMomo;
    private readonly IDBAdapterForLineModules _dbForLineModule;
    /// <summary>
    /// The braking module data comes from the frequency converter adapter, which is why this field
    /// has a different interface type than its name suggests.
    /// </summary>
    private readonly IDBAdapterForFreqConv _dbForBrakingModule;
    private readonly IDBAdapterForDcLink _dbForDcLink;

    public ValidateDcLink24VGroupsServiceJob(
        IServiceInfrastructure serviceInfrastructure,
        IDBAdapterForCables dbForCables, 
        IDBAdapterForLineModules dbForLineModule, 
        IDBAdapterForMotorModules dbForMomo,
        IDBAdapterForFreqConv dbForBrakingModule, 
        IDBAdapterForDcLink dbForDcLink) : base(serviceInfrastructure)
    {
        _dbForCables = dbForCables;
        _dbForMomo = dbForMomo;
        _dbForLineModule = dbForLineModule;
        _dbForBrakingModule = dbForBrakingModule;
        _dbForDcLink = dbForDcLink;
    }

    public override ValidateDcLink24VGroupsResult Execute(
        ValidateDcLink24VGroupsInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // The null check runs first, so HasChassis and IsDcLinkValid are only read on a non-null
        // input; any chassis device skips the whole check.
        if (input is null || HasChassis(input) || !input.IsDcLinkValid)
        {
            // Every field is filled with an empty or Irrelevant value, so callers get the same
            // shape of result as a real check and never see nulls.
            return new ValidateDcLink24VGroupsResult
            {
                GroupCurrents = Enumerable.Empty<DcLinkSuitability>(),
                TerminalAdapterSuitability = TerminalAdapterSuitability.Irrelevant,
                DevicesWithoutConnector = ImmutableArray<string>.Empty,
                TerminalAdaptersCountResult = ValidationResult.Irrelevant
            };
        }

        // The groups are built once and reused by the three results below, so the pipeline runs
        // only once per call.
        var consumerGroups = GetConsumerGroups(input);

        var groupCurrents = consumerGroups.Select(x => x.ToDcLinkSuitability()).ToArray();

        // AsImmutableArray wraps the new array without copying it, which is fine here because
        // nothing else holds that array.
        var devicesWithout24VConnector = ImmutableCollectionsMarshal.AsImmutableArray(DevicesWithout24V.GetDeviceNames(consumerGroups, input.Devices).ToArray());

        return new ValidateDcLink24VGroupsResult
        {
            GroupCurrents = groupCurrents,
            TerminalAdapterSuitability = GetTerminalAdapterSuitability(input),
            DevicesWithoutConnector = devicesWithout24VConnector,
            TerminalAdaptersCountResult = consumerGroups.ValidateTerminalAdaptersCount()
        };
    }

    private static bool HasChassis(ValidateDcLink24VGroupsInput input) =>
        input.Devices.Any(x => x.TypeInfo.TypeOfConstruction.IsChassis());

    /// <summary>
    /// The link's own data is the base; CSM data is only appended, so the link's entries come first
    /// in each sequence.
    /// </summary>
    private ImmutableArray<DcLink24VConsumer> GetConsumerGroups(ValidateDcLink24VGroupsInput input)
    {
        IEnumerable<DcLink24VConsumer> allConsumers = input.DcLinkData.Consumers;

        IEnumerable<AxisConsumption> allConsumptions = GetConsumptionsExtension.GetConsumptions(input.DcLinkData.MotorData);

        IEnumerable<SmeForDcLink24V> allSmes = input.DcLinkData.Smes;

        // A default ImmutableArray throws when enumerated, so CsmsData is only read when it has
        // been initialised; a default value means no CSMs.
        if (!input.CsmsData.IsDefault)
        {
            allConsumers = allConsumers.Concat(input.CsmsData.SelectMany(x => x.Consumers));

            allConsumptions = allConsumptions.Concat(input.CsmsData.SelectMany(x => x.MotorData.GetConsumptions()));

            allSmes = allSmes.Concat(input.CsmsData.SelectMany(x => x.Smes));
        }

        // The pipes run in the listed order, starting from an empty array. Consumers must exist
        // before motor and SME consumptions can be added, and combi items are moved under the line
        // module before grouping.
        return new Pipeline<ImmutableArray<DcLink24VConsumer>, ImmutableArray<DcLink24VConsumer>>()
            .SetInitialForResult(ImmutableArray<DcLink24VConsumer>.Empty)
            .Pipes(
                new CreateMainConsumers(_dbForMomo, _dbForLineModule, _dbForBrakingModule, _dbForDcLink),
                new ExtendWithMotorConsumptions(allConsumptions.ToDictionary(x => x.AxisId)),
                new ExtendWithSmeConsumption(_dbForCables, ImmutableCollectionsMarshal.AsImmutableArray(allSmes.ToArray())),
                new PlaceCombiInternalItemsUnderLineModule(),
                new CreateConsumerGroups())
            .GetResultFor(ImmutableCollectionsMarshal.AsImmutableArray(allConsumers.ToArray()));
    }

    /// <summary>
    /// Only the main link's consumers are checked for combi construction; CSM consumers do not
    /// count here.
    /// </summary>
    private static TerminalAdapterSuitability GetTerminalAdapterSuitability(ValidateDcLink24VGroupsInput input) =>
        TerminalAdapterSuitability.Create(
            input.DcLinkData.Consumers.Any(x => x.TypeInfo.TypeOfConstruction.IsCombi()),
            input.TerminalAdapters,
            input.ConsumerGroups);
}
