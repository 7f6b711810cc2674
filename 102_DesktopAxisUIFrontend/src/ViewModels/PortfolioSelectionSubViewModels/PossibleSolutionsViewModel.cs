/*
 * Shows three lists of candidate series (gearbox, motor and frequency converter) for a portfolio,
 * keeps the "select all" toggles and a warning flag in step with the user's choices, and opens a
 * gearbox comparison popup. Data comes from the possible-solutions controller. When it raises
 * PossibleSolutionsChanged, each list is rebuilt as item view models and handlers are moved from
 * the old lists to the new ones. Item property changes reach ItemListChanged. Highlighting an item
 * marks matching series in the other lists as recommended, and selecting an item is saved back
 * through the controller. Initialize must run before the lists react to anything, and Deinitialize
 * detaches them again.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.UI.Backend.PortfolioControllers;
using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Desktop.Common.UI.Frontend;
using Shared.Axis.ApplicationServices.SS_GetGearboxDataForCompare;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels
{
    /// <summary>
    /// Exposes the bindable lists, toggles and commands for the possible-solutions part of
    /// portfolio selection.
    /// </summary>
    public class PossibleSolutionsViewModel : BindableBase, IViewModel
    {
        private readonly IPossibleSolutionsController _possibleSolutionsController;
        private readonly ISizerPluginPopUpService _pluginPopupService;
        private BindingList<PossibleSolutionItemViewModel> _gearboxSeries;
        private BindingList<PossibleSolutionItemViewModel> _motorSeries;
        private BindingList<PossibleSolutionItemViewModel> _frequencyConverterSeries;

        private bool _selectAllSuitableGearboxSeries;
        private bool _selectAllSuitableMotorSeries;
        private bool _selectAllSuitableFCSeries;
        /// <summary>
        /// True while the comparison popup is open; the compare command's can-execute predicate
        /// reads it.
        /// </summary>
        private bool _isCalculatorActive;
        /// <summary>
        /// Remembers which series family was last touched by a highlight or a select-all toggle. It
        /// chooses the recommendation direction and tags saved selections.
        /// </summary>
        private SeriesFilterType _seriesFilterType;

        private readonly ISS_GetGearboxDataForCompare _gearCompareService;
        private bool _isComparable;

        public PossibleSolutionsViewModel(IPossibleSolutionsController possibleSolutionsController, ISizerPluginPopUpService pluginPopupService, ISS_GetGearboxDataForCompare gearCompareService, IFeatureToggleState featureToggleState, ISizerGlobalization globalization)
        {
            _possibleSolutionsController = possibleSolutionsController;
            _pluginPopupService = pluginPopupService;
            GearboxSeries = new BindingList<PossibleSolutionItemViewModel>();
            MotorSeries = new BindingList<PossibleSolutionItemViewModel>();
            FrequencyConverterSeries = new BindingList<PossibleSolutionItemViewModel>();

            // The command can only execute while no comparison popup is open.
            OpenCompareDialogCommand = new DelegateCommand(OnOpenCompareDialog, () => !_isCalculatorActive);
            _gearCompareService = gearCompareService;
            Globalization = globalization;
            // The initial comparability comes from the controller's current gearbox;
            // OnGearPortfolioChanged refreshes it later.
            IsComparable = _possibleSolutionsController.GearboxForPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotor;
        }

        /// <summary>
        /// Gathers the series ids of every gearbox list item, selected or not, and shows them in a
        /// large comparison popup. Closing the popup deinitializes its view model and allows the
        /// command again.
        /// </summary>
        private void OnOpenCompareDialog()
        {
            _isCalculatorActive = true;

            // Ids are appended list item by list item; duplicates across items are kept.
            List<int> allSeries = [];
            foreach (PossibleSolutionItemViewModel gearboxSeriesItem in GearboxSeries)
            {
                allSeries.AddRange(gearboxSeriesItem.SeriesIds);
            }

            var viewModel = new CompareGearboxesDialogViewModel(allSeries, _gearCompareService);
            viewModel.Initialize();
            _pluginPopupService.Show(new SizerPopupDefinition
            {
                TitleTextId = "ID_PortfolioSelection_Gearboxcompare_Title",
                Content = viewModel,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                Size = SizerPopUpSize.Large,
                CloseCommand = new DelegateCommand(() =>
                {
                    viewModel.Deinitialize();
                    _isCalculatorActive = false;
                })
            });
        }

        public ICommand OpenCompareDialogCommand { get; }

        public bool ShowWarningIcon
        {
            // && binds tighter than ||, so this is true when the gearbox list is non-empty with
            // nothing selected, or when no motor or no converter is selected. An empty motor list
            // alone makes it true.
            get { return GearboxSeries.Any() && !GearboxSeries.Any(gbs => gbs.IsSelected) || !MotorSeries.Any(ms => ms.IsSelected) || !FrequencyConverterSeries.Any(fcs => fcs.IsSelected); }
        }

        public bool SelectAllSuitableGearboxSeries
        {
            get => _selectAllSuitableGearboxSeries;
            set
            {
                // SetProperty returns false when the value is unchanged, so repeating a value
                // never reaches the controller.
                if (!SetProperty(ref _selectAllSuitableGearboxSeries, value))
                {
                    return;
                }
                // The family is recorded before the controller call so that later selection saves
                // and highlights use it.
                _seriesFilterType = SeriesFilterType.FilterByGearboxSeries;
                _possibleSolutionsController.SetAllGearboxSeriesInformation(value);
                OnPropertyChanged(nameof(ShowWarningIcon));
            }
        }

        public bool SelectAllSuitableMotorSeries
        {
            get => _selectAllSuitableMotorSeries;
            set
            {
                if (!SetProperty(ref _selectAllSuitableMotorSeries, value))
                {
                    return;
                }
                _seriesFilterType = SeriesFilterType.FilterByMotorSeries;
                _possibleSolutionsController.SetAllMotorSeriesInformation(value);
                OnPropertyChanged(nameof(ShowWarningIcon));
            }
        }

        public bool SelectAllSuitableFCSeries
        {
            get => _selectAllSuitableFCSeries;
            set
            {
                if (!SetProperty(ref _selectAllSuitableFCSeries, value))
                {
                    return;
                }
                _seriesFilterType = SeriesFilterType.FilterByFreqConvSeries;
                _possibleSolutionsController.SetAllFreqConverterSeriesInformation(value);
                OnPropertyChanged(nameof(ShowWarningIcon));
            }
        }

        public BindingList<PossibleSolutionItemViewModel> GearboxSeries
        {
            get { return _gearboxSeries; }
            private set { SetProperty(ref _gearboxSeries, value); }
        }

        public BindingList<PossibleSolutionItemViewModel> MotorSeries
        {
            get { return _motorSeries; }
            private set { SetProperty(ref _motorSeries, value); }
        }

        public BindingList<PossibleSolutionItemViewModel> FrequencyConverterSeries
        {
            get { return _frequencyConverterSeries; }
            private set { SetProperty(ref _frequencyConverterSeries, value); }
        }

        public string ModuleTitle
        {
            // Returns a text id rather than display text: the converter title for single axis, the
            // motor-module title for multi axis.
            get { return !_possibleSolutionsController.IsMultiAxis ? "ID_PortfolioSelection_FrequencyConverterSeries" : "ID_PortfolioSelection_MotorModuleSeries"; }
        }

        public bool IsComparable
        {
            get => _isComparable;
            set
            {
                SetProperty(ref _isComparable, value);
            }
        }

        public ISizerGlobalization Globalization { get; }

        /// <summary>
        /// Handlers go on before the controller initializes, so a PossibleSolutionsChanged raised
        /// during its initialization already rebuilds the lists.
        /// </summary>
        public void Initialize()
        {
            EnableSubscriptions();
            _possibleSolutionsController.Initialize();
            _possibleSolutionsController.GearPortfolioChanged += OnGearPortfolioChanged;
        }


        public void Deinitialize()
        {
            DisableSubscriptions();
            _possibleSolutionsController.GearPortfolioChanged -= OnGearPortfolioChanged;
            _possibleSolutionsController.Deinitialize();
        }

        /// <summary>
        /// Only a sender of the concrete controller type updates IsComparable; any other sender is
        /// ignored.
        /// </summary>
        private void OnGearPortfolioChanged(object sender, EventArgs e)
        {
            if (sender is not PossibleSolutionsController possibleSolutionsController)
            {
                return;
            }
            IsComparable = possibleSolutionsController.GearboxForPortfolio.MotorTypeIsPlanetaryDirectGearBoxMotor;
        }

        /// <summary>
        /// Attaches to whichever list instances the properties currently hold, so it must run again
        /// after the lists are replaced.
        /// </summary>
        private void EnableSubscriptions()
        {
            GearboxSeries.ListChanged += ItemListChanged;
            MotorSeries.ListChanged += ItemListChanged;
            FrequencyConverterSeries.ListChanged += ItemListChanged;
            _possibleSolutionsController.PossibleSolutionsChanged += OnPossibleSolutionsChanged;
            _possibleSolutionsController.GearPortfolioChanged += OnGearPortfolioChanged;
        }

        /// <summary>
        /// Detaches from the current list instances and then clears IsRecommendable on their items.
        /// Handlers are removed first, so these writes do not reach ItemListChanged.
        /// </summary>
        private void DisableSubscriptions()
        {
            GearboxSeries.ListChanged -= ItemListChanged;
            MotorSeries.ListChanged -= ItemListChanged;
            FrequencyConverterSeries.ListChanged -= ItemListChanged;
            _possibleSolutionsController.PossibleSolutionsChanged -= OnPossibleSolutionsChanged;
            _possibleSolutionsController.GearPortfolioChanged -= OnGearPortfolioChanged;

            GearboxSeries.ToList().ForEach(gb => gb.IsRecommendable = false);
            MotorSeries.ToList().ForEach(m => m.IsRecommendable = false);
            FrequencyConverterSeries.ToList().ForEach(fc => fc.IsRecommendable = false);
        }

        private void ItemListChanged(object sender, ListChangedEventArgs e)
        {
            // IsRecommended changes come from Highliter's own writes; ignoring them stops a
            // highlight from reacting to the recommendations it produced.
            if (sender is not BindingList<PossibleSolutionItemViewModel> solutionsItems || e.PropertyDescriptor.DisplayName == "IsRecommended")
            {
                return;
            }

            // The sending list decides the filter family, and that family sets which other lists
            // SetRecommendation updates.
            if (e.PropertyDescriptor.DisplayName == "IsHighLighted")
            {
                if (sender == GearboxSeries)
                {
                    _seriesFilterType = SeriesFilterType.FilterByGearboxSeries;
                }
                else if (sender == MotorSeries)
                {
                    _seriesFilterType = SeriesFilterType.FilterByMotorSeries;
                }
                else if (sender == FrequencyConverterSeries)
                {
                    _seriesFilterType = SeriesFilterType.FilterByFreqConvSeries;
                }

                // NewIndex is the position of the changed item within the sending list.
                SetRecommendation(solutionsItems[e.NewIndex]);
            }
            else if (e.PropertyDescriptor.DisplayName == "IsSelected")
            {
                // The save is tagged with the family last set by a highlight or select-all toggle,
                // together with the changed item as a possible option.
                _possibleSolutionsController.SaveUserSelectedPossibleSolutions(_seriesFilterType, solutionsItems[e.NewIndex].ToPossibleOption());
            }
        }

        /// <summary>
        /// Motor highlights update both the converter and gearbox lists. Converter highlights
        /// update only motors, and gearbox highlights update only motors. Matching is by series
        /// name against the controller's combination tables.
        /// </summary>
        private void SetRecommendation(PossibleSolutionItemViewModel highLightedElement)
        {
            switch (_seriesFilterType)
            {
                case SeriesFilterType.FilterByMotorSeries:
                    var recommendedFreqConvs =
                        _possibleSolutionsController.CombinationsMotorFreqConv.Where(comb => comb.MotorSeriesName == highLightedElement.Name);
                    Highliter(highLightedElement, FrequencyConverterSeries, item => recommendedFreqConvs.Any(fc => fc.FreqConvSeriesName == item.Name));

                    var recommendedGearBoxes =
                        _possibleSolutionsController.CombinationsMotorGearbox.Where(comb => comb.MotorSeriesName == highLightedElement.Name);
                    Highliter(highLightedElement, GearboxSeries, item => recommendedGearBoxes.Any(gb => gb.GearboxSeriesName == item.Name));
                    break;

                case SeriesFilterType.FilterByFreqConvSeries:
                    var recommendedMotorsFC =
                        _possibleSolutionsController.CombinationsMotorFreqConv.Where(comb => comb.FreqConvSeriesName == highLightedElement.Name);
                    Highliter(highLightedElement, MotorSeries, item => recommendedMotorsFC.Any(m => m.MotorSeriesName == item.Name));
                    break;

                // Covers gearbox highlighting and any other filter value.
                default:
                    var recommendedMotorsGB =
                        _possibleSolutionsController.CombinationsMotorGearbox.Where(comb => comb.GearboxSeriesName == highLightedElement.Name);
                    Highliter(highLightedElement, MotorSeries, item => recommendedMotorsGB.Any(m => m.MotorSeriesName == item.Name));
                    break;
            }
        }

        /// <summary>
        /// Sets IsRecommended on every item in the target list. Matching items follow the
        /// highlighted item's state, so un-highlighting clears them, and non-matching items always
        /// become false. Example: if motor M1 is combined with F1 and F2, highlighting M1 marks F1
        /// and F2 and clears F3; un-highlighting marks none.
        /// </summary>
        private static void Highliter(PossibleSolutionItemViewModel highLightedElement, BindingList<PossibleSolutionItemViewModel> items, Predicate<PossibleSolutionItemViewModel> matchingPredicate)
        {
            foreach (PossibleSolutionItemViewModel item in items)
            {
                if (matchingPredicate.Invoke(item))
                {
                    item.IsRecommended = highLightedElement.IsHighLighted;
                }
                else
                {
                    item.IsRecommended = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds all three lists from the controller data. Handlers are detached from the old
        /// lists and attached to the new ones, so each list has exactly one set of handlers.
        /// </summary>
        private void OnPossibleSolutionsChanged(object sender, EventArgs e)
        {
            DisableSubscriptions();

            GearboxSeries = new BindingList<PossibleSolutionItemViewModel>(_possibleSolutionsController.GearboxSeriesInformations
                .Select(gb => new PossibleSolutionItemViewModel(gb, UnitGroupId.Ratio, UnitId.PlainDimensionLess, true, true)).OrderBy(gb => gb.ProductOrder).ToList());

            // LINQ OrderBy is stable, so the final ProductOrder sort keeps the earlier order by
            // first series id as a tie-breaker. A series without ids sorts as 0.
            MotorSeries = new BindingList<PossibleSolutionItemViewModel>(_possibleSolutionsController.MotorSeriesInformations.OrderBy(motor => motor.SeriesIds.Count > 0 ? motor.SeriesIds[0] : 0)
                .Select(m => new PossibleSolutionItemViewModel(m, UnitGroupId.Current, UnitId.A, false, false)).OrderBy(m => m.ProductOrder).ToList());

            FrequencyConverterSeries = new BindingList<PossibleSolutionItemViewModel>(_possibleSolutionsController.FreqConverterSeriesInformations.OrderBy(freqConv => freqConv.Name)
                .Select(fc => new PossibleSolutionItemViewModel(fc, UnitGroupId.Current, UnitId.A, false, true)).OrderBy(fc => fc.ProductOrder).ToList());

            // Replacing the lists does not notify these computed properties, so they are raised by
            // hand.
            OnPropertyChanged(nameof(ShowWarningIcon));
            OnPropertyChanged(nameof(ModuleTitle));

            // Toggles are resynced after the new lists exist and before handlers return.
            UpdateSelectAllStates();

            EnableSubscriptions();
        }

        /// <summary>
        /// Writes the backing fields through SetProperty instead of the public setters, so the UI
        /// is notified without calling the controller's Set...Information methods or changing the
        /// filter family. An empty list counts as all selected, which makes its toggle true.
        /// </summary>
        private void UpdateSelectAllStates()
        {
            SetProperty(ref _selectAllSuitableGearboxSeries, GearboxSeries.All(ms => ms.IsSelected),
                nameof(SelectAllSuitableGearboxSeries));
            SetProperty(ref _selectAllSuitableMotorSeries, MotorSeries.All(ms => ms.IsSelected),
                nameof(SelectAllSuitableMotorSeries));
            SetProperty(ref _selectAllSuitableFCSeries, FrequencyConverterSeries.All(ms => ms.IsSelected),
                nameof(SelectAllSuitableFCSeries));
        }
    }
}
