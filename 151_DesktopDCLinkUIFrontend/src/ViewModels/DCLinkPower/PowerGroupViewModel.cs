/*
 * Backs one power group's panel in the DC link power view: it shows per-axis power data, the
 * group's power factors and sums, and the choice between total and paraxial power calculation.
 * Initialize subscribes to the shared Controller and to a per-group service controller, then
 * starts that group's service. The service's state events drive the busy and progress indicators.
 * On success, Update pulls the service result, recomputes the calculation method and the error
 * visibility, and rebuilds the axis rows, factors and sums. User edits to factors, the method
 * selection and the per-axis checkboxes are pushed straight back to the Controller, keyed by
 * GroupId or axis id.
 */
using Shared.DCLink.ApplicationServices.SS_GetPowerGroupData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.Infrastructure.Adapter.EventHandling;
using Desktop.DCLink.UI.Backend.DCLinkPower;
using Desktop.DCLink.UI.Backend.Models;
using Cyravex.Base.Ui.Controls;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.ApplicationServices;
using Shared.DCLink.DomainModel;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.DCLink.UI.Frontend.ViewModels.DCLinkPower
{
    public class PowerGroupViewModel : DcLinkPowerViewModelBase
    {
        /// <summary>
        /// Holds the continuous power factor shown in the view; RefreshFactors fills it with a 0..1
        /// CosPhi value from the Controller.
        /// </summary>
        private NumericInputValue _continuousPowerFactor;
        private NumericInputValue _maxPowerFactor;
        private NumericInputValue _continuousPowerSum;
        private NumericInputValue _maxPowerSum;
        /// <summary>
        /// Created once in the constructor and never replaced; RefreshSumValues only shows or hides
        /// it.
        /// </summary>
        private PowerGroupRegenerativeTooltipModel _totalRegenerativeTooltipModel;
        private string _continuousPowerFactorToolTip;
        private string _maxPowerFactorToolTip;
        private string _expanderHeader;
        private bool _groupSelectorEnabled;
        private Visibility _deleteButtonVisibility;
        private Visibility _addNewButtonVisibility;
        private Visibility _generalErrorMessageVisibility;
        private Visibility _paraxialErrorMessageVisibility;
        /// <summary>
        /// Per-group service controller; its events arrive for every group, so handlers filter on
        /// the sender id.
        /// </summary>
        private readonly IPowerGroupServiceController _powerGroupServiceController;
        /// <summary>
        /// Only ever assigned directly in RefreshGroupSelectorItems, followed by a single explicit
        /// change notification.
        /// </summary>
        private IList<GroupSelectorModel> _groupSelectorItems;
        /// <summary>
        /// Mirrors the integer value of the PowerCalculationMethod currently held by the
        /// Controller; -1 stands for no selection.
        /// </summary>
        private int _selectedPowerCalculationIndex;
        private bool _isPowerCalculationSelectable;
        private bool _isTotalRatingSelected;
        private ObservableCollection<PowerCalculationMethodInformation> _powerCalculationMethods;
        private bool _isParaxialCalculable;
        private double _detailsColumnWidth;

        public ICommand ContinuousPowerCheckedChangedCommand { get; set; }
        public ICommand MaxPowerCheckedChangedCommand { get; set; }

        public NumericInputValue ContinuousPowerFactor
        {
            get { return _continuousPowerFactor; }
            // Null inputs and inputs without a domain value are dropped, so the last valid factor
            // stays in place. Only a value that SetProperty accepts as a change is written to the
            // Controller. Because RefreshFactors assigns through this setter, a refreshed value
            // can also be written back this way.
            set
            {
                if (value is null)
                    return;

                if (!value.DomainValue.HasValue)
                    return;

                if (SetProperty(ref _continuousPowerFactor, value))
                {
                    Controller.SetContinuousPowerFactor(GroupId, value.DomainValue.Value);
                }
            }
        }

        public NumericInputValue MaxPowerFactor
        {
            get { return _maxPowerFactor; }
            // Follows the same rules as ContinuousPowerFactor: it ignores null or empty input and
            // forwards only changed values to the Controller under this GroupId.
            set
            {

                if (value is null)
                    return;

                if (!value.DomainValue.HasValue)
                    return;

                if (SetProperty(ref _maxPowerFactor, value))
                {
                    Controller.SetMaxPowerFactor(GroupId, value.DomainValue.Value);
                }
            }
        }

        public NumericInputValue ContinuousPowerSum
        {
            get { return _continuousPowerSum; }
            // Dereferences value without a null check, so callers pass a NumericInputValue object.
            // RefreshSumValues passes one with a null number when there is no sum, and that input
            // leaves the previous sum displayed.
            private set
            {
                if (!value.DomainValue.HasValue)
                    return;
                SetProperty(ref _continuousPowerSum, value);
            }
        }

        public NumericInputValue MaxPowerSum
        {
            get { return _maxPowerSum; }
            // Uses the same rule as ContinuousPowerSum: an input with no domain value keeps the
            // previous maximum sum.
            private set
            {
                if (!value.DomainValue.HasValue)
                    return;
                SetProperty(ref _maxPowerSum, value);
            }
        }

        public PowerGroupRegenerativeTooltipModel TotalRegenerativeTooltipModel
        {
            get { return _totalRegenerativeTooltipModel; }
            private set { SetProperty(ref _totalRegenerativeTooltipModel, value); }
        }

        public string ContinuousPowerFactorToolTip
        {
            get { return _continuousPowerFactorToolTip; }
            private set { SetProperty(ref _continuousPowerFactorToolTip, value); }
        }

        public string MaxPowerFactorToolTip
        {
            get { return _maxPowerFactorToolTip; }
            private set { SetProperty(ref _maxPowerFactorToolTip, value); }
        }

        public ICommand PowerAxisCheckedChangedCommand { get; set; }

        public double DetailsColumnWidth
        {
            get { return _detailsColumnWidth; }
            // The constructor sets this to 300.
            set { SetProperty(ref _detailsColumnWidth, value); }
        }

        public string ExpanderHeader
        {
            get { return _expanderHeader; }
            private set { SetProperty(ref _expanderHeader, value); }
        }

        public IList<GroupSelectorModel> GroupSelectorItems
        {
            get { return _groupSelectorItems; }
            private set { SetProperty(ref _groupSelectorItems, value); }
        }

        public bool GroupSelectorEnabled
        {
            get { return _groupSelectorEnabled; }
            private set { SetProperty(ref _groupSelectorEnabled, value); }
        }

        public Visibility DeleteButtonVisibility
        {
            get { return _deleteButtonVisibility; }
            // Set once in the constructor: only groups with an id above 0 show the delete button.
            private set { SetProperty(ref _deleteButtonVisibility, value); }
        }

        /// <summary>
        /// Visibility of the Add new button on this group
        /// In the uppermost group only the According to group selection option is availaable.
        /// </summary>
        public Visibility AddNewButtonVisibility
        {
            get { return _addNewButtonVisibility; }
            // Set once in the constructor: only GroupId 0 shows it.
            private set { SetProperty(ref _addNewButtonVisibility, value); }
        }

        public Visibility GeneralErrorMessageVisibility
        {
            get { return _generalErrorMessageVisibility; }
            private set { SetProperty(ref _generalErrorMessageVisibility, value); }
        }

        public Visibility ParaxialErrorMessageVisibility
        {
            get { return _paraxialErrorMessageVisibility; }
            // Visible only when paraxial rating is chosen but the service result reports it as not
            // calculable; Update computes it.
            private set {SetProperty(ref _paraxialErrorMessageVisibility, value); }
        }

        /// <summary>
        /// Zero-based group index; the expander header and group selector show it plus one.
        /// </summary>
        public int GroupId { get;}

        /// <summary>
        /// Gets the power calculation methods.
        /// </summary>
        public ObservableCollection<PowerCalculationMethodInformation> PowerCalculationMethods
        {
            get { return _powerCalculationMethods; }
            private set { SetProperty(ref _powerCalculationMethods, value); }
        }

        /// <summary>
        /// Gets or sets the selected power calculation index.
        /// </summary>
        public int SelectedPowerCalculationIndex
        {
            get { return _selectedPowerCalculationIndex; }
            // The value is used as a position in PowerCalculationMethods.
            // RefreshPowerCalculationMethod and Update set it from the enum's integer value, so
            // the list's positions have to line up with the enum values: TotalPowerRating at 0,
            // ParaxialRating at 1. The Controller is told only when the index really changes and
            // is not -1.
            set
            {
                if (SetProperty(ref _selectedPowerCalculationIndex, value) && _selectedPowerCalculationIndex > -1)
                {//if there is no available method the value will be -1 
                    //possible methods will be disabled than
                    PowerCalculationMethod calculationMethod = PowerCalculationMethods[_selectedPowerCalculationIndex].Method;
                    Controller.SetPowerCalculationMethod(GroupId, calculationMethod);
                }
            }
        }

        public bool IsPowerCalculationSelectable
        {
            get { return _isPowerCalculationSelectable; }
            // Update and RefreshPowerCalculationMethod set this true when paraxial rating is the
            // current method or when the service reports paraxial as calculable.
            set { SetProperty(ref _isPowerCalculationSelectable, value); }
        }

        public bool IsParaxialCalculable
        {
            get { return _isParaxialCalculable; }
            // Copied from the latest service result in Update; RefreshPowerCalculationMethod reads
            // it to decide if the method selector stays enabled.
            set { SetProperty(ref _isParaxialCalculable, value); }
        }

        public bool IsTotalRatingSelected
        {
            get { return _isTotalRatingSelected; }
            // Also drives InfoButtonToolTipDuration, the warning icon while the service runs, and
            // the paraxial error message.
            set { SetProperty(ref _isTotalRatingSelected, value); }
        }

        public int InfoButtonToolTipDuration
        {
            // Returns the shorter of two durations while total power rating is selected and the
            // longer one otherwise. No change notification is raised for it when
            // IsTotalRatingSelected changes.
            get
            {
                if (IsTotalRatingSelected)
                {
                    return 10000;
                }

                return 15000;
            }
        }

        /// <summary>
        /// Only builds state and does not subscribe to events or start the service; that waits for
        /// Initialize.
        /// </summary>
        public PowerGroupViewModel(string dcLinkId, int powerGroupId, PowerActionsController controller, IPowerGroupServiceController powerGroupServiceController, ISizerGlobalization sizerGlobalization)
            : base(dcLinkId,controller, sizerGlobalization)
        {
            GroupId = powerGroupId;
            _powerGroupServiceController = powerGroupServiceController;

            // Starts with an empty tooltip model; RefreshSumValues later shows or hides it in
            // place.
            TotalRegenerativeTooltipModel = new PowerGroupRegenerativeTooltipModel();

            // Both factor tooltips fill the translated range template with the label text, the
            // range 0 to 1 and an empty unit.
            BuildTooltip4ContinuousPowerFactor();
            BuildTooltip4MaxPowerFactor();
            BuildExpanderHeader();

            ContinuousPowerCheckedChangedCommand = new DelegateCommand<object>(ContinuousPowerCheckedChanged);
            MaxPowerCheckedChangedCommand = new DelegateCommand<object>(MaxPowerCheckedChanged);

            // Example: GroupId 0 gets the add button and no delete button; GroupId 2 gets the
            // delete button and no add button.
            DeleteButtonVisibility = GroupId > 0 ? Visibility.Visible : Visibility.Collapsed;
            AddNewButtonVisibility = GroupId == 0 ? Visibility.Visible : Visibility.Collapsed;

            DetailsColumnWidth = 300;

            // Fills the method list before anything can set SelectedPowerCalculationIndex, which
            // indexes into it.
            InitializeCalculationMethods();
            PowerAxisCheckedChangedCommand = new DelegateCommand<object>(PowerAxisCheckedChanged);
        }

        /// <summary>
        /// Resets all indicators, wires the event handlers, and only then starts this group's
        /// service. The order means early state and progress events from that start are not missed.
        /// Deinitialize undoes each subscription.
        /// </summary>
        public override void Initialize()
        {
            IsWarningIconVisible = false;
            ProgressVisible = false;
            BusyIndicatorIsVisible = false;
            IsErrorIconVisible = false;

            Controller.PowerCalculationMethodChanged += Controller_PowerCalculationMethodChanged;
            _powerGroupServiceController.ProgressChanged += _powerGroupServiceController_ProgressChanged;
            _powerGroupServiceController.StateChanged += _powerGroupServiceController_StateChanged;
            // Service events that follow carry the group id as sender, and IsUpdateNecessary
            // checks it against GroupId.
            _powerGroupServiceController.CreateAndInitService(GroupId);
           
            // Offers every group up to and including this one; RefreshGroupSelectorItems then
            // drops this group itself.
            RefreshGroupSelectorItems(Enumerable.Range(0, GroupId + 1));
        }

        /// <summary>
        /// Unsubscribes the same three handlers that Initialize attached and stops this group's
        /// service.
        /// </summary>
        public override void Deinitialize()
        {
            Controller.PowerCalculationMethodChanged -= Controller_PowerCalculationMethodChanged;
            _powerGroupServiceController.ProgressChanged -= _powerGroupServiceController_ProgressChanged;
            _powerGroupServiceController.StateChanged -= _powerGroupServiceController_StateChanged;
            _powerGroupServiceController.DeInitService(GroupId);
        }

        /// <summary>
        /// Service events are raised with the group id boxed as the sender. Any other sender type,
        /// or another group's id, is ignored.
        /// </summary>
        private bool IsUpdateNecessary(object sender)
        {
            if (sender is int id)
            {
                return id == GroupId;
            }
            return false;
        }

        /// <summary>
        /// Initializes the calculation methods.
        /// </summary>
        private void InitializeCalculationMethods()
        {
            //new oc is better then a forced setting the collection as an observablecollection can be set on view to update ui 
            PowerCalculationMethods = new ObservableCollection<PowerCalculationMethodInformation>(
                new List<PowerCalculationMethodInformation>
                {
                    new PowerCalculationMethodInformation("ID_DCLink_Power_Calculation_TotalPowerRating",
                        PowerCalculationMethod.TotalPowerRating),
                    new PowerCalculationMethodInformation(
                        "ID_DCLink_Power_Calculation_ParaxialRating", PowerCalculationMethod.ParaxialRating)
                });
        }

        //there is no handling if the event change raised other screens as the group power screen does not know anything of the mode
        internal void Controller_PowerCalculationMethodChanged(object sender, EventArgs e)
        {
            if (e is not PowerGroupChangedEventArgs eEssGroup)
                return;

            if (!eEssGroup.AffectedGroupIds.Contains(GroupId))
                return;

            RefreshPowerCalculationMethod();
        }

        /// <summary>
        /// Re-reads the method from the Controller and updates the selection, selectability and
        /// total-rating flag. Update applies the same logic, but this uses the IsParaxialCalculable
        /// value from the last service result instead of fetching a new one.
        /// </summary>
        private void RefreshPowerCalculationMethod()
        {
            PowerCalculationMethod calculationMethod = Controller.GetPowerCalculationMethod(GroupId);
            SelectedPowerCalculationIndex = (int) calculationMethod;
            IsPowerCalculationSelectable = (calculationMethod == PowerCalculationMethod.ParaxialRating)
                                           || IsParaxialCalculable;
            IsTotalRatingSelected = calculationMethod == PowerCalculationMethod.TotalPowerRating;
        }

        /// <summary>
        /// The caller passes ids that form a 0..n range containing GroupId. RemoveAt(GroupId) then
        /// removes this group's own entry by position. Example: GroupId 2 with ids 0,1,2 leaves
        /// entries for groups 0 and 1, labeled 1 and 2. For GroupId 0 the list ends up empty.
        /// </summary>
        internal void RefreshGroupSelectorItems(IEnumerable<int> groupIds)
        {
            _groupSelectorItems =
                groupIds.Select(BuildGroupSelectorModel)
                    .ToList();

            _groupSelectorItems.RemoveAt(GroupId);

            // Changes the enabled flag only on a real transition: a non-empty list enables the
            // selector, an empty list disables it.
            if (_groupSelectorItems.Any() && !_groupSelectorEnabled)
            {
                GroupSelectorEnabled = true;
            }
            else if (_groupSelectorItems.Count == 0 && _groupSelectorEnabled)
            {
                GroupSelectorEnabled = false;
            }

            // Raised explicitly because the backing field was assigned directly, bypassing
            // SetProperty.
            OnPropertyChanged(nameof(GroupSelectorItems));
        }

        private void _powerGroupServiceController_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!IsUpdateNecessary(sender))
                return;

            // Forwards the percentage from the service's progress event to the base view model's
            // progress display.
            CalculationProgress = e.ProgressPercentage;
        }

        private void _powerGroupServiceController_StateChanged(object sender, StateChangedEventArgs e)
        {
            if (!IsUpdateNecessary(sender))
                return;

            // Maps service states to indicators. Pending shows the busy indicator only. Running
            // shows progress and a warning icon when paraxial is selected. Failed hides everything
            // and clears the axis rows. Succeeded hides everything and rebuilds through Update.
            // Any other state leaves the indicators as they are.
            switch (e.State)
            {
                case SearchServiceState.Pending:
                    ProgressVisible = false;
                    BusyIndicatorIsVisible = true;
                    break;
                case SearchServiceState.ServiceIsRunning:
                    ProgressVisible = true;
                    BusyIndicatorIsVisible = false;
                    IsWarningIconVisible = !IsTotalRatingSelected;
                    break;
                case SearchServiceState.ServiceFailed:
                    ProgressVisible = false;
                    BusyIndicatorIsVisible = false;
                    IsWarningIconVisible = false;
                    ClearWhenFailed(); //there is no interface that contains the view element with the error message 
                    break;
                case SearchServiceState.ServiceSucceeded:
                    ProgressVisible = false;
                    BusyIndicatorIsVisible = false;
                    IsWarningIconVisible = false;
                    Update();
                    break;
            }
        }

        private void ClearWhenFailed()
        {
            // Empties the axis rows so no stale data stays on screen after the service fails.
            AxisList.Clear();
        }

        /// <summary>
        /// Rebuilds the view from the service result for this GroupId. Axis rows, factors and sums
        /// are filled in only when no error is shown; otherwise the list stays empty. The AxisList
        /// notification is raised after either path.
        /// </summary>
        internal void Update()
        {
            _axisList.Clear();
            
            GetPowerGroupDataResult serviceResult = _powerGroupServiceController.GetServiceResult(GroupId);
            // Stored before the method flags below, which depend on it.
            IsParaxialCalculable = serviceResult.IsParaxialCalculable;
            
            PowerCalculationMethod calculationMethod = Controller.GetPowerCalculationMethod(GroupId);
            SelectedPowerCalculationIndex = (int) calculationMethod;
            IsPowerCalculationSelectable = (calculationMethod == PowerCalculationMethod.ParaxialRating)
                                           || IsParaxialCalculable;
            IsTotalRatingSelected = calculationMethod == PowerCalculationMethod.TotalPowerRating;

            // The general error depends on Controller-level validation and on whether any axis has
            // valid power data.
            GeneralErrorMessageVisibility = DetermineGeneralErrorVisibility(
                serviceResult.AxisData.Select(x => x.PowerData));
            // Example: with ParaxialRating selected and IsParaxialCalculable false, this is
            // Visible and the error icon turns on.
            ParaxialErrorMessageVisibility = !IsTotalRatingSelected && !IsParaxialCalculable
                ? Visibility.Visible
                : Visibility.Collapsed;

            IsErrorIconVisible = GeneralErrorMessageVisibility == Visibility.Visible ||
                                 ParaxialErrorMessageVisibility == Visibility.Visible;

            // Either error message suppresses the axis list, factors and sums.
            if (!IsErrorIconVisible)
            {
                AddAxesToAxisList(serviceResult);
            }
            
            OnPropertyChanged(nameof(AxisList));
        }

        /// <summary>
        /// Shows the error when the assignment validation is Unknown. It is also shown when the
        /// calculated-power validation is Unknown and no axis has valid data. All returns true on
        /// an empty sequence, so a group with no axes counts as all invalid in the second case.
        /// </summary>
        private Visibility DetermineGeneralErrorVisibility(IEnumerable<PowerData> powerData)
        {
            bool genericGroupErrorWithoutParaxialCase =
                Controller.GetAssignmentValidationResult() == ValidationResult.Unknown;
            bool genericGroupErrorParaxialCase =
                Controller.GetCalculatedPowerValidationResult() == ValidationResult.Unknown
                && powerData.All(x => !x.IsValid);

            if (genericGroupErrorWithoutParaxialCase || genericGroupErrorParaxialCase)
                return Visibility.Visible;

            return Visibility.Collapsed;
        }

        private void BuildTooltip4ContinuousPowerFactor()
        {
            // The template is filled with the invariant culture, so the 0 and 1 limits are
            // formatted culture-independently; only the texts are translated.
            string format = SizerGlobalization.GetTranslatedText("ID_Tooltip_Range_Template",
                SizerGlobalization.GetCurrentCulture(), true);
            ContinuousPowerFactorToolTip = string.Format(CultureInfo.InvariantCulture, format,
                    SizerGlobalization.GetTranslatedText("Sizer_ID_DCLink_Power_MeanPowerFactor_LabelText", SizerGlobalization.GetCurrentCulture(), true),
                    0d, //Min
                    1d, //Max
                    string.Empty); //Unit
        }

        private void BuildTooltip4MaxPowerFactor()
        {
            string format = SizerGlobalization.GetTranslatedText("ID_Tooltip_Range_Template",
                SizerGlobalization.GetCurrentCulture(), true);
            MaxPowerFactorToolTip = string.Format(CultureInfo.InvariantCulture, format,
                    SizerGlobalization.GetTranslatedText("ID_DCLink_Power_MaxPowerFactor_LabelText", SizerGlobalization.GetCurrentCulture(), true),
                    0d, //Min
                    1d, //Max
                    string.Empty); //Unit
        }

        /// <summary>
        /// Uses the same translated group label as the selector entries, numbered from one: GroupId
        /// 0 gives header number 1.
        /// </summary>
        private void BuildExpanderHeader()
        {
            string format = SizerGlobalization.GetTranslatedText("ID_DCLink_Power_PowerGroup",
                SizerGlobalization.GetCurrentCulture(), true);
            ExpanderHeader = string.Format(format, GroupId + 1);
        }

        /// <summary>
        /// Pairs the zero-based id used for selection with a display name numbered from one; index
        /// 1 yields the name for group 2.
        /// </summary>
        private GroupSelectorModel BuildGroupSelectorModel(int index)
        {
            string format = SizerGlobalization.GetTranslatedText("ID_DCLink_Power_PowerGroup", SizerGlobalization.GetCurrentCulture(), true);

            string groupName = string.Format(format, index + 1);

            return new GroupSelectorModel(index, groupName);
        }

        /// <summary>
        /// Expects a (string axisId, bool isChecked) tuple from the view; any other parameter is
        /// ignored. Checking adds the axis's continuous power to the Controller's calculation, and
        /// unchecking removes it.
        /// </summary>
        internal void ContinuousPowerCheckedChanged(object parameter)
        {
            if (parameter is not (string axisId, bool isChecked))
                return;

            if (isChecked)
            {
                Controller.AddContinuousPowerToCalculation(axisId);
            }
            else
            {
                Controller.RemoveContinuousPowerFromCalculation(axisId);
            }
        }

        /// <summary>
        /// Works like ContinuousPowerCheckedChanged but toggles the axis's maximum power in the
        /// Controller's calculation.
        /// </summary>
        internal void MaxPowerCheckedChanged(object parameter)
        {
            if (parameter is not (string axisId, bool isChecked))
                return;

            if (isChecked)
            {
                Controller.AddMaxPowerToCalculation(axisId);
            }
            else
            {
                Controller.RemoveMaxPowerFromCalculation(axisId);
            }
        }

        /// <summary>
        /// Throws when the Controller has no factors for this group, so it is only called after the
        /// service succeeded for a known group. Both factors are wrapped as CosPhi values limited
        /// to 0..1 and assigned through their public setters.
        /// </summary>
        internal void RefreshFactors()
        {
            PowerFactors factors = Controller.GetPowerFactorsByGroupId(GroupId);

            if (factors is null)
            {
                throw new InvalidOperationException($"factor is missing in {GroupId} group ID");
            }

            ContinuousPowerFactor = new NumericInputValue(
                factors.ContinuousPowerFactor,
                UnitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.CosPhi),
                UnitGroupId.CosPhi, 0, 1);
            
            MaxPowerFactor = new NumericInputValue(
                factors.MaxPowerFactor,
                UnitGroupInfo.GetDefaultUnit4Ui(UnitGroupId.CosPhi), UnitGroupId.CosPhi, 0, 1);
        }

        /// <summary>
        /// A null sum hides the regenerative tooltip and blanks both sums. The sums keep their
        /// previous values, because the private setters skip inputs without a domain value.
        /// </summary>
        internal void RefreshSumValues(CalculatedPowerValues groupSum)
        {
            if (groupSum is null)
            {
                TotalRegenerativeTooltipModel.Hide();
                ContinuousPowerSum = new NumericInputValue(null, UnitGroupId.Power);
                MaxPowerSum = new NumericInputValue(null, UnitGroupId.Power);
                return;
            }

            // The tooltip is hidden when it was showing and both regenerative values are now zero.
            // It is shown, with refreshed values, when either value is above zero. In any other
            // case, such as both zero while already hidden, it is left unchanged.
            if (TotalRegenerativeTooltipModel.ShowTooltip
                      && Siemens.Sizer.Significance.Compare.Double.IsEqual(groupSum.RegenerativeContinuousPower, 0)
                     && Siemens.Sizer.Significance.Compare.Double.IsEqual(groupSum.RegenerativeMaxPower, 0))
            {
                TotalRegenerativeTooltipModel.Hide();
            }
            else if (Siemens.Sizer.Significance.Compare.Double.IsGreater(groupSum.RegenerativeContinuousPower, 0)
                     || Siemens.Sizer.Significance.Compare.Double.IsGreater(groupSum.RegenerativeMaxPower, 0))
            {
                CultureInfo currentCulture = SizerGlobalization.GetCurrentCulture();

                NumericOutputValue continuousPower = GetValueWithSignificance(groupSum.RegenerativeContinuousPower, currentCulture);
                NumericOutputValue peakPower = GetValueWithSignificance(groupSum.RegenerativeMaxPower, currentCulture);

                TotalRegenerativeTooltipModel.Show(continuousPower, peakPower);
            }
            
            // The sums arrive in kilowatts and are converted to watts before display; for example,
            // 2.5 kW becomes 2500 W.
            double sumContinuousPowerInKilowatt = groupSum.ContinuousPower;
            double sumMaxPowerInKilowatt = groupSum.MaxPower;
            double sumContinuousPowerInWatt = _unitConverter.Convert(sumContinuousPowerInKilowatt, UnitId.Kilowatt, UnitId.Watt);
            double sumMaxPowerInWatt = _unitConverter.Convert(sumMaxPowerInKilowatt, UnitId.Kilowatt, UnitId.Watt);

            ContinuousPowerSum = new NumericInputValue(new SZDouble(sumContinuousPowerInWatt, 3), UnitGroupId.Power);
            MaxPowerSum = new NumericInputValue(new SZDouble(sumMaxPowerInWatt, 3), UnitGroupId.Power);
        }

        /// <summary>
        /// The chart limits come from the curve points of every axis, so all rows share one Y
        /// scale. Factors and sums are refreshed only after the rows are added, which ties them to
        /// the same successful result.
        /// </summary>
        private void AddAxesToAxisList(GetPowerGroupDataResult serviceResult)
        {
            IEnumerable<PowerGroupAxisInfo> axes = serviceResult.AxisData;
            double maxCurveValueInKilowatt = 0;
            double minCurveValueInKilowatt = 0;
            bool showRegenerativeMaxPowerInfo = false;

            // With no axes, or axes without curve points, both limits stay 0 and the regenerative
            // info flag stays false.
            if (serviceResult.AxisData.Any())
            {
                List<CurvePoint2D> allCurves = serviceResult.AxisData.SelectMany(x => x.PowerCurve).ToList();

                if (allCurves.Any())
                {
                    maxCurveValueInKilowatt = allCurves.Max(currentCurve => currentCurve.Y);
                    minCurveValueInKilowatt = allCurves.Min(currentCurve => currentCurve.Y);
                    // Spreads a flat range so the chart has height. Example: all points at 4000
                    // gives a minimum of 2000, and all at -4000 gives -8000. All points at 0 stay
                    // at 0, because Math.Sign returns 0 and 0 * 2 is 0.
                    if (Siemens.Sizer.Significance.Compare.Double.IsEqual(maxCurveValueInKilowatt, minCurveValueInKilowatt))
                    {
                        minCurveValueInKilowatt = Math.Sign(minCurveValueInKilowatt) == 1
                            ? minCurveValueInKilowatt / 2
                            : minCurveValueInKilowatt * 2;
                    }
                }

                IEnumerable<PowerData> powerData = serviceResult.AxisData.Select(x => x.PowerData);
                IEnumerable<string> allSelection = Controller.GetAllPowerSelection();
                // One flag is shared by every row: it is true when any selected axis has an
                // emergency maximum power above zero.
                showRegenerativeMaxPowerInfo =
                    powerData.Any(x => allSelection.Contains(x.AxisId) && x.CalculatedPowerValues?.EmergencyMaxPower != null && Siemens.Sizer.Significance.Compare.Double.IsGreater(x.CalculatedPowerValues.EmergencyMaxPower.Value, 0));
            }

            foreach (PowerGroupAxisInfo axisInfo in axes)
            {
                AxisListItemViewModel axisListItemViewModel = BuildAxisListItemViewModel(axisInfo,
                    serviceResult.IsParaxialCalculable, maxCurveValueInKilowatt, minCurveValueInKilowatt,
                    showRegenerativeMaxPowerInfo);
                
                _axisList.Add(axisListItemViewModel);
            }

            RefreshFactors();
            RefreshSumValues(serviceResult.PowerValues);
        }

        /// <summary>
        /// Builds one row from the axis data, the Controller's current checkbox choices and the
        /// shared chart limits. It reads the selection state per axis id from the Controller
        /// instead of keeping it in this view model.
        /// </summary>
        private AxisListItemViewModel BuildAxisListItemViewModel(PowerGroupAxisInfo axisInfo,
            bool isParaxialCalculable,
            double chartMax,
            double chartMin,
            bool showRegenerativeMaxPowerInfo)
        {
            CultureInfo culture = SizerGlobalization.GetCurrentCulture();
            bool powerAxisIsmaxPowerChecked = Controller.MaxPowerIsSelectedForCalculation(axisInfo.AxisId);
            bool powerAxisIsContinuousPowerChecked = Controller.ContinuousPowerIsSelectedForCalculation(axisInfo.AxisId);
            string motorOrderNumber = Controller.GetMotorOrderNumberByAxisId(axisInfo.AxisId);

            // Checkboxes show as checked only for valid power data; IsPowerAxisChecked requires
            // both max and continuous power to be selected. A row with an empty AxisId is the sum
            // row: it gets the translated sum label and no checkbox.
            AxisListItemViewModel result = new(SizerGlobalization, culture)
            {
                AxisId = axisInfo.AxisId,
                IsPowerSelectionEnabled = axisInfo.PowerData.IsValid,
                IsMaxPowerChecked = axisInfo.PowerData.IsValid && powerAxisIsmaxPowerChecked, 
                IsContinuousPowerChecked = axisInfo.PowerData.IsValid && powerAxisIsContinuousPowerChecked, 
                IsPowerAxisChecked = axisInfo.PowerData.IsValid && powerAxisIsmaxPowerChecked && powerAxisIsContinuousPowerChecked,
                AxisName =
                    string.IsNullOrEmpty(axisInfo.AxisId)
                        ? SizerGlobalization.GetTranslatedText("ID_DCLink_Power_Sum", SizerGlobalization.GetCurrentCulture(),
                            true)
                        : axisInfo.AxisName, 
                IsCheckboxVisible = !string.IsNullOrEmpty(axisInfo.AxisId)
            };

            // Curves are attached only when paraxial calculation is possible; otherwise the row
            // has no chart series.
            if (isParaxialCalculable)
            {
                result.Curves = new ObservableCollection<PointSeries>(CreateSeries(axisInfo.PowerCurve));
            }

            // Limits are divided by 1000 and rounded to three significant digits; for example,
            // 12345 becomes 12.3. This matches the /1000 that CreateSeries applies to the points.
            // The double.MaxValue and double.MinValue special cases map to 1 and -1.
            result.ChartMaxY =
                Significance.RoundToSigDigits(
                    Siemens.Sizer.Significance.Compare.Double.IsEqual(chartMax, double.MaxValue) ? 1 : chartMax / 1000d, 3).Item1;
            result.ChartMinY =
                Significance.RoundToSigDigits(
                    Siemens.Sizer.Significance.Compare.Double.IsEqual(chartMin, double.MinValue) ? -1 : chartMin / 1000d, 3).Item1;

            // Every power value may be null when the axis has no calculated values; each one is
            // formatted the same way with the current culture.
            result.ContinuousPower = GetValueWithSignificance(axisInfo.PowerData.CalculatedPowerValues?.ContinuousPower,
                culture);
            result.MaxPower = GetValueWithSignificance(axisInfo.PowerData.CalculatedPowerValues?.MaxPower, culture);
            result.RegenerativeContinuousPower =
                GetValueWithSignificance(axisInfo.PowerData.CalculatedPowerValues?.RegenerativeContinuousPower,
                    culture);
            result.RegenerativeMaxPower =
                GetValueWithSignificance(axisInfo.PowerData.CalculatedPowerValues?.RegenerativeMaxPower, culture);
            result.EmergencyMaxPower =
                GetValueWithSignificance(axisInfo.PowerData.CalculatedPowerValues?.EmergencyMaxPower, culture);
            result.MaxInfeedPowerRampUp =
                GetValueWithSignificance(axisInfo.PowerData.CalculatedPowerValues?.MaxRampUpInfeedPower, culture);
            result.MaxInfeedPowerRampDown =
                GetValueWithSignificance(axisInfo.PowerData.CalculatedPowerValues?.MaxRampDownInfeedPower, culture);
            result.ContinuousMechanicalPower =
                GetValueWithSignificance(axisInfo.PowerData.CalculatedPowerValues?.ContinuousMechanicalPower,
                    culture);
            result.MotorOrderNumber = motorOrderNumber;

            // The details pane is hidden only when all four of continuous, max, regenerative
            // continuous and regenerative max power are null.
            result.IsDetailsPaneVisibile = !(axisInfo.PowerData.CalculatedPowerValues?.ContinuousPower == null &&
                                             axisInfo.PowerData.CalculatedPowerValues?.MaxPower == null &&
                                             axisInfo.PowerData.CalculatedPowerValues?.RegenerativeContinuousPower == null &&
                                             axisInfo.PowerData.CalculatedPowerValues?.RegenerativeMaxPower == null);

            // Carries a text id rather than translated text, or an empty string when the info does
            // not apply.
            result.RegenerativeMaxPowerInfo = showRegenerativeMaxPowerInfo ? "ID_DcLink_MaxRegenerativePower_Info" : string.Empty;

            // A cycle time is shown only for data that is valid and valid for paraxial
            // calculation; otherwise a null value falls back to the not-available text id.
            if (axisInfo.PowerData.IsValid && axisInfo.PowerData.IsValidForParaxialCalculation)
            {
                result.CycleTime = new NumericOutputValue(axisInfo.PowerData.CycleTime, UnitGroupId.Time, "ID_NotAvailable");
            }
            else
            {
                result.CycleTime = new NumericOutputValue((double?)null, UnitGroupId.Time, "ID_NotAvailable");
            }
            
            return result;
        }

        /// <summary>
        /// Takes the same (string axisId, bool isChecked) tuple as the other checkbox commands. It
        /// adds or removes the whole axis in the Controller's calculation, not just one of its
        /// power values.
        /// </summary>
        private void PowerAxisCheckedChanged(object parameter)
        {
            if (parameter is not (string axisId, bool isChecked))
                return;

            if (isChecked)
            {
                Controller.AddPowerAxisToCalculation(axisId);
            }
            else
            {
                Controller.RemovePowerAxisFromCalculation(axisId);
            }
        }

        /// <summary>
        /// Turns curve points into a single series with Y divided by 1000, which puts it on the
        /// scale of the ChartMaxY and ChartMinY limits. A null input throws, but an empty input
        /// yields a series with no points.
        /// </summary>
        public static IList<PointSeries> CreateSeries(IEnumerable<CurvePoint2D> powerPoints)
        {
            List<PointSeries> series = new();
            List<DataPoint> points = new();

            if (powerPoints == null)
            {
                throw new ArgumentNullException("powerPoints");
            }

            foreach (CurvePoint2D currentPowerPoint in powerPoints)
            {
                points.Add(new DataPoint(currentPowerPoint.X, currentPowerPoint.Y / 1000));
            }

            PointSeries pSeries = new PointSeries()
            {
                IsVisible = true,
			    AssociatedAxis = "Y0",
                Points = points
            };

            // The id and kind strings are keys read by the chart control; the series is bound to
            // axis Y0.
            pSeries.Id = "ID_Chart_PInKiloWatts";
            pSeries.Kind = "GreenConnected2";
            pSeries.AssociatedAxis = "Y0";

            series.Add(pSeries);

            return series;
        }
    }
}
