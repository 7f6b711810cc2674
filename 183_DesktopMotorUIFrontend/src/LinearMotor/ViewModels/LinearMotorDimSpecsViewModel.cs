/*
 * Mirrors the linear motor dimensioning specs held by the controller into bindable properties and
 * sends user edits back to it. After Initialize subscribes to the controller's events, each
 * DimSpecsValueChanged rebuilds the two selection providers and resets every other input from the
 * controller's LinearMotorDimSpecsInformation, while CalculatedTraversingDistanceValueChanged
 * refreshes only the traversing distance. The setters for max traversing distance, precision
 * cooler and heat sink profiles first ask the controller whether an update-article dialog is
 * needed and, if so, show it modally before passing the result back. Deinitialize sets Controller
 * to null, so no setter that reaches the controller may run after it.
 */
using System;
using System.Globalization;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.Helpers;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.UnitHandling.Ids;
using UnitIds = Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Frontend.LinearMotor.ViewModels;

public class LinearMotorDimSpecsViewModel : BindableBase, IViewModel
{
	#region Fields
	 /// <summary>
	 /// Both providers are handed back to the factory on every dim-spec change and are cleared and
	 /// dropped in Deinitialize.
	 /// </summary>
	 private SingleSelectWithNewUpdateArticleProvider<CoolingMethodLinearMotor> _coolingMethodLinearMotorDimSpecProvider;
	 private SingleSelectWithNewUpdateArticleProvider<SecondarySectionConfiguration> _secondarySectionConfigurationDimSpecProvider;
	 private NumericInputValue _maxTraversingDistance;
	 private bool _precisionCoolerEnabled;
	 private bool _precisionCoolerNeeded;
	 private bool _highlightMaxTraversingDistance;
	 private string _maxTraversingDistanceTooltip;
	 private bool _calculatedTraversingDistanceAvailable;
	 private bool _heatSinkProfilesNeeded;
	 private bool _hideAirGap;
	 private NumericInputValue _airGap;
	 private bool _highlightAirGap;
	 private string _airGapTooltip;
	 #endregion
	#region Controller

	 /// <summary>
	 /// Becomes null in Deinitialize; a second Deinitialize then stops at the null check after
	 /// clearing the providers.
	 /// </summary>
	 private ILinearMotorDimSpecsController Controller { get; set; }

	 #endregion
	#region Properties
	 private ISizerGlobalization Globalization { get; }

	 public IFeatureToggleState FeatureToggleState { get; }

	 public ICommand RefreshTraversingDistanceCommand { get; private set; }

	 public SingleSelectWithNewUpdateArticleProvider<CoolingMethodLinearMotor> CoolingMethodLinearMotorDimSpecProvider
	 {
		 get { return _coolingMethodLinearMotorDimSpecProvider; }
		 set
		 {
			 SetProperty(ref _coolingMethodLinearMotorDimSpecProvider, value);
		 }
	 }

	 public SingleSelectWithNewUpdateArticleProvider<SecondarySectionConfiguration> SecondarySectionConfigurationDimSpecProvider
	 {
		 get { return _secondarySectionConfigurationDimSpecProvider; }
		 set
		 {
			 SetProperty(ref _secondarySectionConfigurationDimSpecProvider, value);
		 }
	 }

	 private SingleSelectWithNewUpdateArticleProviderFactory SingleSelectWithNewUpdateArticleProviderFactory { get; }

