/*
 * Serves as the controller strategy for the suitable linear motors search on one axis: it supplies
 * the search input, receives search state, progress and result, and tells listeners when input or
 * result changes. RegisterForEvents subscribes to change notifications for the axis and for its
 * current load, motor and converter, each with its own set of notification ids. The motor,
 * converter and load are cached so their subscriptions can be dropped when they are replaced.
 * Notify re-subscribes after axis notifications that signal a replaced motor, converter or load,
 * then raises InputChanged. GetInputData reads the cached motor, so RegisterForEvents must run
 * first for motor filters, sorting and dimension specs to be included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.LinearMotor.SS_FindSuitableLinearMotors;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.LinearMotor;

public class SuitableLinearMotorsControllerStrategy(
    IAxis axis,
    IChangeObserver changeObserver,
    IConverterDataProviderFactory converterDataProviderFactory,
    ILoadDataProviderForLinearMotorsFactory loadProviderFactory,
    IAxisDataForMotorFactory axisDataFactory
) : IControllerStrategy<FindSuitableLinearMotorsInput, FindSuitableLinearMotorsResult>,
    IControllerStrategyResult<FindSuitableLinearMotorsResult>,
    IChangeNotifiable
{
    private readonly IAxis _axis = axis;
    private readonly IChangeObserver _changeObserver = changeObserver;

    public IConverterDataProviderFactory ConverterDataProviderFactory { get; } = converterDataProviderFactory;
    public ILoadDataProviderForLinearMotorsFactory LoadProviderFactory { get; } = loadProviderFactory;
    public IAxisDataForMotorFactory AxisDataFactory { get; } = axisDataFactory;
    private IMotor? Motor { get; set; }
    private IReadOnlyConverter? ReadOnlyConverter { get; set; }
    private IReadOnlyLoad4Dimensioning? ReadOnlyLoad4Dimensioning { get; set; }
    /// <summary>
    /// These are the notification id sets given to the change observer, one per kind of object. The
    /// axis set includes the ids that HandleAxisChanges checks to re-subscribe motor, converter and
    /// load.
    /// </summary>
    private readonly HashSet<int> _motorNotifications = [30001, 30002, 30003];
    private readonly HashSet<int> _axisNotifications = [20005, 20001, 20017, 20018, 60000, 60603, 60604, 60605, 60606, 60607, 20114, 20113];
    private readonly HashSet<int> _converterNotifications = [40003];
    private readonly HashSet<int> _loadNotifications = [60120];

    /// <summary>
    /// Count of active product filters on the cached motor, refreshed as a side effect of building
    /// the search input.
    /// </summary>
    private int _activeFilterCount;

    public event EventHandler? InputChanged;

    public int ActiveFilterCount
    {
        get => _activeFilterCount;
        // InputChanged is raised only when the count actually changes; for example a count of 2
        // followed by 2 raises nothing.
        protected set
        {
            if (value == _activeFilterCount) return;

            _activeFilterCount = value;
            InputChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public void RegisterForEvents()
    {
        RegisterForAxisEvents();
        // Each registration helper first drops any earlier subscription for that kind of object,
        // so calling this again replaces subscriptions rather than duplicating them. A missing
        // load, motor or converter is not subscribed.
        RegisterForLoadEvents(_axis?.GetLoadAdapter().Load4Dimensioning);
        RegisterForMotorEvents(_axis?.GetMotor());
        RegisterForConverterEvents(_axis?.GetConverter());
    }

    public void UnregisterFromEvents()
    {
        // Removes all of this strategy's subscriptions at once, but leaves the cached Motor,
        // ReadOnlyConverter and ReadOnlyLoad4Dimensioning set, so later input still reads the last
        // cached motor.
        _changeObserver.UnRegisterAll(this);
    }

    public FindSuitableLinearMotorsInput GetInputData()
    {
        // Building the input also updates ActiveFilterCount through GetProductFilterSettings,
        // which can raise InputChanged during this call.
        ILoadDataProviderForLinearMotors? loadDataProvider = LoadProviderFactory?.CreateForFindSuitables(_axis.Id);
        PortfolioAndDimSpecSettingsLinear portfolioAndDimSpecSettings = GetPortfolioAndDimSpecSettings();
        FilterAndSortingSettings filterAndSortingSettings = GetFilterAndSortingSettings();
        AuxiliaryInterfaces auxiliaryInterfaces = GetAuxiliaryInterfaces();
        return new FindSuitableLinearMotorsInput(loadDataProvider, portfolioAndDimSpecSettings,
            auxiliaryInterfaces, filterAndSortingSettings);
    }

    public ValidationState GetStateOfInputs()
    {
        // Returns Valid unconditionally, so this strategy never reports its inputs as invalid.
        return ValidationState.Valid;
    }

    #region IControllerStrategyResult

    public void SetSearchServiceState(SearchServiceState state)
    {
        ServiceState = state;
    }

    public void SetSearchServiceProgress(int progress)
    {
        Progress = progress;
    }

    public void SetSearchServiceResult(FindSuitableLinearMotorsResult result)
    {
        ServiceResult = result;
    }

    #endregion IControllerStrategyResult

    #region Eventhandling

    private void RegisterForAxisEvents()
    {
        if (_axis is null) return;

        _changeObserver.Register(this, _axis.Id, _axisNotifications);
    }

    private void UnRegisterForAxisEvents()
    {
        _changeObserver.UnRegister(this, _axis.Id);
    }

    /// <summary>
    /// Runs when the axis reports notification 20001. RegisterForMotorEvents unsubscribes the old
    /// motor before subscribing the axis's current one, or just clears the cache when the axis has
    /// no motor.
    /// </summary>
    private void OnMotorCreatedOrRemoved()
    {
        RegisterForMotorEvents(_axis.GetMotor());
    }

    private void RegisterForMotorEvents(IMotor? motor)
    {
        UnRegisterFromMotorEvents();

        if (motor is null) return;

        // Motor is cached only here, and it is the motor that GetPortfolioAndDimSpecSettings,
        // GetProductFilterSettings and GetSortingCriteria read.
        Motor = motor;
        _changeObserver.Register(this, Motor.Id, _motorNotifications);
    }

    private void UnRegisterFromMotorEvents()
    {
        // Clearing the cache after unsubscribing keeps a later call from unsubscribing an id that
        // is no longer tracked.
        if (Motor is null) return;

        _changeObserver.UnRegister(this, Motor.Id);
        Motor = null;
    }

    private void OnConverterCreatedOrRemoved()
    {
        UnRegisterFromConverterEvents();
        RegisterForConverterEvents(_axis.GetConverter());
    }

    private void RegisterForConverterEvents(IReadOnlyConverter? readOnlyConverter)
    {
        UnRegisterFromConverterEvents();

        if (readOnlyConverter is null) return;

        ReadOnlyConverter = readOnlyConverter;
        _changeObserver.Register(this, ReadOnlyConverter.Id, _converterNotifications);
    }

    private void UnRegisterFromConverterEvents()
    {
        if (ReadOnlyConverter is null) return;

        _changeObserver.UnRegister(this, ReadOnlyConverter.Id);
        ReadOnlyConverter = null;
    }

    private void OnLoadCreatedOrRemoved()
    {
        UnRegisterFromLoadEvents();
        RegisterForLoadEvents(_axis.GetLoadAdapter().Load4Dimensioning);
        // A replaced load changes the search input directly, so InputChanged is raised here and
        // raised again at the end of Notify.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    private void RegisterForLoadEvents(IReadOnlyLoad4Dimensioning? readOnlyLoad4Dimensioning)
    {
        UnRegisterFromLoadEvents();

        if (readOnlyLoad4Dimensioning is null) return;

        ReadOnlyLoad4Dimensioning = readOnlyLoad4Dimensioning;
        _changeObserver.Register(this, ReadOnlyLoad4Dimensioning.Id, _loadNotifications);
    }

    private void UnRegisterFromLoadEvents()
    {
        if (ReadOnlyLoad4Dimensioning is null) return;

        _changeObserver.UnRegister(this, ReadOnlyLoad4Dimensioning.Id);
        ReadOnlyLoad4Dimensioning = null;
    }

    private AuxiliaryInterfaces GetAuxiliaryInterfaces()
    {
        IConverterDataProvider converterDataProvider = ConverterDataProviderFactory.GetConverterDataProvider(_axis.Id);
        ICheckMotorConverterCombination checkMotorConverterCombination = new AxisValidationChecks(null);
        IAxisDataForMotors axisDataForMotors = AxisDataFactory.GetAxisDataForMotor(_axis.Id);

        return new AuxiliaryInterfaces(
            converterDataProvider,
            checkMotorConverterCombination,
            axisDataForMotors,
            null);
    }

    private FilterAndSortingSettings GetFilterAndSortingSettings()
    {
        ProductFilterSettings? productFilterSettings = GetProductFilterSettings();
        SortingCriteria sortingCriteria = GetSortingCriteria();

        // The third argument is passed as false; the filter settings may be null when no motor is
        // cached.
        return new FilterAndSortingSettings(productFilterSettings, sortingCriteria, false);
    }

    private PortfolioAndDimSpecSettingsLinear GetPortfolioAndDimSpecSettings()
    {
        DataToDetermineMotorVoltages dataToDetermineMotorVoltages = GetDataToDetermineMotorVoltages();
        MotorPortfolioSelectionSettings motorPortfolioSelectionSettings = _axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings();
        // Dimension specs are null when no motor is cached, so the settings then carry null
        // dimension specs.
        LinearMotorDimSpecs? motorDimensionSpecs = Motor?.GetLinearMotorDimSpecs();

        return new PortfolioAndDimSpecSettingsLinear(
            motorPortfolioSelectionSettings,
            motorDimensionSpecs,
            dataToDetermineMotorVoltages);
    }

    private DataToDetermineMotorVoltages GetDataToDetermineMotorVoltages()
    {
        StandardSupplySystem standardSupplySystem = _axis.GetPortfolioSettings().GetStandardSupplySystem();
        // Only the numeric Value of the divergent supply voltage is passed on.
        double permanentlyDivergentSupplyVoltage = _axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value;

        return new DataToDetermineMotorVoltages(standardSupplySystem, permanentlyDivergentSupplyVoltage);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only the notification container whose ObjectId equals the axis id is inspected for
        // re-subscription. Notifications on the motor, converter or load ids lead only to
        // InputChanged.
        HandleAxisChanges(notifications.FirstOrDefault(notificationContainer => notificationContainer.ObjectId == _axis.Id));

        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    protected virtual void HandleAxisChanges(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications is null) return;

        // Each check is independent, so one notification set can trigger several re-subscriptions;
        // for example ids 20001 and 60000 together re-subscribe both motor and load.
        if (occurredNotifications.GetNotificationIds().Contains(20001))
            OnMotorCreatedOrRemoved();

        if (occurredNotifications.GetNotificationIds().Contains(20005) ||
            occurredNotifications.GetNotificationIds().Contains(20017) ||
            occurredNotifications.GetNotificationIds().Contains(20018))
            OnConverterCreatedOrRemoved();

        if (occurredNotifications.GetNotificationIds().Contains(60000))
            OnLoadCreatedOrRemoved();
    }

    #endregion Eventhandling

    public event EventHandler? ResultChanged;

    private FindSuitableLinearMotorsResult? _serviceResult;
    public FindSuitableLinearMotorsResult? ServiceResult
    {
        get => _serviceResult;
        // Unlike ActiveFilterCount, these result setters raise ResultChanged on every assignment,
        // even when the value is unchanged, so every progress update notifies listeners.
        private set
        {
            _serviceResult = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private SearchServiceState _serviceState;
    public SearchServiceState ServiceState
    {
        get => _serviceState;
        private set
        {
            _serviceState = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private int _progress;
    public int Progress
    {
        get => _progress;
        private set
        {
            _progress = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Returns a active filter object of the current motor, for determining the suitable linear motors
    /// </summary>
    protected ProductFilterSettings? GetProductFilterSettings()
    {
        // With no cached motor the filter settings are null and the active count drops to 0.
        ProductFilterSettings? productFilterSettings = Motor?.GetProductFilterSettings();
        ActiveFilterCount = productFilterSettings?.GetActiveFilterCount() ?? 0;

        return productFilterSettings;
    }

    protected SortingCriteria GetSortingCriteria()
    {
        // Without a cached motor the sorting criteria stay at the type's default value.
        SortingCriteria sortingCriteria = default;

        if (Motor is not null)
            sortingCriteria = Motor.GetBaseTypeListSortingCriteria();

        return sortingCriteria;
    }
}
