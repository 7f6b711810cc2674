/*
 * Supplies input for validating a DC link's 24V consumer groups and writes the state and result
 * back to that DC link's Validate24VGroups. GetInputData combines the DC link's consumers, with
 * VSMs and line modules removed, with one consumer set per control supply module. It adds a
 * consumer-group count, the terminal adapter count and a filtered arrangement. RegisterForEvents
 * subscribes to the project, the DC link, its assigned axes with their motor module and motors,
 * its line and braking modules, and matching control units. Notify re-registers when a
 * notification can change that set of objects and raises InputChanged for every batch it receives.
 */
using System.Collections.Immutable;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.DcLink24V;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLink24VGroups;

public sealed class ValidateDcLink24VGroupsBrokerStrategy : IBrokerStrategy<ValidateDcLink24VGroupsInput, ValidateDcLink24VGroupsResult>, IChangeNotifiable
{
    private readonly IDCLink _dcLink;
    private readonly IReadOnlyProject _project;
    private readonly IChangeObserver _changeObserver;
    private readonly IDcLink24VConsumerGroupDataCollector _dcLinkConsumerGroupsCollector;
    private readonly ICsm24VConsumerGroupDataCollector _csmConsumerGroupCollector;

    /// <summary>
    /// Raised with EventArgs.Empty at the end of every Notify call, whichever branch runs.
    /// </summary>
    public event EventHandler? InputChanged;

    public ValidateDcLink24VGroupsBrokerStrategy(IDCLink dcLink,
        IReadOnlyProject project,
        IChangeObserver changeObserver,
        IDcLink24VConsumerGroupDataCollector dcLinkConsumerGroupsCollector,
        ICsm24VConsumerGroupDataCollector csmConsumerGroupCollector)
    {
        _dcLink = dcLink;
        _project = project;
        _changeObserver = changeObserver;
        _dcLinkConsumerGroupsCollector = dcLinkConsumerGroupsCollector;
        _csmConsumerGroupCollector = csmConsumerGroupCollector;
    }

    public ValidateDcLink24VGroupsInput GetInputData()
    {
        var dcLinkData = _dcLinkConsumerGroupsCollector.Create(_dcLink.Id);
        
        // Without a control supply module group the chain yields null and falls back to an empty
        // array. Otherwise there is one ConsumersData per module, in the order the group returns
        // them.
        ImmutableArray<ConsumersData> csmsData = _dcLink.GetControlSupplyModuleGroup()?
            .GetControlSupplyModules()
            .Select(x => _csmConsumerGroupCollector.Create(x.Id)).ToImmutableArray() ?? ImmutableArray<ConsumersData>.Empty;
        
        return new ValidateDcLink24VGroupsInput
        {
            DcLinkData = new ConsumersData
            {
                Consumers = dcLinkData.Consumers.Where(consumer =>
                    !consumer.IsVsm &&
                    consumer.TypeInfo.MainType is not ArrangementItemType.LineModule
                ).ToArray().ToImmutableArray(),
                MotorData = dcLinkData.MotorData,
                Smes = dcLinkData.Smes,
            },
            CsmsData = csmsData,
            ConsumerGroups = GetNumberOfConsumerGroups(),
            TerminalAdapters = _dcLink.GetTerminalAdapters().Count,
            Devices = GetArrangement(),
            IsDcLinkValid = _dcLink.GetValidationResult() == ValidationResult.Ok,
        };
    }

    /// <summary>
    /// Each row after the first gets a synthetic splitter prepended, so every row break counts as a
    /// group boundary. Measuring devices and splitters are counted, skipping placeholders unless
    /// they are splitters, and one is added. Example: row 0 holds one measuring device, and row 1
    /// holds one placeholder measuring device. That gives 1 device plus 1 prepended splitter, the
    /// placeholder is skipped, and the result is 2 + 1 = 3.
    /// </summary>
    private int GetNumberOfConsumerGroups()
    {
        return _dcLink.GetArrangement()
            .SelectMany((row, rowIndex) => rowIndex > 0 ? row.Prepend(CreateSplitter()) : row)
            .Where(x => x.TypeInfo.MainType is ArrangementItemType.MeasuringDevice
                or ArrangementItemType.Splitter)
            .Where(x => x.TypeInfo.SubType is not ClearanceType.Placeholder
                || x.TypeInfo.MainType is ArrangementItemType.Splitter)
            .Count() + 1; // +1 to represent one consumer group of linemodule/inverter and small utilities
    }