	 public NumericInputValue MaxTraversingDistance
	 {
		 get { return _maxTraversingDistance; }
		 set
		 {
			 // SetProperty returns false when the new value equals the stored one, so an equal
			 // value neither notifies the view nor reaches the controller.
			 if (SetProperty(ref _maxTraversingDistance, value))
			 {
				 ArgumentNullException.ThrowIfNull(value);
				 // SetMaxTraversingDistance is called here only when the controller reports that a
				 // dialog is needed; otherwise this setter sends nothing beyond the query.
				 var(updateArticleDialogNeeded, updateArticleController) = Controller.GetUpdateArticleController4MaxTraversingDistance(value.DomainValue);
				 if (updateArticleDialogNeeded)
				 {
					 // The modal blocks until it closes; if it returns null, the controller still
					 // gets the new value, with null as the updated articles.
					 var result = NewUpdateArticlePopUpViewModel.UpdateArticleModal(updateArticleController, PopupService, true, false);
					 Controller.SetMaxTraversingDistance(value.DomainValue, result?.UpdatedArticles);
				 }
			 }
		 }
	 }

	 public bool PrecisionCoolerEnabled
	 {
		 get { return _precisionCoolerEnabled; }
		 set
		 {
			 SetProperty(ref _precisionCoolerEnabled, value);
		 }
	 }

	 public bool PrecisionCoolerNeeded
	 {
		 get { return _precisionCoolerNeeded; }
		 set
		 {
			 if (SetProperty(ref _precisionCoolerNeeded, value))
			 {
				 // Same query-then-dialog sequence as MaxTraversingDistance, driven by the new
				 // flag value.
				 var(updateArticleDialogNeeded, updateArticleController) = Controller.GetUpdateArticleController4PrecisionCooler(value);
				 if (updateArticleDialogNeeded)
				 {
					 var result = NewUpdateArticlePopUpViewModel.UpdateArticleModal(updateArticleController, PopupService, true, false);
					 Controller.SetPrecisionCoolerNeeded(value, result?.UpdatedArticles);
				 }
			 }
		 }
	 }

	 public bool HighlightMaxTraversingDistance
	 {
		 get { return _highlightMaxTraversingDistance; }
		 set
		 {
			 // The event is raised only on an actual change, so listeners see each highlight
			 // toggle once.
			 if (SetProperty(ref _highlightMaxTraversingDistance, value))
			 {
				 HighlightMaxTraversingDistanceChanged?.Invoke(this, EventArgs.Empty);
			 }
		 }
	 }

	 public event EventHandler HighlightMaxTraversingDistanceChanged;

	 public string MaxTraversingDistanceTooltip
	 {
		 get { return _maxTraversingDistanceTooltip; }
		 set
		 {
			 SetProperty(ref _maxTraversingDistanceTooltip, value);
		 }
	 }

	 public bool CalculatedTraversingDistanceAvailable
	 {
		 get { return _calculatedTraversingDistanceAvailable; }
		 // Set only while refreshing the traversing distance, from whether the controller has a
		 // distance from the linear feeder.
		 private set
		 {
			 SetProperty(ref _calculatedTraversingDistanceAvailable, value);
		 }
	 }

	 public bool HeatSinkProfilesNeeded
	 {
		 get { return _heatSinkProfilesNeeded; }
		 set
		 {
			 if (SetProperty(ref _heatSinkProfilesNeeded, value))
			 {
				 var(updateArticleDialogNeeded, updateArticleController) = Controller.GetUpdateArticleController4HeatSinkProfiles(value);
				 if (updateArticleDialogNeeded)
				 {
					 var result = NewUpdateArticlePopUpViewModel.UpdateArticleModal(updateArticleController, PopupService, true, false);
					 Controller.SetHeatSinkProfilesNeeded(value, result?.UpdatedArticles);
				 }
			 }
		 }
	 }

	 public bool HideAirGap
	 {
		 get { return _hideAirGap; }
		 set
		 {
			 SetProperty(ref _hideAirGap, value);
		 }
	 }

	 public NumericInputValue AirGap
	 {
		 get { return _airGap; }
		 set
		 {
			 if (SetProperty(ref _airGap, value))
			 {
				 // Unlike the other inputs, the air gap goes straight to the controller with no
				 // update-article dialog; a null input passes null.
				 Controller.SetAirGap(value?.DomainValue);
			 }
		 }
	 }

