/*
 * Presents the details of one selected linear motor to a WPF view: operating points, operating
 * frequency, a list of suitability rows with status icons, electrical data and speed and time
 * charts. The controller passed in owns the request and raises DetailsChanged. OnResultChanged
 * then copies its pending and error flags and its ServiceResult into this view model, sets the
 * visibility flags and, when the result is not pending, rebuilds every bound collection through
 * UpdateContent. Initialize must run before any result arrives, because it creates the chart view
 * model and the toggle command and subscribes to the controller. The show/hide-details command
 * rebuilds only the suitability rows, using the last stored result.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Helpers;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Frontend.Common;
using Desktop.Motor.UI.Frontend.Common.Models;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Motor.UI.Frontend.LinearMotor.Models;
using Desktop.Motor.UI.Printing;
using Cyravex.Base.Ui.Controls;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace Desktop.Motor.UI.Frontend.LinearMotor.ViewModels;

/// <summary>
/// Each bound collection is replaced with a new instance on update rather than edited in place, so
/// the view picks up changes through the property setters.
/// </summary>
public class LinearMotorDetailsViewModel : BindableBase, IViewModel
{
    /// <summary>
    /// Backing fields for the bindable properties below; Prism's SetProperty raises PropertyChanged
    /// only when a new value differs from the stored one.
    /// </summary>
    private bool _considerOptions;
    private bool _showDetails;
    private bool _isPending;
    private bool _errorOccurred;
    private bool _showNoMotorSelected;
    private bool _showMotorNotAvailableInDatabase;
    private ObservableCollection<DetailModel> _motorOperationPointsCollection;
    private DetailModel _operatingFrequency;
    private ObservableCollection<SuitabilityDetailModel> _suitabilityCollection;
    private ObservableCollection<DetailModel> _electricalDataCollection;

    public ILinearMotorDetailsController Controller { get; }

    /// <summary>
    /// Formats numbers into a chosen unit. Each view model instance creates its own through the
    /// factory.
    /// </summary>
    private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();
    public ISizerGlobalization Globalization { get; }

    /// <summary>
    /// Last result read from the controller strategy in OnResultChanged; all Update and Get methods
    /// read from it, and it may be null before any motor is chosen or when the strategy has no
    /// result.
    /// </summary>
    private GetLinearMotorDetailsResult GetMotorDetailsResult { get; set; }
    /// <summary>
    /// Starts with the show label because ShowDetails starts false; the command keeps the two in
    /// step.
    /// </summary>
    private string _motorSuitabilityDetailsButton = "ID_Show_Details";
    /// <summary>
    /// True until the first result arrives, so the solution area is visible before any
    /// DetailsChanged event.
    /// </summary>
    private bool _showSolution = true;

    /// <summary>
    /// Only stores the dependencies; no events are subscribed and no data is loaded until
    /// Initialize is called.
    /// </summary>
    public LinearMotorDetailsViewModel(ILinearMotorDetailsController controller, bool considerOptions, ISizerGlobalization globalization)
    {
        Controller = controller;
        ConsiderOptions = considerOptions;
        Globalization = globalization;
    }

    /// <summary>
    /// The chart view model is created before subscribing, because UpdateCurves dereferences it on
    /// every non-pending result. The handler is attached before Controller.Initialize, so any
    /// DetailsChanged raised during that call is handled here.
    /// </summary>
    public void Initialize()
    {
        MotorChartsViewModel = new MotorChartsViewModel(_considerOptions, true);
        MotorChartsViewModel.Initialize();

        ShowHideMotorDetailsCommand = new DelegateCommand(OnShowHideMotorDetailCommandExecute, OnShowHideMotorDetailCommandCanExecute);
        Controller.DetailsChanged += OnResultChanged;
        Controller.Initialize();
    }

    /// <summary>
    /// Undoes Initialize. Detaching the handler stops the controller's event from keeping this
    /// instance reachable. MotorChartsViewModel is null afterwards, so Initialize has to run again
    /// before results can be shown.
    /// </summary>
    public void Deinitialize()
    {
        MotorChartsViewModel?.Deinitialize();
        MotorChartsViewModel = null;

        Controller.DetailsChanged -= OnResultChanged;
        Controller.Deinitialize();
    }

    /// <summary>
    /// Copies the controller state first, because the Update methods read the fields _isPending and
    /// _errorOccurred, not the controller.
    /// </summary>
    private void OnResultChanged(object sender, EventArgs eventArgs)
    {
        IsPending = Controller.IsPending;
        ErrorOccurred = Controller.ErrorOccurred;

        GetMotorDetailsResult = Controller.ControllerStrategy.ServiceResult;

        // A null result and an empty order number both count as no motor selected; for example,
        // OrderNumber "" sets ShowNoMotorSelected true and so ShowSolution false.
        ShowNoMotorSelected = string.IsNullOrEmpty(GetMotorDetailsResult?.OrderNumber);
        var productAvailable = Controller?.ControllerStrategy.ServiceResult?.ProductAvailableInDatabase;
        // With a nullable bool, !productAvailable is null when the flag is missing, and null ==
        // true is false. So a missing flag gives false here, a false flag gives true, and a true
        // flag gives false. The message is also suppressed when no motor is selected.
        ShowMotorNotAvailableInDatabase = !productAvailable == true && !ShowNoMotorSelected;

        ShowSolution = !ShowMotorNotAvailableInDatabase && !ShowNoMotorSelected;

        // While pending, the previously built collections and curves stay bound unchanged; they
        // are rebuilt only once a non-pending result arrives.
        if (!IsPending)
            UpdateContent();
    }

    /// <summary>
    /// The order matters only for ConsiderOptions: it is refreshed from the strategy before the
    /// curves and rows are built. Each later step reads the shared GetMotorDetailsResult
    /// independently.
    /// </summary>
    private void UpdateContent()
    {
        if (IsPending)
            return;

        ConsiderOptions = Controller.ControllerStrategy.ConsiderOptions;

        UpdateCurves();
        UpdateOperatingPointsCollection();
        UpdateOperatingFrequency();
        UpdateSuitabilityCollection();
        UpdateElectricalDataCollection();
    }

    /// <summary>
    /// Returns early without touching the charts when no result exists, so the previous curves
    /// remain displayed.
    /// </summary>
    private void UpdateCurves()
    {
        if (IsPending)
            return;

        var motorDetailsResult = GetMotorDetailsResult;
        if (motorDetailsResult == null)
            return;

        // ToList takes a snapshot of the curves currently shown, so the creator receives a list
        // that does not change as the chart's own collection is replaced.
        var formerTorqueOverSpeedCurveClone = MotorChartsViewModel.TorqueOverSpeedCurvesChartViewModel.SpeedCurves.ToList();
        var torqueOverSpeedCurves = new MotorSpeedCurveCreator(false, false).CreateSeries(motorDetailsResult, formerTorqueOverSpeedCurveClone, null);

        var formerPowerOverSpeedCurveClone = MotorChartsViewModel.PowerOverSpeedCurvesChartViewModel.SpeedCurves.ToList();
        // The same creator type builds both charts; the first constructor flag is true only for
        // the power-over-speed series.
        var powerOverSpeedCurves = new MotorSpeedCurveCreator(true, false).CreateSeries(motorDetailsResult, formerPowerOverSpeedCurveClone, null);

        // Null when the result has no complete dimensioning data; it is passed on as null in that
        // case.
        var timeCurveInfos = motorDetailsResult.CompleteDimensioningData?.TimeCurveInfos;

        MotorChartsViewModel.UpdateCurves(torqueOverSpeedCurves, powerOverSpeedCurves, timeCurveInfos);
    }


    /// <summary>
    /// Rebuilds the two force/velocity rows from the stored state; see
    /// GetMotorOperationPointsCollection.
    /// </summary>
    private void UpdateOperatingPointsCollection()
    {
        MotorOperationPointsCollection = GetMotorOperationPointsCollection(_isPending, _errorOccurred, GetMotorDetailsResult);
    }

    private void UpdateOperatingFrequency()
    {
        OperatingFrequency = GetOperatingFrequency(_isPending, _errorOccurred, GetMotorDetailsResult);
    }

    /// <summary>
    /// Returns an empty NumericOutputValue when the result is pending or has an error, when there
    /// is no order number, or when no required output frequency is present. The pending flag still
    /// goes to the model so the row can show its pending state.
    /// </summary>
    private DetailModel GetOperatingFrequency(bool isPending, bool errorOccurred, GetLinearMotorDetailsResult getMotorDetailsResult)
    {
        var frequency = new NumericOutputValue();

        if (!isPending && !errorOccurred)
        {
            if (!string.IsNullOrEmpty(getMotorDetailsResult?.OrderNumber) && getMotorDetailsResult.CompleteDimensioningData?.RequiredOutputFrequency != null)
            {
                frequency = new NumericOutputValue(getMotorDetailsResult.CompleteDimensioningData?.RequiredOutputFrequency, UnitGroupId.Frequency);
            }
        }

        return new DetailModel("ID_MaximumOperatingFrequencyAtVelocity", frequency, isPending);
    }

    /// <summary>
    /// Builds two rows, each pairing a force with a velocity: the thermal load point (Y as force, X
    /// as speed) and the maximum load force with the velocity at which it occurs. Any value that is
    /// not filled stays an empty NumericOutputValue.
    /// </summary>
    private ObservableCollection<DetailModel> GetMotorOperationPointsCollection(bool isPending, bool errorOccurred, GetLinearMotorDetailsResult getMotorDetailsResult)
    {
        var thermalLoadPointX = new NumericOutputValue();
        var thermalLoadPointY = new NumericOutputValue();
        var maxLoadForce = new NumericOutputValue();
        var maxLoadVelocity = new NumericOutputValue();

        if (!isPending && !errorOccurred)
        {
            // This line runs whenever the state is neither pending nor errored. A missing result
            // leaves both rows empty.
            var totalTorque = getMotorDetailsResult?.DimensioningResults;
            if (!string.IsNullOrEmpty(GetMotorDetailsResult?.OrderNumber) && totalTorque != null)
            {
                thermalLoadPointY = new NumericOutputValue(totalTorque.ThermalLoadPoint?.Y, UnitGroupId.Force);
                thermalLoadPointX = new NumericOutputValue(totalTorque.ThermalLoadPoint?.X, UnitGroupId.Speed);

                maxLoadForce = new NumericOutputValue(totalTorque.MaxLoadForce, UnitGroupId.Force);
                maxLoadVelocity = new NumericOutputValue(totalTorque.VelocityAtMaxForce, UnitGroupId.Speed);
            }
        }
        return new ObservableCollection<DetailModel>
        {
            new DetailModel("ID_ThermalRelevantForce", thermalLoadPointY, thermalLoadPointX, _isPending),
            new DetailModel("ID_MaximumForce", maxLoadForce, maxLoadVelocity, _isPending)
        };
    }

    /// <summary>
    /// The helper receives the motor currents, which are null when the result or its dimensioning
    /// data is missing, together with the pending and error flags, and its output is wrapped in a
    /// new collection.
    /// </summary>
    private void UpdateElectricalDataCollection()
    {
        ElectricalDataCollection = new ObservableCollection<DetailModel>(DetailsFactoryHelper.GetElectricalData(GetMotorDetailsResult?.CompleteDimensioningData?.MotorCurrents, _isPending, _errorOccurred));
    }


    /// <summary>
    /// Rebuilds all suitability rows with the current ShowDetails value; this is also the only
    /// refresh done by the show/hide command.
    /// </summary>
    private void UpdateSuitabilityCollection()
    {
        SuitabilityCollection = GetSuitabilityCollection(_isPending, _errorOccurred, _showDetails, GetMotorDetailsResult);
    }

    /// <summary>
    /// This row is always added with its visibility flag true, so thermal utilization shows whether
    /// or not details are expanded. A missing load status gives the Unknown icon, and a missing
    /// utilization leaves all three text fields empty.
    /// </summary>
    private void HandleThermalUtilization(GetLinearMotorDetailsResult getMotorDetailsResult, ObservableCollection<SuitabilityDetailModel> detailModels)
    {
        double? result = getMotorDetailsResult.DimensioningResults?.ThermalUtilization;
        var imageProvider = new ImageProvider(Globalization);
        var icon = imageProvider.GetDimensioningIcon4Result(getMotorDetailsResult.DimensioningStatus?.LoadMotor?.Ok_Mot_thermal_Utilization ?? ValidationResult.Unknown);
        string value = string.Empty;
        string unitId = string.Empty;
        string unitString = string.Empty;

        if (result != null)
        {
            // The utilization is converted together with a reference of 100 in the percentage
            // group, so both share one unit choice; the three returned strings fill the row's
            // three text slots in order.
            var convertedResults = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(result.Value), new SZDouble(100), UnitGroupId.Percentage);
            (value, unitId, unitString) = (convertedResults.Item1, convertedResults.Item2, convertedResults.Item3);
        }
        detailModels.Add(new SuitabilityDetailModel("ID_ThermalUtilization", value, unitId, unitString, icon, false, true));
    }

    /// <summary>
    /// The helper receives the load-case utilization and its status and the electrical braking
    /// utilization and its status, with 100 as reference; its fourth return value is the status
    /// that picks the icon. This row is always visible.
    /// </summary>
    private void HandleMaxUtilization(GetLinearMotorDetailsResult getMotorDetailsResult, ObservableCollection<SuitabilityDetailModel> detailModels)
    {
        var (value, unitId, unitString, result) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
            getMotorDetailsResult.DimensioningResults?.UtilizationOfMaxPossibleForce,
            getMotorDetailsResult.DimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization,
            getMotorDetailsResult.ElectricalBrakingChecksResult?.MotorMaxElectricalForceUtilization,
            getMotorDetailsResult.ElectricalBrakingChecksResult?.Ok_MotorMaxElectricalForceAtVelocity, 100, UnitGroupId.Percentage);

        var icon = new ImageProvider(Globalization).GetDimensioningIcon4Result(result);
        detailModels.Add(new SuitabilityDetailModel("ID_MaxForceUtilization", value, unitId, unitString, icon, false, true));
    }

    /// <summary>
    /// Same helper as above, given the mechanical load force, the braking load point's force (Y)
    /// and the adjusted maximum force. The row is added only when details are shown or the returned
    /// status is Error.
    /// </summary>
    private void HandleMaxMechanicalForce(GetLinearMotorDetailsResult getMotorDetailsResult, ObservableCollection<SuitabilityDetailModel> detailModels, bool showDetails)
    {
        var (value, unitId, unitString, result) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
            getMotorDetailsResult.DimensioningResults?.MaxLoadForce,
            getMotorDetailsResult.DimensioningStatus?.LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic,
            getMotorDetailsResult.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y,
            getMotorDetailsResult.ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalForce,
            getMotorDetailsResult.AdjustedData?.MaxForceAdjusted, UnitGroupId.Force);

        var icon = new ImageProvider(Globalization).GetDimensioningIcon4Result(result);
        if (showDetails || result == ValidationResult.Error)
        {
            detailModels.Add(new SuitabilityDetailModel("ID_MaxMechanicalForce", value, unitId, unitString, icon, false, true));
        }
    }

    /// <summary>
    /// The status falls back to Ok when the chain up to the dimensioning status is missing, so that
    /// case shows the row only when details are expanded.
    /// </summary>
    private void HandleThermalStaticForce(GetLinearMotorDetailsResult getMotorDetailsResult, ObservableCollection<SuitabilityDetailModel> detailModels, bool showDetails)
    {
        double? maxStaticLoadForceAtLowVelocity = getMotorDetailsResult?.CompleteDimensioningData?.DimensioningResults?.MaxStaticLoadForceAtLowVelocity;
        double? maxForceAdjusted = getMotorDetailsResult?.AdjustedData?.ThermalStaticForceDerated;
        var status = getMotorDetailsResult?.CompleteDimensioningData?.DimensioningStatus.LoadMotor.Ok_Mot_Static_WorkLoad_Thermal ?? ValidationResult.Ok;
        if (showDetails || status == ValidationResult.Error)
        {
            string value = string.Empty;
            string adjustedValue = string.Empty;
            string unit = string.Empty;
            string tooltip = string.Empty;
            ImageSource icon = null;

            // When dimensioning used the effective force, the row carries only the derated value
            // and its unit, plus a tooltip. The first value stays empty and the icon stays null.
            if (getMotorDetailsResult?.CompleteDimensioningData?.DimensioningResults?.DimensionedByEffectiveForce == true)
            {
                if (maxForceAdjusted != null)
                {
                    var convertedValue = UnitGlobalization.ConvertValueToOptimalUnit(new SZDouble(maxForceAdjusted.Value), UnitGroupId.Force);
                    (adjustedValue, unit) = (convertedValue.Item1, convertedValue.Item2);
                }
                tooltip = Globalization.GetTranslatedText("Sizer_ID_Tooltip_ThermalStaticTorque");
            }
            else
            {

                icon = new ImageProvider(Globalization).GetDimensioningIcon4Result(status);
                // Both numbers are converted together only when both exist, so they share one
                // unit; if either is missing, all three text fields stay empty but the status icon
                // still shows.
                if (maxStaticLoadForceAtLowVelocity != null && maxForceAdjusted != null)
                {
                    var result = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(maxStaticLoadForceAtLowVelocity.Value), new SZDouble(maxForceAdjusted.Value), UnitGroupId.Force);
                    (value, adjustedValue, unit) = (result.Item1, result.Item2, result.Item3);
                }
            }
            detailModels.Add(new SuitabilityDetailModel("ID_ThermalStaticForceF0", value, adjustedValue, unit, icon, tooltip, false, true));
        }
    }

    /// <summary>
    /// Speed counterpart of HandleMaxMechanicalForce: load velocity, braking load point velocity
    /// (X) and adjusted maximum velocity. It has the same rule of being visible on details or on
    /// Error.
    /// </summary>
    private void HandleMaxMotorVelocity(GetLinearMotorDetailsResult getMotorDetailsResult, ObservableCollection<SuitabilityDetailModel> detailModels, bool showDetails)
    {
        (string value, string unitId, string unitString, var result) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString(
            getMotorDetailsResult.DimensioningResults?.MaxLoadVelocity,
            getMotorDetailsResult.DimensioningStatus?.LoadMotor?.Ok_Mot_WorkSpeed_Max,
            getMotorDetailsResult?.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
            getMotorDetailsResult?.ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalVelocity,
            getMotorDetailsResult?.AdjustedData?.MaxVelocityAdjusted,
            UnitGroupId.Speed);
        var icon = new ImageProvider(Globalization).GetDimensioningIcon4Result(result);
        if (showDetails || result == ValidationResult.Error)
        {
            detailModels.Add(new SuitabilityDetailModel("ID_MaxMotorVelocity", value, unitId, unitString, icon, false, true));
        }
    }
    private void HandleTerminalVoltage(GetLinearMotorDetailsResult getMotorDetailsResult, ObservableCollection<SuitabilityDetailModel> detailModels, bool showDetails)
    {
        // The minimum and maximum mains voltage statuses are merged into one state for the icon
        // and the visibility check; a missing status counts as Irrelevant.
        var sumResult = SumStateCalculator.GetSumState(new List<ValidationResult> { getMotorDetailsResult.DimensioningStatus?.Mains.Ok_Voltage_Min ?? ValidationResult.Irrelevant,
                getMotorDetailsResult.DimensioningStatus?.Mains.Ok_Voltage_Max ?? ValidationResult.Irrelevant });
        var result = UnitGlobalization.ConvertValuesToOptimalUnit(
            new SZDouble(getMotorDetailsResult.CompleteDimensioningData.ProductData.OpData.VoltageMin),
            new SZDouble(getMotorDetailsResult.CompleteDimensioningData.ProductData.OpData.VoltageMax),
            UnitGroupId.Voltage);
        string minVoltage = result.Item1;
        string maxVoltage = result.Item2;
        string unit = result.Item3;
        // The product's allowed range is shown as "min-max" in one unit; for example, min "200"
        // and max "480" give "200-480". The unit comes from that joint conversion.
        string valuesFromTo = minVoltage + "-" + maxVoltage;

        // The terminal voltage is converted on its own and only its formatted value is kept. The
        // row reuses the range's unit string.
        string terminalVoltage = UnitGlobalization.ConvertValueToOptimalUnit(new SZDouble(getMotorDetailsResult.MotorVoltageData.MotorTerminalVoltage, 3), UnitGroupId.Voltage).Item1;

        var icon = new ImageProvider(Globalization).GetDimensioningIcon4Result(sumResult);
        if (showDetails || sumResult == ValidationResult.Error)
        {
            detailModels.Add(new SuitabilityDetailModel("ID_MotorTerminalVoltage", terminalVoltage, valuesFromTo, unit, icon, false, true));
        }
    }

    /// <summary>
    /// The DC link voltage and the product's maximum are converted together so they share one unit.
    /// A missing DC link status becomes Unknown, which shows the row only when details are
    /// expanded.
    /// </summary>
    private void HandleDcLinkVoltage(GetLinearMotorDetailsResult getMotorDetailsResult, ObservableCollection<SuitabilityDetailModel> detailModels, bool showDetails)
    {
        var result = UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble(getMotorDetailsResult.MotorVoltageData.DcLinkVoltage),
            new SZDouble(getMotorDetailsResult.CompleteDimensioningData.ProductData.OpData.MaxDcLinkVoltage), UnitGroupId.Voltage);
        string value = result.Item1;
        string maximum = result.Item2;
        string unit = result.Item3;
        var status = getMotorDetailsResult.DimensioningStatus?.Mains?.Ok_Voltage_DC_Link ?? ValidationResult.Unknown;
        var icon = new ImageProvider(Globalization).GetDimensioningIcon4Result(status);
        if (showDetails || status == ValidationResult.Error)
        {
            detailModels.Add(new SuitabilityDetailModel("ID_InsulationStrength", value, maximum, unit, icon, false, true));
        }
    }

    /// <summary>
    /// No row is added at all when the controller has no ambient conditions. Otherwise the set
    /// altitude is shown against the product's maximum altitude.
    /// </summary>
    private void HandleInstallationAltitude(GetLinearMotorDetailsResult getMotorDetailsResult, ObservableCollection<SuitabilityDetailModel> detailModels, bool showDetails)
    {
        AmbientConditionsMotor ambientConditions = Controller.AmbientConditionsMotor;
        if (ambientConditions is null) return;
        var result = UnitGlobalization.ConvertValuesToOptimalUnit(
            new SZDouble(ambientConditions.CommonConditions.InstallationAltitude),
            new SZDouble(getMotorDetailsResult.CompleteDimensioningData.ProductData.BasicData.AltitudeMax), UnitGroupId.SZLength);
        var value = result.Item1;
        var maximum = result.Item2;
        var unit = result.Item3;
        // A missing altitude status gives the Unknown icon. The visibility check below uses the
        // raw nullable status, so only an explicit Error forces the row to show.
        var icon = new ImageProvider(Globalization).GetDimensioningIcon4Result(getMotorDetailsResult.DimensioningStatus?.Environment?.Ok_Altitude ?? ValidationResult.Unknown);
        var es = getMotorDetailsResult.DimensioningStatus?.Environment?.Ok_Altitude;
        if (showDetails || es == ValidationResult.Error)
        {
            detailModels.Add(new SuitabilityDetailModel("ID_InstallationAltitude", value, maximum, unit, icon, false, true));
        }
    }

    /// <summary>
    /// Same pattern as the altitude row: no ambient conditions means no row, and the ambient
    /// temperature is converted together with the product's maximum temperature.
    /// </summary>
    private void HandleAmbientTemperature(GetLinearMotorDetailsResult getMotorDetailsResult, ObservableCollection<SuitabilityDetailModel> detailModels, bool showDetails)
    {
        AmbientConditionsMotor ambientConditions = Controller.AmbientConditionsMotor;
        if (ambientConditions is null) return;
        var result = UnitGlobalization.ConvertValuesToOptimalUnit(
            new SZDouble(ambientConditions.CommonConditions.AmbientTemperature),
            new SZDouble(getMotorDetailsResult.CompleteDimensioningData.ProductData.BasicData.TemperatureMax), UnitGroupId.Temperature);
        var value = result.Item1;
        var maximum = result.Item2;
        var unit = result.Item3;
        var icon = new ImageProvider(Globalization).GetDimensioningIcon4Result(getMotorDetailsResult.DimensioningStatus?.Environment?.Ok_AmbientTemperature ?? ValidationResult.Unknown);
        var en = getMotorDetailsResult.DimensioningStatus?.Environment?.Ok_AmbientTemperature;
        if (showDetails || en == ValidationResult.Error)
        {
            detailModels.Add(new SuitabilityDetailModel("ID_AmbientTemperature", value, maximum, unit, icon, false, true));
        }
    }

    /// <summary>
    /// Adds a row only for water-cooled motors with ambient conditions present, and only when
    /// details are shown, since no status can force it. The icon is always Ok and the maximum
    /// column stays empty.
    /// </summary>
    private void HandleCoolantTemperature(GetLinearMotorDetailsResult getMotorDetailsResult, ObservableCollection<SuitabilityDetailModel> detailModels, bool showDetails)
    {
        AmbientConditionsMotor ambientConditions = Controller.AmbientConditionsMotor;
        if (ambientConditions is null) return;
        if (getMotorDetailsResult.CompleteDimensioningData?.ProductData?.OpData?.CoolingMethod == CoolingMethodLinearMotor.WaterCooling)
        {
            string maximum = string.Empty;
            var icon = new ImageProvider(Globalization).GetDimensioningIcon4Result(ValidationResult.Ok);
            var coolantTempRated = getMotorDetailsResult.CompleteDimensioningData?.ProductData?.WaterCoolingData?.CoolantTempRated;
            // The rated coolant temperature is passed as null when the product data has none; the
            // provider works out the displayed temperature from it and the ambient conditions.
            var coolantTemperatureProvider = new CoolantTemperatureProvider(true, ambientConditions,
                coolantTempRated != null ? new SZDouble(coolantTempRated.Value) : null);
            var convertValueToOptimalUnit = UnitGlobalization.ConvertValueToOptimalUnit(new SZDouble(coolantTemperatureProvider.GetCoolantTemperature()), UnitGroupId.Temperature);
            var value = convertValueToOptimalUnit.Item1;
            var unit = convertValueToOptimalUnit.Item2;
            if (showDetails)
                detailModels.Add(new SuitabilityDetailModel("ID_CoolantTemperature", value, maximum, unit, icon, false, true));
        }
    }

    /// <summary>
    /// This row is always added. When the controller has no air gap specification, the product's
    /// own air gap is used for both value and maximum.
    /// </summary>
    private void HandleAirGap(GetLinearMotorDetailsResult getMotorDetailsResult, ObservableCollection<SuitabilityDetailModel> detailModels, bool showDetails)
    {
        string value = string.Empty;
        string maximum = string.Empty;
        string unit = string.Empty;
        var airGapCalculated = new SZDouble(getMotorDetailsResult.CompleteDimensioningData.ProductData.BasicData.AirGap);
        var res = UnitGlobalization.ConvertValuesToOptimalUnit(Controller.AirGapDimSpec.GetValueOrDefault(airGapCalculated),
            airGapCalculated, UnitGroupId.Gap);
        (value, maximum, unit) = (res.Item1, res.Item2, res.Item3);

        var status = getMotorDetailsResult.DimensioningStatus?.DimensioningSpecs?.Ok_AirGap ?? ValidationResult.Unknown;
        var icon = new ImageProvider(Globalization).GetDimensioningIcon4Result(status);
        // Any status other than Ok or Warning makes the row visible even with details hidden. For
        // example, a missing status becomes Unknown, and Unknown shows the row.
        var iconError = status != ValidationResult.Warning && status != ValidationResult.Ok;
        detailModels.Add(new SuitabilityDetailModel("ID_AirGap", value, maximum, unit, icon, false, showDetails || iconError));
    }

    /// <summary>
    /// Adds a row with only a name and an icon. It is visible when details are shown or the status
    /// is Error.
    /// </summary>
    private void HandleSimpleStatus(ValidationResult status, string name, ObservableCollection<SuitabilityDetailModel> detailModels, bool showAllDetails)
    {
        ImageSource icon = new ImageProvider(Globalization).GetDimensioningIcon4Result(status);
        var iconError = status == ValidationResult.Error;
        detailModels.Add(new SuitabilityDetailModel(name, string.Empty, string.Empty, string.Empty, icon, false, showAllDetails || iconError));
    }

    private ObservableCollection<SuitabilityDetailModel> GetSuitabilityCollection(bool isPending,
        bool errorOccurred, bool showDetails, GetLinearMotorDetailsResult getMotorDetailsResult)
    {
        // A missing result or missing flags count as false, which selects the placeholder rows
        // below.
        var productAvailable = getMotorDetailsResult?.ProductAvailableInDatabase ?? false;
        var operationalDataAvailable = getMotorDetailsResult?.IsOperationalDataAvailable ?? false;

        // Placeholder rows keep the list's layout while nothing real can be shown. Each has the Ok
        // icon and "ID_NotAvailable" in the unit slot. The first two are always visible and the
        // rest follow showDetails. There is no coolant temperature row here.
        if (isPending || errorOccurred || productAvailable == false || operationalDataAvailable == false)
        {
            ImageSource icon = new ImageProvider(Globalization).GetDimensioningIcon4Result(ValidationResult.Ok);
            return new ObservableCollection<SuitabilityDetailModel>
            {
                new SuitabilityDetailModel("ID_ThermalUtilization", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, true),
                new SuitabilityDetailModel("ID_MaxForceUtilization", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, true),
                new SuitabilityDetailModel("ID_MaxMechanicalForce", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_ThermalStaticForceF0", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_MaxMotorVelocity", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_MotorTerminalVoltage", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_InsulationStrength", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_InstallationAltitude", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_AmbientTemperature", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_AirGap", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_MotorConverterCombination", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_Dimensioning_Specifications", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_MsgDetailsTraversingDistance", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_Axis_PortfolioSelection", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_ValidationOfCurrentCalculability", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_Operating_Conditions", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("ID_SelectedFreqConverter", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
                new SuitabilityDetailModel("Sizer_ID_GantryMotorEqualOrderNumbers_Warning_Title", string.Empty, string.Empty, "ID_NotAvailable", icon, isPending, showDetails),
            };
        }

        // The calls add rows in this order, which is the order shown. Each Handle method decides
        // for itself whether its row is added; altitude, ambient and coolant temperature may add
        // none.
        var collection = new ObservableCollection<SuitabilityDetailModel>();

        HandleThermalUtilization(getMotorDetailsResult, collection);
        HandleMaxUtilization(getMotorDetailsResult, collection);
        HandleMaxMechanicalForce(getMotorDetailsResult, collection, showDetails);
        HandleThermalStaticForce(getMotorDetailsResult, collection, showDetails);
        HandleMaxMotorVelocity(getMotorDetailsResult, collection, showDetails);
        HandleTerminalVoltage(getMotorDetailsResult, collection, showDetails);
        HandleDcLinkVoltage(getMotorDetailsResult, collection, showDetails);
        HandleInstallationAltitude(getMotorDetailsResult, collection, showDetails);
        HandleAmbientTemperature(getMotorDetailsResult, collection, showDetails);
        HandleCoolantTemperature(getMotorDetailsResult, collection, showDetails);
        HandleAirGap(getMotorDetailsResult, collection, showDetails);

        HandleSimpleStatus(getMotorDetailsResult.DimensioningStatus.Constraints.Ok_DriveSystem, "ID_MotorConverterCombination", collection, showDetails);
        HandleSimpleStatus(getMotorDetailsResult.DimensioningStatus.Ok_DimensioningSpecs, "ID_Dimensioning_Specifications", collection, showDetails);
        HandleSimpleStatus(getMotorDetailsResult.DimensioningStatus.DimensioningSpecs.Ok_TraversingDistance, "ID_MsgDetailsTraversingDistance", collection, showDetails);
        HandleSimpleStatus(getMotorDetailsResult.DimensioningStatus.Ok_PortfolioSettings, "ID_Axis_PortfolioSelection", collection, showDetails);
        // A missing current calculability status counts as Ok, so this row then shows only with
        // details expanded.
        HandleSimpleStatus(getMotorDetailsResult.CompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable ?? ValidationResult.Ok, "ID_ValidationOfCurrentCalculability", collection, showDetails);
        HandleSimpleStatus(getMotorDetailsResult.DimensioningStatus.OkOperatingConditions, "ID_Operating_Conditions", collection, showDetails);
        HandleSimpleStatus(getMotorDetailsResult.DimensioningStatus.OkSelectedFreqConv, "ID_SelectedFreqConverter", collection, showDetails);
        // The visibility flag here is the mismatch itself, so this warning appears whenever the
        // gantry sides differ, whatever the details setting.
        HandleSimpleStatus(getMotorDetailsResult.GantrySidesMatch ? ValidationResult.Ok : ValidationResult.Warning, "Sizer_ID_GantryMotorEqualOrderNumbers_Warning_Title", collection, !getMotorDetailsResult.GantrySidesMatch);
        return collection;
    }

    /// <summary>
    /// Holds a text id, not display text; the command switches it between the show and hide ids.
    /// </summary>
    public string MotorSuitabilityDetailsButton
    {
        get => _motorSuitabilityDetailsButton;
        set => SetProperty(ref _motorSuitabilityDetailsButton, value);
    }

    public DelegateCommand ShowHideMotorDetailsCommand { get; private set; }
    /// <summary>
    /// Always executable, so the toggle is never disabled, even while a result is pending.
    /// </summary>
    private bool OnShowHideMotorDetailCommandCanExecute() => true;

    /// <summary>
    /// Flips ShowDetails and its label, then rebuilds only the suitability rows from the stored
    /// result; operating points, frequency, electrical data and curves keep their current contents.
    /// </summary>
    private void OnShowHideMotorDetailCommandExecute()
    {
        ShowDetails = !ShowDetails;
        MotorSuitabilityDetailsButton = ShowDetails ? "ID_Hide_Details" : "ID_Show_Details";

        UpdateSuitabilityCollection();
    }

    /// <summary>
    /// Set by the constructor and overwritten from the controller strategy on every non-pending
    /// update; the chart view model keeps the value it received at Initialize.
    /// </summary>
    public bool ConsiderOptions
    {
        get => _considerOptions;
        set => SetProperty(ref _considerOptions, value);
    }

    public bool ShowDetails
    {
        get => _showDetails;
        set => SetProperty(ref _showDetails, value);
    }

    public bool IsPending
    {
        get => _isPending;
        set => SetProperty(ref _isPending, value);
    }

    public bool ErrorOccurred
    {
        get => _errorOccurred;
        set => SetProperty(ref _errorOccurred, value);
    }

    public bool ShowNoMotorSelected
    {
        get => _showNoMotorSelected;
        set => SetProperty(ref _showNoMotorSelected, value);
    }

    public bool ShowMotorNotAvailableInDatabase
    {
        get => _showMotorNotAvailableInDatabase;
        set => SetProperty(ref _showMotorNotAvailableInDatabase, value);
    }

    public bool ShowSolution
    {
        get => _showSolution;
        set => SetProperty(ref _showSolution, value);
    }

    public ObservableCollection<DetailModel> MotorOperationPointsCollection
    {
        get => _motorOperationPointsCollection;
        set => SetProperty(ref _motorOperationPointsCollection, value);
    }

    public DetailModel OperatingFrequency
    {
        get => _operatingFrequency;
        set => SetProperty(ref _operatingFrequency, value);
    }

    public ObservableCollection<SuitabilityDetailModel> SuitabilityCollection
    {
        get => _suitabilityCollection;
        set => SetProperty(ref _suitabilityCollection, value);
    }

    public ObservableCollection<DetailModel> ElectricalDataCollection
    {
        get => _electricalDataCollection;
        set => SetProperty(ref _electricalDataCollection, value);
    }

    /// <summary>
    /// Created in Initialize and set to null in Deinitialize; UpdateCurves uses it without a null
    /// check.
    /// </summary>
    public MotorChartsViewModel MotorChartsViewModel { get; private set; }


    /// <summary>
    /// Only forwards the motor's ids to the controller, with nulls when no motor model is given.
    /// This view model's displayed data changes only when the controller later raises
    /// DetailsChanged.
    /// </summary>
    public void SetMotorToShowDetails(LinearMotorUiBaseTypeModel motorToShowDetails, bool useSelectedBaseTypeFromPersistence, bool considerOptions)
    {
        Controller.SetMotorToShowDetails(
            motorToShowDetails?.DataId,
            motorToShowDetails?.AssumedFreqConvSeriesId,
            useSelectedBaseTypeFromPersistence,
            considerOptions);
    }
}
