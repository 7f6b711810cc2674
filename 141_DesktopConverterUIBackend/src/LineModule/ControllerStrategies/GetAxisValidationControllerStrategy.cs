/*
 * Supplies axis-validation input for the first line module of a DC link, and relays the search
 * service's state and result through events. GetInputData builds one motor-module calculations
 * input per assigned axis, keyed by slot type and axis id. The search service calls
 * SetSearchServiceState and SetSearchServiceResult, which raise StateChanged and ResultChanged
 * through the property setters. RegisterForEvents subscribes to the DC link and to each of its
 * line modules, and any notification then raises InputChanged.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.LineModule.Controllers.Combi;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;

/// <summary>
/// Delivers the <see cref="AxisValidationResult"/> for a given <see cref="IDCLink"/>.
/// Notifies, whenever the <see cref="AxisValidationResult"/> got invalid or removed.
/// </summary>
public class GetAxisValidationControllerStrategy(
    IChangeObserver changeObserver,
    IProject project,
    IDCLink dcLink,
    ILineModuleDataFactory lineModuleDataFactory,
    IMotorModuleInputFactory motorModuleInputFactory) : IControllerStrategy<AxisValidationInput, AxisValidationResult>, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver = changeObserver;
    private readonly IProject _project = project;
    private readonly IReadOnlyDCLink _dcLink = dcLink;
    /// <summary>
    /// Captured once at construction, so a line module added later is not seen. GetInputData
    /// requires this to be non-null.
    /// </summary>
    private readonly ILineModule? _lineModule = dcLink.GetLineModules().FirstOrDefault();
    private readonly ILineModuleDataFactory _lineModuleDataFactory = lineModuleDataFactory;
    private readonly IMotorModuleInputFactory _inputFactory = motorModuleInputFactory;
    private readonly HashSet<int> _dcLinkNotifications = [80018];

    private SearchServiceState _state;
    private AxisValidationResult? _result;

    public event System.EventHandler? InputChanged;
    public event System.EventHandler? StateChanged;
    public event System.EventHandler? ResultChanged;

    public SearchServiceState State
    {
        get => _state;
        private set
        {
            _state = value;
            // The event arguments carry the newly stored state.
            StateChanged?.Invoke(this, new ControllerStrategyEventArgs(_state));
        }
    }

    public AxisValidationResult? Result
    {
        get => _result;
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, new DetailsResultChangedEventArgs(false));
        }
    }

    public void RegisterForEvents()
    {
        _changeObserver.Register(this, _dcLink.Id, _dcLinkNotifications);

        // Registers for every line module on the DC link, although GetInputData reads only the one
        // captured at construction.
        foreach (var lineModule in _dcLink.GetLineModules())
        {
            _changeObserver.Register(this, lineModule.Id,
                [
                    40009,
                    40020,
                ]);
        }
    }

    public void UnregisterFromEvents()
    {
        // A single call removes the DC-link and line-module registrations together.
        _changeObserver.UnRegisterAll(this);
    }

    public AxisValidationInput GetInputData()
    {
        var converterOrderNumber = _lineModule!.GetSelectedBaseTypeOrderNumber();
        var assignedAxes = _lineModule.GetAssignedAxes();
        var lineModuleData = _lineModuleDataFactory.GetLineModuleData();
        var motorModuleCalculationsInputForCombis = new Dictionary<CombiSlotId, MotorModuleCalculationsInput>();
        // Every assigned axis is included, whatever its slot type. A repeated slot type and axis
        // id pair makes Dictionary.Add throw.
        foreach (var (axisId, slotType) in assignedAxes!)
        {
            var axis = _project.GetAxis(axisId);
            // Falls back to the combi motor-module order number when the axis has no motor module
            // or no selected base type.
            var moBaseTypeOrderNumber = axis.GetMotorModule()?.GetSelectedBaseTypeOrderNumber() ?? axis.GetCombiMotorModuleOrderNumber();
            var motorModuleCalculationsInput = _inputFactory.CreateMotorModuleCalculationsInput(axisId, moBaseTypeOrderNumber, true);
            motorModuleCalculationsInputForCombis.Add(new CombiSlotId(slotType, axisId), motorModuleCalculationsInput);
        }

        return new AxisValidationInput(converterOrderNumber, lineModuleData, motorModuleCalculationsInputForCombis);
    }

    /// <summary>
    /// Always reports Valid, so the state of the inputs never holds back a search.
    /// </summary>
    public ValidationState GetStateOfInputs() => ValidationState.Valid;

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    /// <summary>
    /// Progress reports are ignored; no event is raised.
    /// </summary>
    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(AxisValidationResult? result)
    {
        Result = result;
    }

    /// <summary>
    /// Every notification raises InputChanged, whatever it contains.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        InputChanged?.Invoke(this, System.EventArgs.Empty);
    }

    /// <summary>
    /// The explicit interface member returns the runtime type of this instance.
    /// </summary>
    System.Type IChangeNotifiable.GetType() => GetType();
}