	 public bool HighlightAirGap
	 {
		 get { return _highlightAirGap; }
		 set
		 {
			 SetProperty(ref _highlightAirGap, value);
		 }
	 }

	 public string AirGapTooltip
	 {
		 get { return _airGapTooltip; }
		 set
		 {
			 SetProperty(ref _airGapTooltip, value);
		 }
	 }

	 public ISizerPluginPopUpService PopupService { get; }
	 #endregion
	#region Constructor
	 /// <summary>
	 /// The tooltips are built before any controller data arrives, so
	 /// CalculatedTraversingDistanceAvailable is still false and the traversing distance tooltip
	 /// shows the plain label and the 0.1 to 200 range.
	 /// </summary>
	 public LinearMotorDimSpecsViewModel(ILinearMotorDimSpecsController controller, ISizerPluginPopUpService popupService,
	     ISizerGlobalization globalization, IFeatureToggleState featureToggleState)
	 {
		 Controller = controller;
		 PopupService = popupService;
		 Globalization = globalization;
		 FeatureToggleState = featureToggleState;

		 SingleSelectWithNewUpdateArticleProviderFactory = new SingleSelectWithNewUpdateArticleProviderFactory(popupService, Globalization);

		 UpdateTooltipForMaxTraversingDistance();
		 UpdateTooltipForAirGap();
		 // The air gap input is hidden whenever the LinearMotorAirGap toggle is off.
		 HideAirGap = !FeatureToggleState.LinearMotorAirGap;
	 }
	 #endregion
	#region Methods
	 public void Deinitialize()
	 {
		 CoolingMethodLinearMotorDimSpecProvider?.Clear();
		 CoolingMethodLinearMotorDimSpecProvider = null;
		 SecondarySectionConfigurationDimSpecProvider?.Clear();
		 SecondarySectionConfigurationDimSpecProvider = null;

		 if (Controller is null)
		 {
			 return;
		 }

		 Controller.DimSpecsValueChanged -= OnDimSpecValueChanged;
		 Controller.CalculatedTraversingDistanceValueChanged -= OnCalculatedTraversingDistanceValueChanged;
		 Controller.Deinitialize();
		 Controller = null;
	 }

	 /// <summary>
	 /// Handlers are attached before Controller.Initialize, so events raised during that call
	 /// already reach this view model; the refresh command exists only after this method.
	 /// </summary>
	 public void Initialize()
	 {
		 Controller.DimSpecsValueChanged += OnDimSpecValueChanged;
		 Controller.CalculatedTraversingDistanceValueChanged += OnCalculatedTraversingDistanceValueChanged;
		 Controller.Initialize();

		 RefreshTraversingDistanceCommand = new DelegateCommand(OnRefreshTraversingDistanceCommandExecute, OnRefreshTraversingDistanceCommandCanExecute);
	 }
	 #endregion

