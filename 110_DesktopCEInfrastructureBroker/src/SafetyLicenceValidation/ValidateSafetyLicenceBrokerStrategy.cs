using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.CE.ApplicationServices.VS_SafetyLicenceValidation;
using Shared.CE.DomainServices;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;

namespace Desktop.CE.Infrastructure.Broker.SafetyLicenceValidation;

/// <summary>
/// Decides, for one control unit, when the safety licence check must rerun. It builds the service
/// input and stores the result and state on that unit.
/// </summary>
public class ValidateSafetyLicenceBrokerStrategy : IBrokerStrategy<SafetyLicenceValidationInput, SafetyLicenceValidationResult>, IChangeNotifiable
{
    #region Fields

    private readonly IControlUnitAdapter _controlUnitAdapter;
    private readonly IControlElectronicsGroup _controlElectronicsGroupAdapter;
    private readonly IReadOnlyProject _project;
    private readonly ISizerGlobalization _globalization;
    private readonly IControlUnitConfigFactory _controlUnitConfigFactory;
    private readonly ExtendedAxisPropertyContainerFactory _extendedAxisPropertyContainerFactory;

    private readonly IChangeObserver _changeObserver;

    private readonly List<string> _assignedAxisIds;

    /// <summary>
    /// Notification ids kept as sets. Notify and registration both use them, so adding an id here
    /// changes what is observed and what triggers a rerun.
    /// </summary>
    private readonly HashSet<int> _controlElectronicsGroupNotifications =
    [
        90000
    ];

    private readonly HashSet<int> _controlUnitNotifications =
    [
        90101,
        90103,
    ];
    
    private readonly HashSet<int> _portfolioNotifications =
    [
        20110
    ];

    #endregion

    #region Constructors

    /// <summary>
    /// The group and the assigned axes are looked up once here. Later axis assignments are tracked
    /// only through OnAssignmentChange, not by querying the project again.
    /// </summary>
    public ValidateSafetyLicenceBrokerStrategy(IControlUnitAdapter controlUnitAdapter, IReadOnlyProject project,
        ISizerGlobalization globalization,
        IControlUnitConfigFactory controlUnitConfigFactory,
        IAxisDataForCuFactory axisDataForCuFactory, IChangeObserver changeObserver,
        IConverterForControlUnitFactory converterForControlUnitFactory)
    {
        _controlUnitAdapter = controlUnitAdapter;
        _project = project;
        _globalization = globalization;
        _controlUnitConfigFactory = controlUnitConfigFactory;
        _extendedAxisPropertyContainerFactory = new ExtendedAxisPropertyContainerFactory(_project, axisDataForCuFactory, converterForControlUnitFactory);
        _changeObserver = changeObserver;
        // The parent id must resolve to a group. RegisterForEvents and GetInputData dereference
        // this adapter without a null check.
        _controlElectronicsGroupAdapter = _project.ControlElectronics.GetControlElectronics(controlUnitAdapter.ParentId);
        _assignedAxisIds = _project.GetAxes()
            .Where(x => x.GetAssignedControlUnitId() == _controlUnitAdapter.Id)
            .Select(x => x.Id)
            .ToList();
    }

    #endregion

    #region Events

    /// <summary>
    /// Callback to update the validation with new input parameters.
    /// </summary>
    public event System.EventHandler InputChanged;

    #endregion

    #region IBrokerStrategy implementation

    /// <summary>
    /// Registers to all relevant events of the axes, the control electronics group and the control unit.
    /// </summary>
    public void RegisterForEvents()
    {
        // Axis events are registered per axis id. An axis added later is registered only when
        // Notify sees the matching existence entry.
        foreach (var axisId in _assignedAxisIds)
        {
            RegisterForRelevantAxisEvents(axisId);
        }

        _changeObserver.Register(this, _controlElectronicsGroupAdapter.Id, _controlElectronicsGroupNotifications);
        _changeObserver.Register(this, _controlUnitAdapter.Id, _controlUnitNotifications);
    }

