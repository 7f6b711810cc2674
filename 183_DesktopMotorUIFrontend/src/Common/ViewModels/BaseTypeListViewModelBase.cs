/*
 * Drives the view model for a list of suitable motor base types and switches it between busy,
 * progress, error and result states according to a search service. Derived classes supply the
 * search state, progress, sorting criterion, active filter count and navigation data through
 * abstract members. The handlers here read that data and set the bindable flags. Sorting is kept
 * in step both ways: choosing an index pushes its criterion to the derived class, and an input
 * change reads the criterion back into the index. The state, navigation and no-products handlers
 * write to BaseTypeListErrorViewModel without a null check, so it has to be assigned before any of
 * them runs.
 */
namespace Desktop.Motor.UI.Frontend.Common.ViewModels;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend.Interfaces.Common;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Annotations;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel.Enums;

using Siemens.Sizer.Logging.Interfaces;

using JetBrains.Annotations;
/// <summary>
/// The base type list view model is responsible for displaying and handling a list of found
/// motor base types based on the configuration selected in the dimensioning header area.
/// </summary>
/// <typeparam name="TBaseTypeListItemViewModel">The view model type which represents a motor base type list item.</typeparam>
public abstract class BaseTypeListViewModelBase<TBaseTypeListItemViewModel> : BindableBase, IViewModel where TBaseTypeListItemViewModel : class
{
    private IEnumerable<TBaseTypeListItemViewModel> _motorBaseTypes;
    private BaseTypeListErrorViewModel _baseTypeListErrorViewModel;
    private bool _baseTypeListIsBusy;
    private int _sortingCriteriaSelectedIndex;
    private int _activeFilterCount;
    private bool _filterIsVisible;
    private int _progress;
    private bool _progressIsVisible;
    private bool _sortingVisible;
    private bool _errorMessageIsVisible;
    private bool _selectMotorButtonIsEnabled;

    protected readonly ISizerNavigationService NavigationService;
    protected readonly ISizerModuleNameResolver ModuleNameResolver;

    /// <summary>
    /// This field is protected so derived classes can reach it directly. Writing it that way skips
    /// SetProperty, so no change notification, command re-query or MotorSelectionChanged is raised.
    /// </summary>
    protected TBaseTypeListItemViewModel _selectedMotorBaseType;

    /// <summary>
    /// Holds pairs of a sorting criterion and its display text. SortingCriteriaSelectedIndex
    /// indexes into this list, so the list has to be assigned before the index or
    /// UpdateSortingCriteria is used.
    /// </summary>
    private ObservableCollection<KeyValuePair<SortingCriteria, string>> _sortingCriteriaList;

    /// <summary>
    /// Raised only when SelectedMotorBaseType really changes. Its arguments carry the new
    /// selection, which is null after ClearMotorSelection4Ui.
    /// </summary>
    public event EventHandler MotorSelectionChanged;

    /// <summary>
    /// The constructor only stores the services. The commands, the sorting list and the error view
    /// model are left unset for derived classes to assign.
    /// </summary>
    protected BaseTypeListViewModelBase(IAxis axis, IChangeObserver changeObserver, ISizerGlobalization globalization, IStatisticService statisticService, ISizerNavigationService navigationService, ISizerModuleNameResolver moduleNameResolver, ISizerLogger logger)
    {
        this.Axis = axis;
        this.ChangeObserver = changeObserver;
        this.Globalization = globalization;
        this.StatisticService = statisticService;
        this.NavigationService = navigationService;
        this.ModuleNameResolver = moduleNameResolver;
        this.Logger = logger;
    }

    /// <summary>
    /// Gets or sets the value whether the select motor button is enabled.
    /// </summary>
    public bool SelectMotorButtonIsEnabled
    {
        get { return this._selectMotorButtonIsEnabled; }
        set { this.SetProperty(ref this._selectMotorButtonIsEnabled, value); }
    }

    /// <summary>
    /// Gets the filter command.
    /// </summary>
    public ICommand FilterCommand { get; protected set; }

    /// <summary>
    /// Gets the delete all filter command.
    /// </summary>
    public ICommand DeleteAllFilterCommand { get; protected set; }

    /// <summary>
    /// Gets the select motor command.
    /// </summary>
    public ICommand SelectMotorCommand { get; protected set; }