	 /// <summary>
	 /// Rebuilds the max traversing distance input and flags it when it is missing or below the
	 /// distance calculated from the linear feeder. Example: stored 1.2 with feeder 1.5 sets the
	 /// highlight; stored 2 with feeder 1.5 leaves it off.
	 /// </summary>
	 private void UpdateHighlightAndButtonForMaxTraversingDistance(LinearMotorDimSpecsInformation linearMotorDimSpecsInformation)
	 {
		 var maxTraversingDistanceBackupValue = linearMotorDimSpecsInformation.MaxTraversingDistance;
		 // Assigning through the property runs its setter, so unless the value is equal to the
		 // current one, the controller is asked about an update-article dialog for the value it
		 // just supplied.
		 MaxTraversingDistance = new NumericInputValue(maxTraversingDistanceBackupValue, UnitGroupId.up_L, minValue: 0.1, maxValue: 200);
		 // The null-conditional cast on the next line allows for the command not existing yet, as
		 // during events raised inside Controller.Initialize.
		 CalculatedTraversingDistanceAvailable = Controller.TraversingDistanceFromLinearFeeder.HasValue;
		 (RefreshTraversingDistanceCommand as DelegateCommand)?.RaiseCanExecuteChanged();
		 // The feeder comparison below can only switch the highlight on, never off.
		 HighlightMaxTraversingDistance = maxTraversingDistanceBackupValue is null;
		 if (Controller.TraversingDistanceFromLinearFeeder.HasValue && maxTraversingDistanceBackupValue.HasValue)
		 {
			 var traversingDistance = new Siemens.Sizer.Significance.SZDouble(Controller.TraversingDistanceFromLinearFeeder.Value);

			 if (Siemens.Sizer.Significance.Compare.Double.IsLower(maxTraversingDistanceBackupValue.Value, traversingDistance))
			 {
				 HighlightMaxTraversingDistance = true;
			 }
		 }

		 // The tooltip reads CalculatedTraversingDistanceAvailable, so it is refreshed after that
		 // flag is set above.
		 UpdateTooltipForMaxTraversingDistance();
	 }

	 /// <summary>
	 /// Uses the same 0.0006 to 0.00106 limits that UpdateTooltipForAirGap converts to millimeters;
	 /// assigning AirGap also passes the value to the controller, and a missing value is
	 /// highlighted.
	 /// </summary>
	 private void UpdateHighlightAirGap(LinearMotorDimSpecsInformation linearMotorDimSpecsInformation)
	 {
		 var airGapBackupValue = linearMotorDimSpecsInformation.AirGap;
		 AirGap = new NumericInputValue(linearMotorDimSpecsInformation.AirGap, UnitId.Millimeter, UnitGroupId.l,
		     0.0006, 0.00106);
		 HighlightAirGap = airGapBackupValue is null;
	 }

	 /// <summary>
	 /// Does nothing until the controller has dim-spec information. Setting PrecisionCoolerNeeded
	 /// and HeatSinkProfilesNeeded through their properties can also open update-article dialogs
	 /// when the values change.
	 /// </summary>
	 private void OnDimSpecValueChanged(object sender, EventArgs e)
	 {
		 var linearMotorDimSpecsInformation = Controller.LinearMotorDimSpecsInformation;
		 if (linearMotorDimSpecsInformation is null)
		 {
			 return;
		 }

		 // The current provider is passed in with a text id selector for each enum value.
		 CoolingMethodLinearMotorDimSpecProvider = SingleSelectWithNewUpdateArticleProviderFactory.CreateOrUpdateSingleSelectDimSpecProvider(linearMotorDimSpecsInformation.CoolingMethodLinearMotorDimSpec, x => x.GetTextId(), CoolingMethodLinearMotorDimSpecProvider);
		 SecondarySectionConfigurationDimSpecProvider = SingleSelectWithNewUpdateArticleProviderFactory.CreateOrUpdateSingleSelectDimSpecProvider(linearMotorDimSpecsInformation.SecondarySectionConfigurationDimSpec, x => x.GetTextId(), SecondarySectionConfigurationDimSpecProvider);

		 UpdateHighlightAndButtonForMaxTraversingDistance(linearMotorDimSpecsInformation);
		 PrecisionCoolerEnabled = linearMotorDimSpecsInformation.PrecisionCoolerAvailable;
		 PrecisionCoolerNeeded = linearMotorDimSpecsInformation.PrecisionCoolerNeeded;
		 HeatSinkProfilesNeeded = linearMotorDimSpecsInformation.HeatSinkProfilesNeeded;
		 UpdateHighlightAirGap(linearMotorDimSpecsInformation);
	 }

	 /// <summary>
	 /// Refreshes only the traversing distance input, highlight, command state and tooltip, not the
	 /// other dim specs.
	 /// </summary>
	 private void OnCalculatedTraversingDistanceValueChanged(object sender, EventArgs eventArgs)
	 {
		 LinearMotorDimSpecsInformation linearMotorDimSpecsInformation = Controller.LinearMotorDimSpecsInformation;
		 UpdateHighlightAndButtonForMaxTraversingDistance(linearMotorDimSpecsInformation);
	 }