    /// <summary>
    /// Unregisters from relevant events of the control unit or the contained axes.
    /// </summary>
    public void UnregisterFromEvents()
    {
        // Removes every registration of this strategy, including axes added after construction.
        _changeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// Determines if the calculation is necessary based on the presence of the control unit and its parent.
    /// </summary>
    public bool IsCalculationNecessary()
    {
        // A control unit without a parent group has no CPU or CNC software to configure against,
        // so no calculation is run.
        return _controlUnitAdapter != null &&
               !string.IsNullOrEmpty(_controlUnitAdapter.ParentId);
    }

    /// <summary>
    /// Retrieves the input data for the safety license validation, including axis containers and configuration data.
    /// </summary>
    public SafetyLicenceValidationInput GetInputData()
    {
        // Each axis container is wrapped once per call, so the input reflects the current axis
        // data at calculation time.
        var cu = _controlUnitAdapter.GetAxisPropertyContainers()
            .Select(apc => _extendedAxisPropertyContainerFactory.Create(apc)).ToArray();

        var cuOrder = _controlUnitConfigFactory.GetOrderNumbers(_controlUnitAdapter.Id);

        // Null when no line module is marked as the first on this unit. It is then passed on as
        // is.
        var firstLineModuleOfControlUnit = _controlUnitAdapter.GetLineModulePropertyContainers()
            .FirstOrDefault(x => x.IsFirstLineModuleOnCu);

        var apcs = _controlUnitAdapter.GetAxisPropertyContainers();

        var cuConfigData = _controlUnitConfigFactory.GetConfigContextParameters(_controlUnitAdapter.GetSelectedControlUnitId(),
            _controlElectronicsGroupAdapter.GetAssignedCPUOrderNumber(),
            _project.ControlElectronics.GetCncSoftware(_controlElectronicsGroupAdapter.GetAssignedCPUId()),
            firstLineModuleOfControlUnit,
            apcs);

        var ceInput = new ConfigurationEngineServiceInput(cuOrder, cuConfigData,
            _globalization.GetCurrentCulture());

        var selectedIdOfControlUnit = _controlUnitAdapter.GetSelectedControlUnitId();
        return new SafetyLicenceValidationInput(cu, ceInput, selectedIdOfControlUnit);
    }

    /// <summary>
    /// Determines the validation state of the calculation inputs.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        // Inputs are always reported valid. Any input problem has to surface from the service
        // result instead.
        return ValidationState.Done;
    }

    /// <summary>
    /// Saves the validation state of the control unit.
    /// </summary>
    public void SetValidationState(ValidationState validationState)
    {
        _controlUnitAdapter.SaveSafetyLicenceValidationState(validationState);
    }

    /// <summary>
    /// Saves the validation result of the control unit.
    /// </summary>
    public void SetValidationResult(SafetyLicenceValidationResult result)
    {
        // A null result stores null flags rather than leaving the previous flags in place.
        _controlUnitAdapter.SaveSafetyLicenceValidationResult(result?.SafetyLicenceValidationFlags);
    }

    /// <summary>
    /// Deletes the validation result of the control unit.
    /// </summary>
    public void DeleteValidationResult()
    {
        _controlUnitAdapter.DeleteSafetyLicenceValidationResult();
    }

    /// <summary>
    /// Deletes the validation state of the control unit.
    /// </summary>
    public void DeleteValidationState()
    {
        _controlUnitAdapter.DeleteSafetyLicenceValidationState();
    }

    #endregion

    #region Helper functions

    private void RegisterForRelevantAxisEvents(string axisId)
    {
        _changeObserver.Register(this, axisId, _portfolioNotifications);
    }

    private void UnregisterFromRelevantAxisEvents(string axisId)
    {
        _changeObserver.UnRegister(this, axisId);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Each check looks up only the container for its own object id. Notifications for
        // unrelated objects are ignored.
        var containerCePartInfoChanged = notifications
            .FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _controlElectronicsGroupAdapter.Id);
        
        var cePartInfoChanged = containerCePartInfoChanged?.GetNotificationIds()
            .Intersect(_controlElectronicsGroupNotifications)
            .Any();