    /// <summary>
    /// Only MainType is set; every other TypeInfo field keeps its default, which is enough for the
    /// two filters above.
    /// </summary>
    private static ArrangementItem CreateSplitter()
    {
        return new ArrangementItem() { TypeInfo = new ArrangementItemTypeInfo { MainType = ArrangementItemType.Splitter } };
    }
    
    /// <summary>
    /// Flattens all rows, then drops items for which IsAimOrBlf is true and all measuring devices.
    /// Measuring devices already feed GetNumberOfConsumerGroups.
    /// </summary>
    private ImmutableArray<ArrangementItem> GetArrangement() =>
        _dcLink.GetArrangement()
            .SelectMany(x => x)
            .Where(x =>
                !x.TypeInfo.MainType.IsAimOrBlf() &&
                x.TypeInfo.MainType is not ArrangementItemType.MeasuringDevice)
            .Select(SetCorrectBrakingModuleId)
            .ToImmutableArray();

    /// <summary>
    /// Every braking-module item receives the Id of the first entry from GetBrakingModules, so that
    /// list must be non-empty whenever such an item exists. The with-expression returns a modified
    /// copy and leaves the arrangement item itself as it was.
    /// </summary>
    private ArrangementItem SetCorrectBrakingModuleId(ArrangementItem input)
    {
        if (input.TypeInfo.MainType != ArrangementItemType.BrakingModule)
        {
            return input;
        }

        return input with
        {
            Id = _dcLink.GetBrakingModules()[0].Id,
        };
    }

    public ValidationState GetStateOfInputs()
    {
        // A DC link that is not valid still gives a calculable input; it reports Done instead
        // of blocking.
        if (_dcLink.GetValidationState() != ValidationState.Done)
        {
            return ValidationState.Done; // If state of dcLink is not valid, input is calculable.
        }

        // Only when the DC link itself is Done does the arrangement's own state decide.
        return _dcLink.GetValidationStateForArrangement();
    }

    /// <summary>
    /// Calculation runs only for a DC link whose multi-axis, found by the DC link id as child
    /// group, is of kind CoupledSingleAxis. Without such a multi-axis, it never runs.
    /// </summary>
    public bool IsCalculationNecessary()
    {
        var multiAxis = _project.GetMultiAxisByChildGroup(_dcLink.Id);

        if (multiAxis == null)
        {
            return false;
        }

        return multiAxis.GetGroupKind() == MultiAxisGroupKind.CoupledSingleAxis;
    }

    /// <summary>
    /// Registrations reflect the objects linked to the DC link at call time, so later changes to
    /// axes or modules need ReRegisterForEvents to take effect.
    /// </summary>
    public void RegisterForEvents()
    {
        RegisterForProject();
        RegisterForDcLink();
        RegisterForAxes();
        RegisterForLineModules();
        RegisterForBrakingModules();
        RegisterForControlUnits();
    }

    private void RegisterForProject()
    {
        _changeObserver.Register(this, _project.GetProjectGroupId(),
            new HashSet<int> { 90001, 15011 });
    }
    
    private void RegisterForDcLink()
    {
        _changeObserver.Register(this, _dcLink.Id,
            new HashSet<int>
            {
                80002,
                80012,
                80001,
                80022,
                80021,
                80037,
                80035
            });
    }
    
    private void RegisterForAxes()
    {
        var axisIds = _dcLink.GetAssignedAxes();
        // Only project axes whose Id appears in the DC link's assigned-axis list are registered.
        foreach (var axis in _project.GetAxes().Where(a => axisIds.Contains(a.Id)))
        {
            RegisterForAxis(axis);
        }
    }
    