    /// <summary>
    /// Gets or sets the list of motor base types.
    /// </summary>
    public IEnumerable<TBaseTypeListItemViewModel> MotorBaseTypes
    {
        get { return _motorBaseTypes; }
        set { SetProperty(ref _motorBaseTypes, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the base type list is busy.
    /// </summary>
    public bool BaseTypeListIsBusy
    {
        get { return _baseTypeListIsBusy; }
        set { SetProperty(ref _baseTypeListIsBusy, value); }
    }

    /// <summary>
    /// Gets or sets the number of active filters currently applied to the base type list.
    /// </summary>
    public int ActiveFilterCount
    {
        get { return _activeFilterCount; }
        set { SetProperty(ref _activeFilterCount, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the filter view is visible.
    /// </summary>
    public bool FilterIsVisible
    {
        get { return _filterIsVisible; }
        set { SetProperty(ref _filterIsVisible, value); }
    }

    /// <summary>
    /// Gets or sets the current value of the progress indicator.
    /// </summary>
    public int Progress
    {
        get { return _progress; }
        set { SetProperty(ref _progress, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the progress indicator is visible.
    /// </summary>
    public bool ProgressIsVisible
    {
        get { return _progressIsVisible; }
        set { SetProperty(ref _progressIsVisible, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the sorting is visible.
    /// </summary>
    public bool SortingVisible
    {
        get { return _sortingVisible; }
        set { SetProperty(ref _sortingVisible, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the error message is visible.
    /// </summary>
    public bool ErrorMessageIsVisible
    {
        get { return _errorMessageIsVisible; }
        set { SetProperty(ref _errorMessageIsVisible, value); }
    }

    /// <summary>
    /// Gets or sets the base type list error view model.
    /// </summary>
    public BaseTypeListErrorViewModel BaseTypeListErrorViewModel
    {
        get { return _baseTypeListErrorViewModel; }
        set { SetProperty(ref _baseTypeListErrorViewModel, value); }
    }

    /// <summary>
    /// Gets or sets the currently selected motor base type.
    /// </summary>
    public TBaseTypeListItemViewModel SelectedMotorBaseType
    {
        get { return _selectedMotorBaseType; }
        set
        {
            // SetProperty returns true only for a different value, so setting the same item again
            // does nothing more. SelectMotorCommand is cast to DelegateCommand, so it must be of
            // that type or null; if it is null, the re-query is skipped.
            if (SetProperty(ref _selectedMotorBaseType, value))
            {
                ((DelegateCommand)SelectMotorCommand)?.RaiseCanExecuteChanged();
                MotorSelectionChanged?.Invoke(this, new MotorSelectionChangedEventArgs<TBaseTypeListItemViewModel>(_selectedMotorBaseType));
            }
        }
    }

    public ObservableCollection<KeyValuePair<SortingCriteria, string>> SortingCriteriaList
    {
        get { return _sortingCriteriaList; }
        set { SetProperty(ref _sortingCriteriaList, value); }
    }

    public int SortingCriteriaSelectedIndex
    {
        get { return _sortingCriteriaSelectedIndex; }
        set
        {
            // The new index is used directly as a position in _sortingCriteriaList, so -1 or any
            // value at or above Count throws. For example, index 1 passes the Key of the second
            // pair to the derived class.
            if (SetProperty(ref _sortingCriteriaSelectedIndex, value))
            {
                SetBaseTypeListSortingCriteria(_sortingCriteriaList[value].Key);
            }
        }
    }

    protected abstract void SetBaseTypeListSortingCriteria(SortingCriteria value);

    protected EfficiencyClass GetDimSpecEfficiencyClass()
    {
        // Takes the efficiency class from the motor's dimensioning specifications for the axis's
        // selected control mode. If the axis or its motor is null, it falls back to
        // EfficiencyClass.Any.
        return this.Axis?.GetMotor()?.GetMotorDimensioningSpecifications(this.Axis.GetSelectedControlMode()).EfficiencyClass ?? EfficiencyClass.Any;
    }

    protected abstract bool IsAnyMotorBaseTypeSelected();

    public void ClearMotorSelection4Ui()
    {
        // Goes through the property rather than the field, so clearing the selection still
        // refreshes the select command and raises MotorSelectionChanged with a null selection.
        SelectedMotorBaseType = default;
    }

    [UsedImplicitly]
    protected abstract void OnSelectMotorCommandExecute();

    protected static bool OnFilterCommandCanExecute()
    {
        return true;
    }

    protected void OnFilterCommandExecute()
    {
        // Each execution flips visibility, so the same command both opens and closes the filter
        // view.
        FilterIsVisible = !FilterIsVisible;
    }

    protected bool OnDeleteAllFilterCommandCanExecute()
    {
        return true;
    }

    /// <summary>
    /// This is an empty hook; the base class has nothing to clear and leaves it to overrides.
    /// </summary>
    protected virtual void OnDeleteAllFilterCommandExecute()
    {
    }

    protected bool OnSelectMotorCommandCanExecute()
    {
        // The select command is enabled only while the derived class reports a selection. It is
        // re-queried from the SelectedMotorBaseType setter.
        return IsAnyMotorBaseTypeSelected();
    }

    protected void OnActiveFilterCountChanged(object sender, EventArgs e)
    {
        UpdateActiveFilterCount();
    }

    protected abstract int GetSuitableMotorActiveFilterCount();

    protected void UpdateActiveFilterCount()
    {
        // The count is recomputed from the derived class each time instead of being adjusted, so
        // repeated or missed events cannot make it drift.
        ActiveFilterCount = GetSuitableMotorActiveFilterCount();
    }

    protected void OnStateChanged(object sender, EventArgs e)
    {
        // All three indicators are cleared first, so at most one of them is on after the switch. A
        // state not listed below leaves all of them off and leaves the list untouched.
        BaseTypeListIsBusy = false;
        ProgressIsVisible = false;
        ErrorMessageIsVisible = false;

        switch (GetFindSuitableMotorsState())
        {
            case SearchServiceState.Pending:
                // In the pending state the list is emptied and only the busy indicator is shown.
                MotorBaseTypes = new List<TBaseTypeListItemViewModel>();
                BaseTypeListIsBusy = true;
                break;

            case SearchServiceState.ServiceIsRunning:
                MotorBaseTypes = new List<TBaseTypeListItemViewModel>();
                ProgressIsVisible = true;
                // The progress value is pulled from the derived class on each state event, so it
                // only advances as often as the event fires.
                Progress = GetSuitableMotorProgress();
                break;

            case SearchServiceState.ServiceFailed:
                MotorBaseTypes = new List<TBaseTypeListItemViewModel>();
                ErrorMessageIsVisible = true;
                // This stores a text identifier, not the text that is displayed.
                this.BaseTypeListErrorViewModel.ErrorMessage = "ID_MsgErrorMotorCalculation";
                break;

            case SearchServiceState.ServiceSucceeded:
                // On success the flags are already cleared, and the derived class fills the list
                // or shows a message itself.
                OnStateChanged_ServiceSucceeded();
                break;
        }
    }

    protected abstract void OnStateChanged_ServiceSucceeded();

    protected abstract SearchServiceState GetFindSuitableMotorsState();
    protected abstract int GetSuitableMotorProgress();

    [UsedImplicitly]
    protected abstract void OnBaseTypesChanged(object sender, EventArgs e);

    /// <summary>
    /// The base behaviour only brings the selected sorting index back in line with the derived
    /// class's current criterion.
    /// </summary>
    protected virtual void OnInputChanged(object sender, EventArgs e)
    {
        UpdateSortingCriteria();
    }

    protected abstract SortingCriteria GetBaseTypeListSortingCriteria();

    protected virtual void UpdateSortingCriteria()
    {
        SortingCriteria sortingCriteria = GetBaseTypeListSortingCriteria();
        // This is a linear scan. If a criterion appears twice, the last match wins; if none
        // matches, the index keeps its old value. Setting a different index runs the setter, which
        // pushes the same criterion back to the derived class.
        for (int listIndex = 0; listIndex < _sortingCriteriaList.Count; listIndex++)
        {
            if (sortingCriteria == _sortingCriteriaList[listIndex].Key)
            {
                SortingCriteriaSelectedIndex = listIndex;
            }
        }
    }

    protected void OnNavigationInformationChanged(object sender, EventArgs e)
    {
        UpdateNavigationInformation();
    }

    protected void UpdateNavigationInformation()
    {
        // The portfolio link is switched back on here, because ShowMsgNoMotorProductsAvailable may
        // have hidden it for the missing-specification case.
        this.BaseTypeListErrorViewModel.PortfolioLinkIsVisible = true;
        this.BaseTypeListErrorViewModel.LoadCycleLinkIsVisible = GetNavigationInformation().LoadCycleAvailable;
        // The mechanical system link shows only when no load cycle is available, so this link and
        // the load cycle link are never both on.
        this.BaseTypeListErrorViewModel.MechanicalSystemLinkIsVisible = GetNavigationInformation().MechanicalSystemAvailable && !GetNavigationInformation().LoadCycleAvailable;
        this.BaseTypeListErrorViewModel.MotionProfileLinkIsVisible = GetNavigationInformation().MotionProfileAvailable;

        // GetNavigationInformation is called anew for every value read, so it should return
        // consistent data across these calls.
        this.BaseTypeListErrorViewModel.AxisId = GetNavigationInformation().AxisId;
        this.BaseTypeListErrorViewModel.LoadCycleId = GetNavigationInformation().LoadCycleId;
        this.BaseTypeListErrorViewModel.IsLoadCycleImport = GetNavigationInformation().IsLoadCycleImport;
        this.BaseTypeListErrorViewModel.IsConstantLoad = GetNavigationInformation().IsConstantLoad;
        this.BaseTypeListErrorViewModel.IsLoadCharacteristic = GetNavigationInformation().IsLoadCharacteristic;
        this.BaseTypeListErrorViewModel.IsLoadCycle = GetNavigationInformation().IsLoadCycle;
        this.BaseTypeListErrorViewModel.MechanicalSystemId = GetNavigationInformation().MechanicalSystemId;
        this.BaseTypeListErrorViewModel.MotionProfileId = GetNavigationInformation().MotionProfileId;
    }

    public abstract void Initialize();
    public abstract void Deinitialize();

    public abstract NavigationInformation GetNavigationInformation();

    /// <summary>
    /// Checks the flags in a fixed priority: motor series, gearbox series, inverter series, then a
    /// missing dimensioning specification; the first one that is true picks the message. If both
    /// motor and gearbox series are unselected, only the motor message is shown. A null
    /// contextFlags makes every test false and falls through to the general no-motors case. The
    /// list and the busy and progress flags are left as they are.
    /// </summary>
    protected void ShowMsgNoMotorProductsAvailable(Shared.Motor.ApplicationServices.Common.ContextFlagsForFindSuitableServices contextFlags)
    {
        ErrorMessageIsVisible = true;

        if (contextFlags?.NoMotorSeriesSelected == true)
        {
            this.BaseTypeListErrorViewModel.ErrorMessage = "ID_MsgNoSelectionOnPortfolio_Motor";
        }
        else if (contextFlags?.NoGearboxSeriesSelected == true)
        {
            this.BaseTypeListErrorViewModel.ErrorMessage = "ID_MsgNoSelectionOnPortfolio_Gearbox";
        }
        else if (contextFlags?.NoInverterSeriesSelected == true)
        {
            this.BaseTypeListErrorViewModel.ErrorMessage = "ID_MsgNoSelectionOnPortfolio_Inverter";
        }
        else if (contextFlags?.DimSpecIsMissing == true)
        {
            // With no dimensioning specification, pointing to the portfolio would not help, so
            // that link is hidden.
            this.BaseTypeListErrorViewModel.PortfolioLinkIsVisible = false;
            this.BaseTypeListErrorViewModel.ErrorMessage = "ID_MsgNoDimSpecSelected";
        }
        else
        {
            // In the general case every link to filters and inputs is hidden, leaving only the
            // message.
            this.BaseTypeListErrorViewModel.IsFilterLinkVisible = false;
            this.BaseTypeListErrorViewModel.MechanicalSystemLinkIsVisible = false;
            this.BaseTypeListErrorViewModel.LoadCycleLinkIsVisible = false;
            this.BaseTypeListErrorViewModel.MotionProfileLinkIsVisible = false;
            this.BaseTypeListErrorViewModel.ErrorMessage = "ID_MsgNoMotorsAvailable";
        }
    }

    protected ISizerGlobalization Globalization { get; }

    protected IAxis Axis { get; }

    protected IChangeObserver ChangeObserver { get; }

    protected ISizerLogger Logger { get; }

    public IStatisticService StatisticService { get; }
}