        var containerControlUnitChanged = notifications
            .FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == _controlUnitAdapter.Id);
        
        var controlUnitChanged = containerControlUnitChanged?.GetNotificationIds()
            .Intersect(_controlUnitNotifications)
            .Any();
        
        bool? fragmentChanged = false;

        // Runs before the axis loop on purpose. Axes removed or added by this notification set are
        // already out of or in the list when their portfolio changes are checked.
        var assignmentChanged = OnAssignmentChange(notifications);

        foreach (var axisId in _assignedAxisIds)
        {
            var containerPfwLmsParamsChanged = notifications
                .FirstOrDefault(notificationsContainer => notificationsContainer.ObjectId == axisId);
            
            var pfwLmsParamsChanged = containerPfwLmsParamsChanged?.GetNotificationIds()
                .Intersect(_portfolioNotifications)
                .Any();

            // A missing container counts as no change. The flag only accumulates, so a single
            // changed axis is enough.
            fragmentChanged |= pfwLmsParamsChanged ?? false;
        }

        // Any one trigger raises InputChanged once, even if several kinds of change occurred in
        // the same batch.
        if ((cePartInfoChanged ?? false) ||
            (controlUnitChanged ?? false) ||
            (fragmentChanged ?? false) ||
            assignmentChanged)
        {
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Verarbeitet Änderungen in den Achszuordnungen der Steuereinheit und aktualisiert die Ereignisregistrierungen entsprechend.
    /// </summary>
    /// <remarks>Diese Methode hebt die Registrierung für Ereignisse jeder Achse, die entfernt wird, auf und
    /// registriert sich für Ereignisse jeder neu zugewiesenen Achse. Sie stellt sicher, dass nur relevante Achsen von
    /// Änderungsbenachrichtigungen betroffen sind. Die Methode modifiziert die interne Liste der zugewiesenen Achsen,
    /// um die aktuellen Zuordnungen widerzuspiegeln.</remarks>
    /// <param name="notifications">Eine schreibgeschützte Menge von Benachrichtigungscontainern, die Objektexistenzänderungen für Achsen
    /// enthalten, die potenziell zugewiesen oder entfernt wurden. Die Methode analysiert diese Benachrichtigungen, um
    /// relevante Änderungen der Zuordnung zu identifizieren.</param>
    /// <returns>true, wenn eine Änderung in den Achsenzuordnungen erkannt und verarbeitet wurde; andernfalls false.</returns>
    private bool OnAssignmentChange(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only entries with id 90101 are considered. That id is also in the control unit set, so
        // such a batch usually triggers a rerun anyway.
        var objectExistenceEntries = notifications.SelectMany(x => x.GetNotifications()
                .Where(n => n.NotificationId == 90101))
            .ToArray();
        
        if (!objectExistenceEntries.Any())
        {
            // Without matching entries the axis list and registrations stay untouched.
            return false;
        }

        // Entries without AdditionalInfo are skipped. They still count as an assignment change in
        // the return value.
        var objectExistenceEntriesToRemove = objectExistenceEntries
            .Where(x => x.AdditionalInfo != null)
            .SelectMany(x => x.AdditionalInfo.ObjectExistenceChanges.Where(c => c.ChangeType == ObjectChangeType.Deleted))
            .Select(x => x.ChangedObjectId);

        // Only ids already in the list are removed. Removals of unknown objects are ignored.
        var axisIdsToRemove = _assignedAxisIds.Intersect(objectExistenceEntriesToRemove).ToArray();
        
        // The list is materialised with ToArray above, because this loop removes items from the
        // list being intersected.
        foreach (var axisId in axisIdsToRemove)
        {
            UnregisterFromRelevantAxisEvents(axisId);
            _assignedAxisIds.Remove(axisId);
        }

        var objectExistenceEntriesToAdd = objectExistenceEntries
            .Where(x => x.AdditionalInfo != null)
            .SelectMany(x => x.AdditionalInfo.ObjectExistenceChanges.Where(c => c.ChangeType == ObjectChangeType.Created))
            .Select(x => x.ChangedObjectId);

        // Added ids are not checked against the list. An id reported as added twice is registered
        // and appended twice.
        foreach (var axisId in objectExistenceEntriesToAdd)
        {
            var axisAdapter = _project.GetAxis(axisId);
            // Ids that do not resolve to an axis are skipped, so other added objects are not
            // tracked as axes.
            if (axisAdapter != null)
            {
                RegisterForRelevantAxisEvents(axisId);
                _assignedAxisIds.Add(axisId);
            }
        }
        // Returns true whenever matching entries existed, even if no axis was actually added or
        // removed.
        return true;
    }
    #endregion

    Type IChangeNotifiable.GetType() => GetType();
}