    /// <summary>
    /// The motor module, alien motor and separate motor are each optional and registered only when
    /// present.
    /// </summary>
    private void RegisterForAxis(IReadOnlyAxis axis)
    {
        _changeObserver.Register(this, axis.Id,
            new HashSet<int> {20013, 20004,  
                20001, 20002, 20112});

        var motorModule = axis.GetMotorModule();
        if (motorModule != null)
        {
            _changeObserver.Register(this, motorModule.Id, new HashSet<int> { 40003 });
        }
        
        var alienMotor = axis.GetAlienMotor();
        if (alienMotor != null)
        {
            _changeObserver.Register(this, alienMotor.Id, new HashSet<int> { 31000 });
        }

        var separateMotor = axis.GetMotor();
        if (separateMotor != null)
        {
            _changeObserver.Register(this, separateMotor.Id,
                new HashSet<int> { 30004, 30002, 30000});
        }
    }
    
    private void RegisterForLineModules()
    {
        foreach (var lineModule in _dcLink.GetLineModules())
        {
            _changeObserver.Register(this, lineModule.Id, new HashSet<int> { 40003 });
        }
    }
    
    private void RegisterForBrakingModules()
    {
        foreach (var brakingModule in _dcLink.GetBrakingModules())
        {
            _changeObserver.Register(this, brakingModule.Id, new HashSet<int> { 81000 });
        }
    }

    private void RegisterForControlUnits()
    {
        // A control unit qualifies when the multi-axis found for its parent has the same Id as the
        // DC link's parent.
        foreach (var cu in _project.ControlElectronics.GetControlUnits()
                     .Where(cu => _project.GetMultiAxisByChildGroup(cu.ParentId)?.Id == _dcLink.ParentId))
        {
            _changeObserver.Register(this, cu.Id,
                new HashSet<int>
                {
                    91003
                });
        }
    }

    public void UnregisterFromEvents()
    {
        _changeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// Unregistering everything first drops subscriptions to objects no longer linked before the
    /// current set is registered again.
    /// </summary>
    private void ReRegisterForEvents()
    {
        UnregisterFromEvents();
        RegisterForEvents();
    }

    /// <summary>
    /// These four methods forward unchanged to the DC link's Validate24VGroups.
    /// </summary>
    public void SetValidationResult(ValidateDcLink24VGroupsResult result)
    {
        _dcLink.Validate24VGroups.SetResult(result);
    }

    public void SetValidationState(ValidationState validationState)
    {
        _dcLink.Validate24VGroups.SetState(validationState);
    }
    
    public void DeleteValidationResult()
    {
        _dcLink.Validate24VGroups.DeleteResult();
    }

    public void DeleteValidationState()
    {
        _dcLink.Validate24VGroups.DeleteState();
    }
    
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Notification ids from all occurred sets are merged into one set, so an id seen in
        // several sets is handled once.
        var allNotificationsIds = notifications.SelectMany(x => x.GetNotifications()).ToHashSet();

        // 15011 is passed to the axis relevance check, while 20001 and 20002 re-register
        // unconditionally. A batch that also contains an id from the list below re-registers a
        // second time.
        allNotificationsIds
            .InvokeWhen(15011, ReRegisterIfAxisIsRelevant)
            .InvokeWhen(20001, _ => ReRegisterForEvents())
            .InvokeWhen(20002, _ => ReRegisterForEvents());

        // These ids change which objects are relevant. The method re-registers, raises InputChanged
        // and returns.
        if (allNotificationsIds.Select(x => x.NotificationId)
            .Intersect(new[]
            {
                90001,
                20004,
                20013,
                80001,
                80022,
                80021,
            }).Any())
        {
            ReRegisterForEvents();
            InputChanged?.Invoke(this, EventArgs.Empty);
            return;
        }
        
        // For all other ids the subscriptions stay as they are and only consumers of the input are
        // told to refresh.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Only the first existence change is inspected. Its ChangedObjectId is looked up as a child
    /// group, and re-registration happens when the resulting multi-axis Id equals the DC link's
    /// parent.
    /// </summary>
    private void ReRegisterIfAxisIsRelevant(ObjectExistenceInfo info)
    {
        var multiAxisId = info.ObjectExistenceChanges.First().ChangedObjectId;
        if (_project.GetMultiAxisByChildGroup(multiAxisId)?.Id == _dcLink.ParentId)
        {
            ReRegisterForEvents();
        }
    }

    /// <summary>
    /// Explicit interface implementation that returns the runtime type of the strategy.
    /// </summary>
    Type IChangeNotifiable.GetType() => GetType();
}