	 /// <summary>
	 /// Copies the feeder-calculated distance into the input, letting the property setter handle
	 /// the update-article query; does nothing if that distance is no longer present.
	 /// </summary>
	 private void OnRefreshTraversingDistanceCommandExecute()
	 {
		 if (Controller.TraversingDistanceFromLinearFeeder.HasValue)
		 {
			 MaxTraversingDistance = new NumericInputValue(new Siemens.Sizer.Significance.SZDouble(Controller.TraversingDistanceFromLinearFeeder.Value),
			     UnitGroupId.up_L, minValue: 0.1, maxValue: 200);
		 }
	 }

	 /// <summary>
	 /// Re-evaluated whenever the traversing distance refresh raises CanExecuteChanged.
	 /// </summary>
	 private bool OnRefreshTraversingDistanceCommandCanExecute()
	 {
		 return Controller.TraversingDistanceFromLinearFeeder.HasValue;
	 }

	 /// <summary>
	 /// The lower bound shown is the feeder distance when available and greater than 0.1. Example:
	 /// feeder 1.5 gives 1.5 to 200; feeder 0.05 keeps 0.1 to 200.
	 /// </summary>
	 private void UpdateTooltipForMaxTraversingDistance()
	 {
		 double min = 0.1;
		 double max = 200;
		 if (CalculatedTraversingDistanceAvailable)
		 {
			 if (Controller.TraversingDistanceFromLinearFeeder.HasValue)
			 {
				 if (Siemens.Sizer.Significance.Compare.Double.IsGreater(Controller.TraversingDistanceFromLinearFeeder.Value, min))
				 {
					 min = Controller.TraversingDistanceFromLinearFeeder.Value;
				 }
			 }
		 }

		 var unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();
		 var unitId = UnitId.Meter;
		 var unitString = Globalization.GetTranslatedText(unitGlobalization.GetUnitText(unitId));

		 var text = Globalization.GetTranslatedText("ID_Tooltip_Range_Template");
		 // Template arguments are label, min, max and unit text, formatted with the invariant
		 // culture so decimals always use a dot.
		 MaxTraversingDistanceTooltip = string.Format(CultureInfo.InvariantCulture, text,
		     CalculatedTraversingDistanceAvailable
			     ? Globalization.GetTranslatedText("ID_MaxTraversingDistanceTooltip")
			     : Globalization.GetTranslatedText("ID_Max_traversing_distance"), min, max, unitString);
	 }

	 /// <summary>
	 /// Converts the fixed air gap limits into millimeters for display, taking Item1 of each
	 /// returned tuple.
	 /// </summary>
	 private void UpdateTooltipForAirGap()
	 {
		 var unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();
		 var minValue = unitGlobalization.ConvertValueToUnit(new Siemens.Sizer.Significance.SZDouble(0.0006), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.l, Siemens.Sizer.UnitHandling.Ids.UnitId.Millimeter).Item1;
		 var maxValue = unitGlobalization.ConvertValueToUnit(new Siemens.Sizer.Significance.SZDouble(0.00106), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.l, Siemens.Sizer.UnitHandling.Ids.UnitId.Millimeter).Item1;
		 var unitId = Siemens.Sizer.UnitHandling.Ids.UnitId.Millimeter;
		 var unitString = Globalization.GetTranslatedText(unitGlobalization.GetUnitText(unitId));

		 var resultString = Globalization.GetTranslatedText("ID_Tooltip_Range_Template");
		 AirGapTooltip = string.Format(CultureInfo.InvariantCulture, resultString, Globalization.GetTranslatedText("ID_AirGap"), minValue, maxValue, unitString);
	 }
}
