/*
 * Builds the details shown for one selected item of a 24 V DC link arrangement. Execute first
 * merges the DC link's consumers, motor consumptions and SMEs with those of every CSM and runs
 * them through a pipeline that forms consumer groups. It then finds the regular group that holds
 * the selected item and converts that item to DeviceDetails, together with the name of the group's
 * control supply module. Active interface modules and basic line filters take their own shortcuts
 * instead. SS_GetDeviceDetails wraps the job as a service.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.DcLink24V;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.DcLink24V;
using Shared.DCLink.DomainServices.DcLink24V.ConsumerGroupPipes;
using Shared.DCLink.DomainServices.Interfaces.Database;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDeviceDetails;

public sealed class GetDeviceDetailsServiceJob : ServiceJobExBase<GetDeviceDetailsInput, GetDeviceDetailsResult>
{
    /// <summary>
    /// Database adapters handed to the pipeline steps in GetConsumerGroups; the cables adapter
    /// serves the SME consumption step.
    /// </summary>
    private readonly IDBAdapterForCables _dbForCables;
    private readonly IDBAdapterForMotorModules _dbForMomo;
    private readonly IDBAdapterForLineModules _dbForLineModule;
    private readonly IDBAdapterForFreqConv _dbForBrakingModule;
    private readonly IDBAdapterForDcLink _dbForDcLink;

    public GetDeviceDetailsServiceJob(IServiceInfrastructure serviceInfrastructure,
        IDBAdapterForCables dbForCables,
        IDBAdapterForMotorModules dbForMomo,
        IDBAdapterForLineModules dbForLineModule,
        IDBAdapterForFreqConv dbForBrakingModule,
        IDBAdapterForDcLink dbForDcLink)
        : base(serviceInfrastructure)
    {
        _dbForCables = dbForCables;
        _dbForMomo = dbForMomo;
        _dbForLineModule = dbForLineModule;
        _dbForBrakingModule = dbForBrakingModule;
        _dbForDcLink = dbForDcLink;
    }

    public override GetDeviceDetailsResult Execute(GetDeviceDetailsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // A null input yields empty details instead of an exception.
        if (input == null)
        {
            return GetDefaultResult();
        }

        // Groups are built before the type check because the AIM branch searches them; the BLF
        // branch does not use them.
        var consumerGroups = GetConsumerGroups(input);

        if (input.SelectedItem.TypeInfo.MainType.IsAimOrBlf())
        {
            // The default arm is reached only if IsAimOrBlf accepts a type other than these two.
            return input.SelectedItem.TypeInfo.MainType switch
            {
                ArrangementItemType.ActiveInterfaceModule => CreateResultForAim(consumerGroups),
                ArrangementItemType.BasicLineFilter => CreateResultForBlf(input),
                _ => throw new InvalidOperationException("Selected item is neither Basic Line Filter nor Active Interface Module"),
            };
        }

        // VSM groups and AIM/BLF groups are dropped, so group indices count only regular groups.
        var regularGroups = consumerGroups.Where(x => !x.IsVsm && !x.TypeInfo.MainType.IsAimOrBlf()).ToList();

        var consumerGroup = regularGroups.FirstOrDefault(x => x.Items.Any(x => x.Id == input.SelectedItem.Id));

        var selectedConsumer = consumerGroup?.Items.FirstOrDefault(x => x.Id == input.SelectedItem.Id);

        // An item not found in any regular group gets the default result.
        if (selectedConsumer is null)
        {
            return GetDefaultResult();
        }

        // This is the first regular group containing the consumer; its ControlSupplyModule item,
        // if any, supplies CsmDeviceName, otherwise an empty string is used.
        var csmConsumerGroup = regularGroups.FirstOrDefault(x => x.Items.Contains(selectedConsumer));

        // A consumer without a group id gets group index -1, but the CSM name is still looked up.
        if (string.IsNullOrEmpty(selectedConsumer?.ConsumerGroupId))
        {
            return new()
            {
                DeviceDetails = selectedConsumer.ToDeviceDetails(-1),
                CsmDeviceName = csmConsumerGroup?.Items.FirstOrDefault(x => x.TypeInfo.MainType == ArrangementItemType.ControlSupplyModule)?.Name ?? string.Empty
            };
        }

        // The index is zero-based among the regular groups only; for example, a consumer in the
        // third regular group gets 2, even if VSM groups come before it.
        return new()
        {
            DeviceDetails = selectedConsumer.ToDeviceDetails(regularGroups.IndexOf(csmConsumerGroup)),
            CsmDeviceName = csmConsumerGroup?.Items.FirstOrDefault(x => x.TypeInfo.MainType == ArrangementItemType.ControlSupplyModule)?.Name ?? string.Empty
        };
    }

    private static GetDeviceDetailsResult CreateResultForAim(ImmutableArray<DcLink24VConsumer> consumerGroups)
    {
        // First throws if the pipeline produced no active interface module group.
        var consumerGroup = consumerGroups.First(x => x.TypeInfo.MainType == ArrangementItemType.ActiveInterfaceModule);

        return new()
        {
            DeviceDetails = consumerGroup.ToDeviceDetails(-1),
            CsmDeviceName = string.Empty
        };
    }

    /// <summary>
    /// Null DeviceDetails tells the caller that no details were found.
    /// </summary>
    private static GetDeviceDetailsResult GetDefaultResult() => new() { DeviceDetails = null, CsmDeviceName = string.Empty };

    /// <summary>
    /// Built from the selected item alone: zero consumption, group index -1 and no sub consumers.
    /// </summary>
    private static GetDeviceDetailsResult CreateResultForBlf(GetDeviceDetailsInput input)
    {
        return new()
        {
            DeviceDetails = new DeviceDetails()
            {
                DeviceName = input.SelectedItem.Name,
                Consumption = 0d,
                GroupIndex = -1,
                SubConsumersWithConsumption = [],
            },
            CsmDeviceName = string.Empty
        };
    }

    private ImmutableArray<DcLink24VConsumer> GetConsumerGroups(GetDeviceDetailsInput input)
    {
        var consumers = input.DcLinkData.Consumers.AsEnumerable();
        var motorConsumptions = input.DcLinkData.MotorData.GetConsumptions();
        var smes = input.DcLinkData.Smes.AsEnumerable();

        // IsDefault guards against an uninitialized ImmutableArray, which would throw when
        // enumerated.
        if (input.CsmsData.IsDefault is false)
        {
            consumers = consumers.Concat(input.CsmsData.SelectMany(x => x.Consumers));
            motorConsumptions = motorConsumptions.Concat(input.CsmsData.SelectMany(x => x.MotorData.GetConsumptions()));
            smes = smes.Concat(input.CsmsData.SelectMany(x => x.Smes));
        }

        // Order matters: main consumers are created first, then motor consumptions keyed by AxisId
        // (a duplicate AxisId makes ToDictionary throw) and SME consumption are added, combi
        // internal items are moved under their line module, and only then are groups formed.
        return new Pipeline<ImmutableArray<DcLink24VConsumer>, ImmutableArray<DcLink24VConsumer>>()
            .SetInitialForResult(ImmutableArray<DcLink24VConsumer>.Empty)
            .Pipes(new CreateMainConsumers(_dbForMomo, _dbForLineModule, _dbForBrakingModule, _dbForDcLink),
            new ExtendWithMotorConsumptions(motorConsumptions.ToDictionary(x => x.AxisId)),
            new ExtendWithSmeConsumption(_dbForCables, ImmutableCollectionsMarshal.AsImmutableArray(smes.ToArray())),
            new PlaceCombiInternalItemsUnderLineModule(),
            new CreateConsumerGroups())
            .GetResultFor(ImmutableCollectionsMarshal.AsImmutableArray(consumers.ToArray()));
    }
}

/// <summary>
/// Exposes GetDeviceDetailsServiceJob as a service scheduled with TaskPriority.VeryHigh.
/// </summary>
public sealed class SS_GetDeviceDetails
    : ServiceBaseEx<GetDeviceDetailsInput, GetDeviceDetailsResult>
{
    public SS_GetDeviceDetails(IServiceJobEx<GetDeviceDetailsInput, GetDeviceDetailsResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.VeryHigh, 10)
    {
    }
}
