using Desktop.Converter.UI.Backend.Common.Models;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Converter.UI.Backend.Common.Controllers;

/// <summary>
/// Adds axis awareness to the base-type list controller. Before base initialization, it subscribes
/// under the axis id for three motor creation and removal ids. On any notification, it rebuilds
/// NavigationInformation from the axis id and the current motor id. ServoSolutionChanged is raised
/// only when a subclass calls CallServoSolutionChanged.
/// </summary>
public abstract class ConverterBaseTypeListController : BaseBaseTypeListController, IChangeNotifiable
{
    private readonly HashSet<int> _motorCreatedOrRemovedNotifications = new()
    {
        20001,
        20002,
        20013
    };

    protected IReadOnlyAxis ReadOnlyAxis;

    protected ConverterBaseTypeListController(IChangeObserver changeObserver, IReadOnlyAxis axis,
        BaseSuitableSolutionsControllerStrategy controllerStrategy) : base(controllerStrategy)
    {
        ChangeObserver = changeObserver;
        ReadOnlyAxis = axis;
    }

    public event EventHandler? ServoSolutionChanged;

    protected IChangeObserver ChangeObserver { get; }

    public override void Initialize()
    {
        // Subscribes before the base class initializes; Deinitialize unsubscribes before the base
        // class tears down.
        ChangeObserver.Register(this, ReadOnlyAxis.Id, _motorCreatedOrRemovedNotifications);
        base.Initialize();
    }

    public override void Deinitialize()
    {
        ChangeObserver.UnRegisterAll(this);
        base.Deinitialize();
    }

    protected override void UpdateNavigationInformation()
    {
        var converterAxisId = ReadOnlyAxis.Id;
        var motorId = ReadOnlyAxis.GetMotorId();
        // A null, empty or whitespace-only motor id counts as no motor, e.g. " " gives false.
        var motorSelected = !string.IsNullOrWhiteSpace(motorId);
        NavigationInformation =
            new NavigationInformation(converterAxisId, motorId, motorSelected);
    }

    protected void CallServoSolutionChanged()
    {
        ServoSolutionChanged?.Invoke(this, EventArgs.Empty);
    }

    #region IChangeObservable

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Runs for every delivered notification regardless of its id.
        UpdateNavigationInformation();
    }

    Type IChangeNotifiable.GetType() => GetType();

    #endregion IChangeObservable
}
