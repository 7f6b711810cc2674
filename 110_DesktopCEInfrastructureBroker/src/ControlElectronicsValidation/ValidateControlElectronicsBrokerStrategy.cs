/*
 * Supplies one control electronics group's validation input and stores the service result and
 * state back on that group. GetInputData builds the input from the group's assigned CPU and its
 * control units. Set and Delete calls are forwarded to the group's ValidateControlElectronics
 * member. Codes 90000, 90001, 90002 and 90005 are watched on the group id, and code 15026 on the
 * project group. If any of these codes arrives, InputChanged is raised, which signals that the
 * input must be rebuilt.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.CE.ApplicationServices.VS_ControlElectronicsValidation;
using Shared.CE.DomainModel;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.Infrastructure.Broker.ControlElectronicsValidation;

public class ValidateControlElectronicsBrokerStrategy(
    IChangeObserver changeObserver,
    IControlElectronicsGroup controlElectronicsGroup,
    IReadOnlyProject project) : IBrokerStrategy<ControlElectronicsValidationInput, ControlElectronicsValidationResult>, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver = changeObserver;
    private readonly IControlElectronicsGroup _controlElectronicsGroup = controlElectronicsGroup;
    private readonly IReadOnlyProject _project = project;

    public event EventHandler? InputChanged;

    /// <summary>
    /// These codes are registered against the group's own id; the project-level code is kept in a
    /// separate set because it uses a different scope id.
    /// </summary>
    private readonly HashSet<int> _notifications =
    [
        90000,
        90001,
        90002,
        90005,
    ];

    private readonly HashSet<int> _projectNotifications = [15026];

    public void DeleteValidationResult()
    {
        _controlElectronicsGroup.ValidateControlElectronics.DeleteResult();
    }

    public void DeleteValidationState()
    {
        _controlElectronicsGroup.ValidateControlElectronics.DeleteState();
    }

    public ControlElectronicsValidationInput GetInputData()
    {
        // The order number and CNC software are both looked up by the assigned CPU id, so they
        // always describe the same controller.
        var cpuId = _controlElectronicsGroup.GetAssignedCPUId();
        var orderNumber = _project.ControlElectronics.GetControllerOrderNumber(cpuId);
        var cncSoftware = _project.ControlElectronics.GetCncSoftware(cpuId);
        var controlUnitTypeCounters = _controlElectronicsGroup.CountControlUnitsByType();
        // The control units are fetched once and reused for both module counts below.
        var activeControlUnits = _project.ControlElectronics.GetControlUnits(_controlElectronicsGroup.Id);
        // This sums the line modules whose construction type is combi across all control units.
        // For example, units holding 1 and 2 such modules give 3.
        int combiModules = activeControlUnits.Sum(cu => cu.GetLineModulePropertyContainers().Count(x => x.TypeOfConstruction.IsCombi()));
        // Counts axes at the Expert performance level across all control units; this total is
        // passed as the isolation module count.
        int isolationModules = activeControlUnits.Sum(x => x.GetAxisPropertyContainers().Count(y => y.Performance.Level.Equals(PerformanceLevel.Expert)));
        return new ControlElectronicsValidationInput(orderNumber, controlUnitTypeCounters, combiModules, cncSoftware, isolationModules);
    }

    public ValidationState GetStateOfInputs()
    {
        // Always reports Done, so no input state can block the validation.
        return ValidationState.Done;
    }

    public bool IsCalculationNecessary()
    {
        // The group is only set in the constructor, so this is false only if a null group was
        // passed in.
        return _controlElectronicsGroup != null;
    }

    public void RegisterForEvents()
    {
        // Two registrations with different scope ids. UnregisterFromEvents removes both through
        // UnRegisterAll.
        _changeObserver.Register(this, _controlElectronicsGroup.Id, _notifications);
        _changeObserver.Register(this, _project.GetProjectGroupId(), _projectNotifications);
    }

    public void UnregisterFromEvents()
    {
        _changeObserver.UnRegisterAll(this);
    }

    public void SetValidationResult(ControlElectronicsValidationResult result)
    {
        _controlElectronicsGroup.ValidateControlElectronics.SetResult(result);
    }

    public void SetValidationState(ValidationState validationState)
    {
        _controlElectronicsGroup.ValidateControlElectronics.SetState(validationState);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // The union of both sets is rebuilt on each call. A match on any group or project code
        // raises the same event, with no detail about which code matched.
        if (notifications.ContainsAnyNotifications(_notifications.Union(_projectNotifications).ToArray()))
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
