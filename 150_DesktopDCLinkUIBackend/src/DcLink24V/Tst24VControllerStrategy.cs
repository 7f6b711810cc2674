/*
 * Supplies the input for the 24 V consumer-group calculation of one DC link and signals when it
 * must be recomputed. GetInputData collects consumers, motor data and Smes through the data
 * collector. Results come back through SetSearchServiceResult and are republished with
 * ResultChanged. RegisterForEvents subscribes to changes on the project, the DC link, its assigned
 * axes and their motor modules and motors, its line and braking modules, and the control units
 * under the same multi-axis group. Notify raises InputChanged and rebuilds the subscriptions when
 * the set of observed objects may have changed.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.DCLink.UI.Backend.DcLink24V;

public sealed class Tst24VControllerStrategy : IControllerStrategyWithResult<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult> , IChangeNotifiable
{
    private readonly IDcLink24VConsumerGroupDataCollector _inputFactory;
    private readonly IDCLink _dcLink;
    private readonly IReadOnlyProject _project;
    private readonly IChangeObserver _changeObserver;

    private Get24VConsumerGroupsResult? _result;

    public Get24VConsumerGroupsResult? Result
    {
        get => _result;
        // The setter is public, and every assignment, null included, raises ResultChanged.
        set
        {
            _result = value;

            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public event EventHandler? ResultChanged;

    public event EventHandler? InputChanged;

    public Tst24VControllerStrategy(
        IReadOnlyProject project,
        IDCLink dcLink,
        IDcLink24VConsumerGroupDataCollector inputFactory,
        IChangeObserver changeObserver)
    {
        _project = project;
        _dcLink = dcLink;
        _inputFactory = inputFactory;
        _changeObserver = changeObserver;
    }

    public Get24VConsumerGroupsInput GetInputData()
    {
        // Only these three parts of the collected data are copied into the input.
        var data = _inputFactory.Create(_dcLink.Id);
        return new Get24VConsumerGroupsInput
        {
            Consumers = data.Consumers,
            MotorData = data.MotorData,
            Smes = data.Smes
        };
    }

    public ValidationState GetStateOfInputs()
    {
        // Inputs are always reported as Done, whatever the current data.
        return ValidationState.Done;
    }

    /// <summary>
    /// ReRegisterForEvents calls UnregisterFromEvents before this, so registrations match the
    /// objects that currently exist.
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
        // CreateObject and DeleteObject on the project group let Notify react to objects appearing
        // or disappearing.
        _changeObserver.Register(this, _project.GetProjectGroupId(), new HashSet<int>
        {
            (int)ProjectChangedId.CreateObject,
            (int)ProjectChangedId.DeleteObject
        });
    }

    private void RegisterForDcLink()
    {
        _changeObserver.Register(this, _dcLink.Id, new HashSet<int>
        {
            (int)DcLinkChangedId.AdPbIndependentExists,
            (int)DcLinkChangedId.PowerChanged,
            (int)DcLinkChangedId.ChokeAndFilterAssignmentHasChanged,
            (int)DcLinkChangedId.MlpSetChanged,
            (int)DcLinkChangedId.UsageDegreeChanged
        });
    }

    private void RegisterForAxes()
    {
        // Only project axes whose Id is in the DC link's assigned list are observed.
        var axisIds = _dcLink.GetAssignedAxes();

        foreach (var axis in _project.GetAxes().Where(a => axisIds.Contains(a.Id)))
        {
            RegisterForAxis(axis);
        }
    }

    /// <summary>
    /// Motor module, alien motor and motor are each registered only when present. Notify
    /// re-registers on DataOriginMlfb and EditingOriginStatusChanged, which picks up whatever
    /// exists at that time.
    /// </summary>
    private void RegisterForAxis(Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis)
    {
        _changeObserver.Register(this, axis.Id, new HashSet<int>
        {
            (int)AxisChangedId.MotorSelectionAssistantWasCalled,
            (int)AxisChangedId.MotorModuleExists,
            (int)AxisChangedId.DataOriginMlfb,
            (int)AxisChangedId.EditingOriginStatusChanged,
            (int)AxisChangedId.UnlockedConstantPowerRangesChanged
        });

        var motorModule = axis.GetMotorModule();
        if (motorModule != null)
        {
            _changeObserver.Register(this, motorModule.Id, new HashSet<int>
            {
                (int)MotorModuleChangedId.TypeChanged
            });
        }

        var alienMotor = axis.GetAlienMotor();
        if (alienMotor != null)
        {
            _changeObserver.Register(this, alienMotor.Id, new HashSet<int>
            {
                (int)AlienMotorChangedId.BrakeConnectionStatusChanged
            });
        }

        var motor = axis.GetMotor();
        if (motor != null)
        {
            _changeObserver.Register(this, motor.Id, new HashSet<int>
            {
                (int)MotorChangedId.PhysicalConnection, (int)MotorChangedId.BrakeConnectionStatusChanged, (int)MotorChangedId.BrakeLocationStatusChanged
            });
        }
    }

    private void RegisterForLineModules()
    {
        foreach (var lineModule in _dcLink.GetLineModules())
        {
            _changeObserver.Register(this, lineModule.Id, new HashSet<int>
            {
                (int)LineModuleChangedId.TypeChanged,
                (int)LineModuleChangedId.LoadExpansionExists
            });
        }
    }

    private void RegisterForBrakingModules()
    {
        foreach (var brakingModule in _dcLink.GetBrakingModules())
        {
            _changeObserver.Register(this, brakingModule.Id, new HashSet<int>
            {
                (int)BrakingModuleChangedId.TypeChanged
            });
        }
    }

    private void RegisterForControlUnits()
    {
        // A control unit is kept when the multi-axis group of its parent is the DC link's parent.
        var controlUnits = _project.ControlElectronics.GetControlUnits()
            .Where(cu => _project.GetMultiAxisByChildGroup(cu.ParentId)?.Id == _dcLink.ParentId)
            .ToList();

        foreach (var controlUnit in controlUnits)
        {
            _changeObserver.Register(this, controlUnit.Id, new HashSet<int>
            {
                (int)ControlUnitChangedId.DcLink24VSuppliesChanged
            });
        }
    }

    /// <summary>
    /// Progress and state are ignored; only the final result is kept.
    /// </summary>
    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(Get24VConsumerGroupsResult result)
    {
        // Goes through the property setter, so ResultChanged fires.
        Result = result;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
    }

    public void UnregisterFromEvents()
    {
        _changeObserver.UnRegisterAll(this);
    }

    private void ReRegisterForEvents()
    {
        UnregisterFromEvents();
        RegisterForEvents();
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Flattens all notification batches into one set before matching ids.
        var occurredNotifications = notifications.SelectMany(x => x.GetNotifications()).ToHashSet();

        // Deletions go to ReRegisterIfAxisIsRelevant with their ObjectExistenceInfo. The two axis
        // ids rebuild registrations unconditionally.
        occurredNotifications
            .InvokeWhen((int)ProjectChangedId.DeleteObject, ReRegisterIfAxisIsRelevant)
            .InvokeWhen((int)AxisChangedId.DataOriginMlfb, _ => ReRegisterForEvents())
            .InvokeWhen((int)AxisChangedId.EditingOriginStatusChanged, _ => ReRegisterForEvents())
            ;

        // These changes can add or remove observed objects, so all registrations are rebuilt and
        // InputChanged is raised before the method returns.
        if (occurredNotifications
            .Select(x => x.NotificationId)
            .Intersect(
            [
                (int)ProjectChangedId.CreateObject,
                (int)AxisChangedId.MotorModuleExists,
                (int)AxisChangedId.MotorSelectionAssistantWasCalled,
                (int)DcLinkChangedId.PowerChanged,
                (int)DcLinkChangedId.ChokeAndFilterAssignmentHasChanged,
                (int)DcLinkChangedId.MlpSetChanged
            ]).Any())
        {
            ReRegisterForEvents();
            InputChanged?.Invoke(this, EventArgs.Empty);
            // Returning here keeps InputChanged from firing a second time below.
            return;
        }

        // InputChanged is raised even after a re-registration triggered by the InvokeWhen handlers
        // above.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    private void ReRegisterIfAxisIsRelevant(ObjectExistenceInfo info)
    {
        // Only the first existence change is examined, so a batch deleting several objects is
        // judged by its first entry. First() throws if the list is empty.
        var objectId = info.ObjectExistenceChanges.First().ChangedObjectId;

        // A deletion counts when the object's multi-axis group is the DC link's parent, the same
        // test RegisterForControlUnits applies.
        if (_project.GetMultiAxisByChildGroup(objectId)?.Id == _dcLink.ParentId)
        {
            ReRegisterForEvents();
        }
    }
}
