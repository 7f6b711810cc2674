/*
 * Shows the braking-resistor suitability of the DC link as a list of rows: load cycle,
 * regenerative duty cycle, mean regenerative power, maximum and mean braking power with limits and
 * status icons, and energy utilization. A second list holds catalog data for the braking module.
 * Two backend sources feed it. Validation events from a suitability controller trigger
 * UpdateSuitability. ResultChanged from a catalog-data strategy, driven by a state machine around
 * the catalog service, triggers UpdateCatalogData. Initialize must run before either list fills,
 * and Deinitialize detaches the same handlers. Both update paths format numbers through GetValue.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.ApplicationServices.SS_GetBrakingModuleCatalogData;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RegenerativePower;

public class RegenerativePowerDetailsViewModel : SuitabilityViewModelBase
{
    /// <summary>
    /// Source of the suitability values, limits, validation results, pending state and
    /// mean-braking-power flag; its OnValidationStateChanged event drives UpdateSuitability.
    /// </summary>
    private readonly BrakingResistorSuitabilityController _suitabilityController;
    private readonly IUnitGlobalization _unitGlobalization;
    private readonly IUnitConverter _unitConverter;

    /// <summary>
    /// Holds the latest catalog result that UpdateCatalogData reads and raises ResultChanged when
    /// it changes; the state machine below is built around it.
    /// </summary>
    private readonly GetBrakingModuleCatalogDataControllerStrategy _getBrakingModuleCatalogDataControllerStrategy;
    private readonly ControllerStateMachine<ISS_GetBrakingModuleCatalogData, GetBrakingModuleCatalogDataInput, GetBrakingModuleCatalogDataResult> _getResistorConfigServiceStateMachine;
    /// <summary>
    /// GetValue shows positive values below this as the text "&lt; 0.000001" instead of as a
    /// number.
    /// </summary>
    private const double Threshold = 0.000001;
    private bool _showCatalogData;
    private BindingList<SuitabilityDetailModel> _catalogInfoCollection;
    private bool _meanBrakingPowerEnabled;
    public bool ShowCatalogData
    {
        get => _showCatalogData;
        set => SetProperty(ref _showCatalogData, value);
    }
    public BindingList<SuitabilityDetailModel> CatalogInfoCollection
    {
        get => _catalogInfoCollection;
        set => SetProperty(ref _catalogInfoCollection, value);
    }
    public bool MeanBrakingPowerEnabled
    {
        get => _meanBrakingPowerEnabled;
        set
        {            
            // Only an actual change is forwarded to the controller. UpdateSuitability also assigns
            // this property from the controller's own value, which raises the change notification
            // for the view.
            if (SetProperty(ref _meanBrakingPowerEnabled, value))
            {
                _suitabilityController.SetMeanBrakingPowerEnabled(value);
            }
        }
    }
    public ImageSource BrakingResistorCharacteristicsImage
    {
        get
        {
            // Looked up again on every read for the current culture; no image is cached in this
            // view model.
            return Globalization.GetTranslatedPicture("ID_BrakingResistor_Characteristics", Globalization.GetCurrentCulture());
        }
    }

    public RegenerativePowerDetailsViewModel(IChangeObserver changeObserver, IDCLink dcLink, ISizerDesktopGlobalization globalization, IUnitGlobalization unitGlobalization, IUnitConverter unitConverter, ISS_GetBrakingModuleCatalogData getBrakingModuleCatalogDataService, ISizerLogger logger)
        : base(globalization)
    {
        _unitGlobalization = unitGlobalization;
        _unitConverter = unitConverter;
        // The suitability controller and the catalog strategy are created here with the same
        // change observer and DC link, and are owned by this view model.
        _suitabilityController = new BrakingResistorSuitabilityController(changeObserver, dcLink);
        Globalization = globalization;
        _catalogInfoCollection = new BindingList<SuitabilityDetailModel>();
        _getBrakingModuleCatalogDataControllerStrategy = new GetBrakingModuleCatalogDataControllerStrategy(changeObserver, dcLink);
        // The state machine couples the catalog service with the strategy that receives its
        // results. It is only started in Initialize.
        _getResistorConfigServiceStateMachine = new(getBrakingModuleCatalogDataService, _getBrakingModuleCatalogDataControllerStrategy, logger);
    }

    public void Initialize()
    {
        // Handlers are attached before the state machine and the controller are initialized, so a
        // change raised during their initialization is not missed.
        _getBrakingModuleCatalogDataControllerStrategy.ResultChanged += OnResistorCatalogDataChanged;
        _suitabilityController.OnValidationStateChanged += OnValidationStateChanged;
        _getResistorConfigServiceStateMachine.Initialize();
        _suitabilityController.Initialize();
        base.Initialize();

        // Fills the suitability rows once at start. The catalog list is only filled when the
        // strategy reports a result.
        UpdateSuitability();
    }

    public void Deinitialize()
    {
        // Mirrors Initialize: it detaches the same two handlers, then shuts down the state
        // machine, the controller and the base, in the same order.
        _getBrakingModuleCatalogDataControllerStrategy.ResultChanged -= OnResistorCatalogDataChanged;
        _suitabilityController.OnValidationStateChanged -= OnValidationStateChanged;
        _getResistorConfigServiceStateMachine.Deinitialize();
        _suitabilityController.Deinitialize();
        base.Deinitialize();
    }

    #region Event handlers

    private void OnValidationStateChanged(object sender, EventArgs e)
    {
        UpdateSuitability();
    }

    private void OnResistorCatalogDataChanged(object sender, EventArgs e)
    {
        UpdateCatalogData();
    }

    #endregion

    #region Update UI

    private void UpdateSuitability()
    {
        // While the controller is still calculating, the existing rows are only flagged as pending
        // and keep their old values. The list is rebuilt on a later validation change.
        if (_suitabilityController.IsPending)
        {
            foreach (SuitabilityDetailModel model in SuitabiltyCollection)
            {
                model.IsPending = true;
            }
            return;
        }

        // Read first because it decides below whether the energy utilization row is added.
        MeanBrakingPowerEnabled = _suitabilityController.MeanBrakingPowerEnabled;

        // These defaults apply when values, limits or validation results are missing: empty value
        // texts, fixed unit keys, an error icon on each status column and a utilization limit of
        // 100.
        var loadCycleDurationValue = string.Empty;
        var loadCycleDurationUnit = "ID_Period_MicroSecond";

        var regenerativeOperationDurationValue = string.Empty;
        var regenerativeOperationDurationUnit = "ID_Percentage_Percent";

        var meanRegenerativePower = string.Empty;
        var meanRegenerativePowerUnit = "ID_Power_kW";

        var meanBrakingPower = string.Empty;
        var meanBrakingPowerLimit = string.Empty;
        var meanBrakingPowerUnit = "ID_Power_kW";
        var meanBrakingPowerImageSource = new ImageProvider(Globalization).GetDimensioningIcon4Result(ValidationResult.Error);

        var maximumBrakingPower = string.Empty;
        var maximumBrakingPowerLimit = string.Empty;
        var maximumBrakingPowerUnit = "ID_Power_kW";
        var maximumBrakingPowerImageSource = new ImageProvider(Globalization).GetDimensioningIcon4Result(ValidationResult.Error);

        var utilizationValue = string.Empty;
        var utilizationLimitValue = new SZDouble(100).ToString();
        var utilizationUnit = "ID_Percentage_Percent";
        ImageSource utilizationImageSource = new ImageProvider(Globalization).GetDimensioningIcon4Result(ValidationResult.Error);

        // All three parts must be present. Otherwise the rows below are still added, but with the
        // default empty values and error icons.
        if (_suitabilityController.ValidationResults is not null
            && _suitabilityController.Values is not null
            && _suitabilityController.Limits is not null)
        {
            (loadCycleDurationValue, loadCycleDurationUnit) = _unitGlobalization.ConvertValueToOptimalUnit(new SZDouble(_suitabilityController.Values?.LoadCycleDuration ?? 0.0), UnitGroupId.Time);
            (regenerativeOperationDurationValue, regenerativeOperationDurationUnit) = _unitGlobalization.ConvertValueToOptimalUnit(new SZDouble(_suitabilityController.Values?.LoadRegenerativeDutyCycle ?? 0.0), UnitGroupId.Fraction);
            // The two durations above get their value text and unit from the unit globalization
            // for their unit group. The powers here and below are formatted by GetValue and keep
            // the kW unit key.
            meanRegenerativePower = GetValue(_suitabilityController.Values?.LoadMeanRegenerativePower ?? 0.0);
           
            var maxBrakingPower = _suitabilityController.Values?.MaximumBrakingPower ?? 0.0;
            // A negative maximum braking power is shown as 0; for example, -1.5 is displayed as
            // the value 0.
            if (maxBrakingPower < 0)
            {
                maxBrakingPower = 0;
            }
            maximumBrakingPower = GetValue(maxBrakingPower);
            maximumBrakingPowerLimit = GetValue(_suitabilityController.Limits?.MaximumBrakingPowerLimit ?? 0.0);

            maximumBrakingPowerImageSource = new ImageProvider(Globalization).GetDimensioningIcon4Result(_suitabilityController.ValidationResults?.MaximumBrakingPowerResult ?? ValidationResult.Error);

            // Unlike the rows around it, this one has no 0.0 fallback, so a missing mean braking
            // power gives an empty value text from GetValue.
            meanBrakingPower = GetValue(_suitabilityController.Values?.MeanBrakingPower);
            meanBrakingPowerLimit = GetValue(_suitabilityController.Limits?.MeanBrakingPowerLimit ?? 0.0);
            meanBrakingPowerImageSource = new ImageProvider(Globalization).GetDimensioningIcon4Result(_suitabilityController.ValidationResults?.MeanBrakingPowerResult ?? ValidationResult.Error);

            (utilizationValue, utilizationLimitValue, utilizationUnit) = _unitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(_suitabilityController.Values?.Utilization ?? 0.0), new SZDouble(100), UnitGroupId.Fraction);
            // Utilization and its fixed limit of 100 were converted together above, so both share
            // one unit. The icon falls back to Error when no utilization result exists.
            utilizationImageSource = new ImageProvider(Globalization).GetDimensioningIcon4Result(_suitabilityController.ValidationResults?.UtilizationResult ?? ValidationResult.Error);
        }

        var loadCycleDurationText = Globalization.GetTranslatedText("ID_BrakingResistor_LoadCycleDuration");
        var regengerativeOperationTimeText = Globalization.GetTranslatedText("ID_BrakingResistor_LoadRegenerativeDutyCycle");
        var regengerativeOperationTimeTextTooltip = Globalization.GetTranslatedText("ID_BrakingResistor_LoadRegenerativeDutyCycle_Tooltip");
        var meanRegengerativePowerText = Globalization.GetTranslatedText("ID_BrakingResistor_LoadMeanRegenerativePower");
        var meanRegengerativePowerTextTooltip = Globalization.GetTranslatedText("ID_BrakingResistor_LoadMeanRegenerativePower_Tooltip");
        var meanBrakingPowerText = Globalization.GetTranslatedText("ID_BrakingResistor_MeanBrakingPower");
        var maximumBrakingPowerText = Globalization.GetTranslatedText("ID_BrakingResistor_MaxBrakingPower");
        // Splits each label at its <sub> markup into main text, subscript and suffix for the row's
        // separate text fields; for example, "P<sub>max</sub> avg" gives "P", "max" and " avg".
        SplitSubScriptedText(meanBrakingPowerText, out var meanBreakingPowerText, out var meanBreakingPowerSubText, out var meanBreakingPowerSubText2);
        SplitSubScriptedText(maximumBrakingPowerText, out var maximumBreakingPowerText, out var maximumBreakingPowerSubText, out var maximumBreakingPowerSubText2);
        var energyUtilizationText = Globalization.GetTranslatedText("ID_BrakingResistor_EnergyUtilization", true);

        // The rows are rebuilt from scratch on each update, so their order is fixed by the Add
        // calls below.
        _suitabiltyCollection.Clear();

        // The load cycle and duty cycle rows appear only when the controller reports the load as
        // calculable.
        if (_suitabilityController.Values?.IsLoadCalculable ?? false)
        {
            _suitabiltyCollection.Add(new SuitabilityDetailModel(loadCycleDurationText, loadCycleDurationValue, string.Empty, loadCycleDurationUnit, null, false, true));
            _suitabiltyCollection.Add(new SuitabilityDetailModel(regengerativeOperationTimeText, string.Empty, string.Empty, regenerativeOperationDurationValue, string.Empty, regenerativeOperationDurationUnit, null, false, true, regengerativeOperationTimeTextTooltip));
        }

        _suitabiltyCollection.Add(new SuitabilityDetailModel(meanRegengerativePowerText, string.Empty, string.Empty, meanRegenerativePower, string.Empty, meanRegenerativePowerUnit, null, false, true, meanRegengerativePowerTextTooltip));
        _suitabiltyCollection.Add(new SuitabilityDetailModel(maximumBreakingPowerText, maximumBreakingPowerSubText, maximumBreakingPowerSubText2, maximumBrakingPower, maximumBrakingPowerLimit, maximumBrakingPowerUnit, maximumBrakingPowerImageSource, false, true, string.Empty));
        _suitabiltyCollection.Add(new SuitabilityDetailModel(meanBreakingPowerText, meanBreakingPowerSubText, meanBreakingPowerSubText2, meanBrakingPower, meanBrakingPowerLimit, meanBrakingPowerUnit, meanBrakingPowerImageSource, false, true, string.Empty));

        // The energy utilization row is added only while mean braking power is enabled; it is the
        // last row.
        if (MeanBrakingPowerEnabled)
        {
            _suitabiltyCollection.Add(new SuitabilityDetailModel(energyUtilizationText, utilizationValue, utilizationLimitValue, utilizationUnit, utilizationImageSource, false, true));
        }

        // One change notification for the whole collection is raised after it has been rebuilt.
        OnPropertyChanged(nameof(SuitabiltyCollection));
    }

    public void UpdateCatalogData()
    {
        // Cleared first, so a null result leaves the catalog list empty as well as hidden.
        _catalogInfoCollection.Clear();

        var result = _getBrakingModuleCatalogDataControllerStrategy.Result;

        ShowCatalogData = result is not null;
        
        if (ShowCatalogData)
        {
            // The minimum allowed resistance arrives in megaohms and is converted so that it
            // matches the Ohm unit label of its row.
            var minimumResistance = _unitConverter.Convert(result?.MinimumAllowedBrakingResistance ?? 0, UnitId.MegaOhm, UnitId.Ohm);

            // Missing fields default to 0. Each AddDetail call appends one row, in this order.
            AddDetail("ID_DcLink_RegenerativePower_BrakingResistors_ConstantPower", null, result?.ConstantPower ?? 0, UnitId.KiloWatt, null);
            AddDetail("ID_DcLink_RegenerativePower_BrakingResistors_PeakPower", null, result?.PeakPower ?? 0, UnitId.KiloWatt, null);
            AddDetail("ID_DcLink_RegenerativePower_BrakingResistors_OhmicResistance", null, result?.OhmicResistance ?? 0, UnitId.Ohm, null);
            // Load duration and cycle time also carry an index key, which is shown as a translated
            // subtext.
            AddDetail("ID_DcLink_RegenerativePower_BrakingResistors_LoadDuration", "ID_DcLink_RegenerativePower_BrakingResistors_LoadDurationIndex", result?.LoadDuration ?? 0, UnitId.Minute, null);
            AddDetail("ID_DcLink_RegenerativePower_BrakingResistors_CycleTime", "ID_DcLink_RegenerativePower_BrakingResistors_CycleTimeIndex", result?.CycleTime ?? 0, UnitId.Minute, null);
            AddDetail("ID_DcLink_RegenerativePower_BrakingResistors_MinimumAllowedBrakingResistance", null, minimumResistance, UnitId.Ohm, "ID_DcLink_RegenerativePower_BrakingResistors_MinimumAllowedBrakingResistance_Tooltip");
            
        }
        // Raised even when no row was added, so the view also learns that the list was emptied.
        OnPropertyChanged(nameof(CatalogInfoCollection));
    }

    /// <summary>
    /// Builds one catalog row. The label is always translated; the subtext and tooltip are
    /// translated only when their keys are non-empty and are empty strings otherwise. The value
    /// goes through GetValue, and the unit text comes from the unit globalization.
    /// </summary>
    private void AddDetail(string text, string? subtext, double value, UnitId unit, string? toolTip)
    {
        var detailText = Globalization.GetTranslatedText(text);
        var detailSubText = string.Empty;
        if (!string.IsNullOrEmpty(subtext))
        {
            detailSubText = Globalization.GetTranslatedText(subtext);
        }

        var detailValue = GetValue(value);
        var detailUnit = _unitGlobalization.GetUnitText(unit);
        var detailToolTip = string.Empty;
        if (!string.IsNullOrEmpty(toolTip))
        {
            detailToolTip = Globalization.GetTranslatedText(toolTip);
        }
        _catalogInfoCollection.Add(new SuitabilityDetailModel(detailText, detailSubText, string.Empty, detailValue, string.Empty, detailUnit, null, false, true, detailToolTip));
    }

    /// <summary>
    /// Splits the input text into the main text, subscript, and suffix.
    /// </summary>
    /// <param name="inputText">The input text with the specific format ("some text&lt;sub&gt;subscript text&lt;/sub&gt; some suffix").</param>
    /// <param name="text">The main text (first part of the input text).</param>
    /// <param name="subscript">The subscript part of the input text.</param>
    /// <param name="suffix">The suffix part of the input text.</param>
    private void SplitSubScriptedText(string inputText, out string? text, out string? subscript, out string? suffix)
    {
        // All outputs start as null, so a null input leaves all three null.
        text = null;
        subscript = null;
        suffix = null;

        var subScriptKey = @"<sub>";
        var subScriptEndKey = @"</sub>";

        if (inputText == null)
        {
            return;
        }

        int indexOfSubScriptKey = inputText.IndexOf(subScriptKey, StringComparison.InvariantCulture);

        if (indexOfSubScriptKey < 0)
        {
            // return original text if subscript key not found
            text = inputText;
            return;
        }

        // Extract the text found before the index of the subscript key. This is the first part of the input text.
        text = inputText.Substring(0, indexOfSubScriptKey);

        // The end tag is searched from the start of the whole string. When there is no end tag,
        // only the main text is set and the subscript and suffix stay null.
        int indexOfSubScriptEndKey = inputText.IndexOf(subScriptEndKey, StringComparison.InvariantCulture);
        if (indexOfSubScriptEndKey > 0)
        {
            // Get the substring between the subscript key and the subscript end key. This is the subscript part of the input text.
            indexOfSubScriptKey += subScriptKey.Length;
            var length = indexOfSubScriptEndKey - indexOfSubScriptKey;
            subscript = inputText.Substring(indexOfSubScriptKey, length);

            // Extract the remaining text after the subscript end key. This is the suffix part of the input text.
            int indexOfSuffix = indexOfSubScriptEndKey + subScriptEndKey.Length;
            // An end tag at the very end of the text leaves the suffix null, not empty.
            if (indexOfSuffix < inputText.Length)
            {
                suffix = inputText.Substring(indexOfSuffix);
            }
        }
    }

    /// <summary>
    /// Formats a value with the current culture. Null gives an empty string, and values strictly
    /// between 0 and Threshold give a "less than" text. Everything else, including 0 and negative
    /// values, is formatted by NumericOutputValue.
    /// </summary>
    private string GetValue(double? value)
    {
        string stringValue = string.Empty;

        if (value.HasValue)
        {
            // get text for value below threshold
            if (Siemens.Sizer.Significance.Compare.Double.IsLower(value.Value, Threshold) && Siemens.Sizer.Significance.Compare.Double.IsGreater(value.Value, 0.0))
            {
                // For example, 0.0000004 is shown as "< 0.000001", using the decimal separator of
                // the current culture.
                stringValue = string.Format(Globalization.GetCurrentCulture(), "< {0:0.######}", Threshold);
            }
            else
            {
                // Only the text part (Item1) of the formatted result is used; the unit group is
                // left Undefined because each row supplies its unit text separately.
                stringValue = new NumericOutputValue(value, UnitGroupId.Undefined, "ID_NotAvailable")
                    .ToString(Globalization.GetCurrentCulture()).Item1;
            }
        }

        return stringValue;
    }

    #endregion
}
