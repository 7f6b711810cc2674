/*
 * Turns one drive-system details result, a geared motor with its gearbox, into row models for a
 * details panel: motor operating points, motor suitability checks, mechanical brake checks,
 * gearbox suitability and gearbox product data. The private computed properties walk into the
 * result with null-conditional access. Each public getter first checks the pending and error flags
 * held by the base class, and then the data it needs. When data is missing, most getters still
 * return their rows, with empty values, "ID_NotAvailable" text and an Unknown icon. Private
 * helpers turn raw values into display strings through the unit globalization and pick status
 * icons from a ValidationResult. All state is set in the constructor and never changes afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Helpers;
using Desktop.Motor.UI.Frontend.Common.Models;
using Cyravex.Collections.Generic;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using static Shared.Common.DomainModel.Commons.Formatting;

namespace Desktop.Motor.UI.Frontend.DriveSystemModels
{
    /// <summary>
    /// Bound to one details result and one pair of pending/error flags. Nothing is reassigned after
    /// construction, so showing a different result needs a different instance.
    /// </summary>
    public sealed class DriveSystemDetailsFactory : DetailFactory
    {
        /// <summary>
        /// May be null. Every derived property below then yields null, and the getters fall back to
        /// their placeholder rows.
        /// </summary>
        private GetDriveSystemDetailsResult DriveSystemDetailsResult { get; }

        /// <summary>
        /// Root of the property chain. It is null when either the result or its geared-motor data
        /// is null, and every property below builds on it, so a single missing link nulls all of
        /// them.
        /// </summary>
        private GearedMotorOrDriveSystemData DriveSystemData => DriveSystemDetailsResult?.GearedMotorOrDriveSystemData;
        /// <summary>
        /// Gearbox check statuses. The gearbox rows read their Ok_Gear_* results from here.
        /// </summary>
        private GearBoxDimensioningStatus GbDimStatus => DriveSystemData?.GearBoxDimensioningStatus;
        /// <summary>
        /// Computed gearbox values, such as utilizations, oil temperature, lever arm and bearing
        /// lifetimes.
        /// </summary>
        private GearBoxDimensioningResults GbDimResults => DriveSystemData?.GearBoxDimensioningResults;

        /// <summary>
        /// Motor dimensioning data. The motor results, the electrical braking checks, the adjusted
        /// data and the product data are all read from it.
        /// </summary>
        private MotorCompleteDimensioningData MotorDimData => DriveSystemData?.MotorCompleteDimensioningData;
        private RotaryMotorDimensioningResults MotorDimResults => MotorDimData?.DimensioningResults;
        /// <summary>
        /// Braking load points and their statuses. Several rows use these as a second value beside
        /// the normal load value.
        /// </summary>
        private ElectricalBrakingChecksResult ElectricalBrakingChecksResult => MotorDimData?.ElectricalBrakingChecksResult;

        /// <summary>
        /// Gearbox catalog data, which supplies the limits and shaft sizes.
        /// </summary>
        private GearBoxData GbData => DriveSystemData?.GearBoxData;

        private SuitabilityDetailHelper DetailHelper { get; }
        private IReadOnlyAxis ReadOnlyAxis { get; }
        /// <summary>
        /// Converts a value and its limit into strings in one common optimal unit.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();
        /// <summary>
        /// When false, no bearing lifetime rows appear in the gearbox suitability list, neither in
        /// the available case nor in the placeholder case.
        /// </summary>
        private bool IsEnableBearingLifetime { get; }

        /// <summary>
        /// Example: not pending, no error, and IsProductAvailableInDatabase null. The ?? turns null
        /// into false, so both gearbox lists show their placeholder rows.
        /// </summary>
        private bool IsSuitabilityDataAvailable =>
            !_isPending && !_errorOccurred && (DriveSystemDetailsResult?.IsProductAvailableInDatabase ?? false);

        /// <summary>
        /// The flags and the globalization go to the base class, which exposes them as _isPending,
        /// _errorOccurred and _globalization. DetailHelper is built on the same globalization.
        /// </summary>
        public DriveSystemDetailsFactory(bool isPending, bool errorOccurred, bool isEnableBearingLifetime,
            IReadOnlyAxis readOnlyAxis, ISizerGlobalization globalization,
            GetDriveSystemDetailsResult driveSystemDetailsResult)
            : base(isPending, errorOccurred, globalization)
        {
            DriveSystemDetailsResult = driveSystemDetailsResult;
            DetailHelper = new SuitabilityDetailHelper(globalization);
            ReadOnlyAxis = readOnlyAxis;
            IsEnableBearingLifetime = isEnableBearingLifetime;
        }

        /// <summary>
        /// A drive system result holds no integrated components data, so these lists stay empty, as the helper gives
        /// them for missing data.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetIntegratedMotorData() => Helper.GetIntegratedMotorDataModels(null);

        public override IEnumerable<SuitabilityDetailModel> GetIntegratedConverterData() => Helper.GetIntegratedConverterDataModels(null);

        /// <summary>
        /// Always returns exactly two rows. Their values stay empty NumericOutputValue instances
        /// unless the factory is not pending, no error occurred, a motor product id is set and
        /// motor results exist.
        /// </summary>
        public override IEnumerable<DetailModel> GetMotorOperationsPoints()
        {
            var maxEffectiveTorquePercentage = new NumericOutputValue();
            var latexMaxEffectiveTorquePercentage = new NumericOutputValue();
            var maxEffectiveTorque = new NumericOutputValue();
            var speedAtMaxEffectiveTorque = new NumericOutputValue();
            if (!_isPending && !_errorOccurred)
            {
                if (DriveSystemDetailsResult?.MotorProductDataId != null && MotorDimResults != null)
                {
                    // The first row pairs the thermal load point's Y, in the torque group, with
                    // its X, in the speed group. If the point is missing, both values are built
                    // from null.
                    maxEffectiveTorquePercentage = new NumericOutputValue(MotorDimResults.ThermalLoadPoint?.Y,
                        UnitGroupId.IdUnitGroupTorqueNm);
                    latexMaxEffectiveTorquePercentage = new NumericOutputValue(MotorDimResults.ThermalLoadPoint?.X,
                        UnitGroupId.IdUnitGroupCentralRPM);
                    // The second row pairs the maximum load torque with the speed at which it
                    // occurs.
                    maxEffectiveTorque =
                        new NumericOutputValue(MotorDimResults.MaxLoadTorque, UnitGroupId.IdUnitGroupTorqueNm);
                    speedAtMaxEffectiveTorque =
                        new NumericOutputValue(MotorDimResults.SpeedAtMaxTorque, UnitGroupId.IdUnitGroupCentralRPM);
                }
            }

            return new ObservableCollection<DetailModel>
            {
                new("ID_EffectiveTorque", maxEffectiveTorquePercentage, latexMaxEffectiveTorquePercentage, _isPending,
                    true),
                new("ID_MaximumTorque", maxEffectiveTorque, speedAtMaxEffectiveTorque, _isPending, true)
            };
        }

        /// <summary>
        /// Each row starts as null and the overload list starts empty. If the factory is pending,
        /// an error occurred or the product is not in the database, none is filled and the result
        /// is an empty sequence. Otherwise every builder below runs.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetSuitabilityData(bool showDetails)
        {
            SuitabilityDetailModel thermalUtilizationDetailModel = null;
            SuitabilityDetailModel maxTorqueUtilizationDetailModel = null;
            SuitabilityDetailModel maxMechanicalTorqueDetailModel = null;
            SuitabilityDetailModel maxMotorSpeedDetailModel = null;
            SuitabilityDetailModel lineVoltageDetailModel = null;
            SuitabilityDetailModel installationAltitudeDetailModel = null;
            SuitabilityDetailModel ambientTemperatureDetailModel = null;
            SuitabilityDetailModel operatingConditionsDetailModel = null;
            SuitabilityDetailModel axisPortfolioSelectionDetailModel = null;
            SuitabilityDetailModel dimensioningSpecificationsDetailModel = null;
            SuitabilityDetailModel loadDistributionOrderNumberWarningDetailModel = null;
            IList<SuitabilityDetailModel> suitabilityMotorUtilizationsDataTmp = new List<SuitabilityDetailModel>();
            SuitabilityDetailModel maxElectricalTorqueUtilisationDetailModel = null;

            if (!_isPending && !_errorOccurred)
            {
                if (DriveSystemDetailsResult?.IsProductAvailableInDatabase ?? false)
                {
                    MotorDimensioningStatus dimensioningStatus = MotorDimData?.DimensioningStatus;
                    // Lifted comparison: a missing status chain gives null, and null compared with
                    // Error is false, so the row is not forced visible.
                    var showInstallationAltitudeHasError = dimensioningStatus?.Environment?.Ok_Altitude ==
                                                           ValidationResult.Error;
                    var showAmbientTemperatureHasError =
                        dimensioningStatus?.Environment?.Ok_AmbientTemperature ==
                        ValidationResult.Error;
                    // Each show*HasError flag is ORed with showDetails in its Create method, so an
                    // Error status makes the row visible even when details are hidden.
                    bool showOperatingConditionHasError =
                        (dimensioningStatus?.OkOperatingConditions ?? ValidationResult.Unknown) ==
                        ValidationResult.Error;
                    bool showPortFolioSettingsHasError =
                        (dimensioningStatus?.Ok_PortfolioSettings ?? ValidationResult.Unknown) ==
                        ValidationResult.Error;
                    bool
                        showDimSpecsHasError = (DriveSystemData?.Ok_DimensioningSpecifications ??
                                                ValidationResult.Unknown) ==
                                               ValidationResult.Error;

                    // These raw statuses choose the row icons. A missing status becomes Unknown.
                    ValidationResult resultOperatingCondition = dimensioningStatus?.OkOperatingConditions ??
                                                                ValidationResult.Unknown;
                    ValidationResult resultPortFolioSettings = dimensioningStatus?.Ok_PortfolioSettings ??
                                                               ValidationResult.Unknown;
                    ValidationResult resultDimSpecs =
                        DriveSystemData?.Ok_DimensioningSpecifications ?? ValidationResult.Unknown;

                    // Computed before the rows are built, because this text replaces the
                    // configuration tooltip on the maximum motor speed row whenever it is
                    // non-empty.
                    var fillMaxLoadSpeedInfoText = FillMaxLoadSpeedInfoText(MotorDimData);

                    thermalUtilizationDetailModel = CreateThermalUtilizationDetailModel(dimensioningStatus);
                    maxTorqueUtilizationDetailModel = CreateMaxTorqueUtilizationDetailModel(MotorDimResults,
                        dimensioningStatus, ElectricalBrakingChecksResult);
                    // Replaces the empty default with the helper's overload rows. They are placed
                    // after the three utilization rows in the output.
                    suitabilityMotorUtilizationsDataTmp = Helper.GetOverloadModels(
                        dimensioningStatus?.LoadMotor?.Ok_Mot_Overload_Utilization ?? ValidationResult.Unknown,
                        MotorDimResults?.OverloadResults);

                    // Static torque row. It gets the derated thermal static torque, the static
                    // thermal status, the maximum static load torque at low speed and the
                    // dimensioned-by-effective-torque value.
                    maxElectricalTorqueUtilisationDetailModel = Helper.GetDetailThermalStaticTorque(
                        MotorDimData?.AdjustedData?.ThermalStaticTorqueDerated,
                        dimensioningStatus?.LoadMotor?.Ok_Mot_Static_WorkLoad_Thermal,
                        MotorDimResults?.MaxStaticLoadTorqueAtLowSpeed,
                        MotorDimResults?.DimensionedByEffectiveTorque,
                        showDetails
                    );

                    maxMechanicalTorqueDetailModel = CreateMaxMechanicalTorqueDetailModel(showDetails,
                        MotorDimResults,
                        MotorDimData, dimensioningStatus,
                        ElectricalBrakingChecksResult);
                    maxMotorSpeedDetailModel = CreateMaxMotorSpeedDetailModel(showDetails, MotorDimResults,
                        dimensioningStatus,
                        ElectricalBrakingChecksResult, fillMaxLoadSpeedInfoText);
                    lineVoltageDetailModel = CreateLineVoltageDetailModel(showDetails);
                    installationAltitudeDetailModel =
                        CreateInstallationAltitudeDetailModel(showDetails, showInstallationAltitudeHasError);
                    ambientTemperatureDetailModel =
                        CreateAmbientTemperatureDetailModel(showDetails, showAmbientTemperatureHasError);
                    operatingConditionsDetailModel = CreateOperatingConditionsDetailModel(showDetails,
                        resultOperatingCondition,
                        showOperatingConditionHasError);
                    axisPortfolioSelectionDetailModel = CreateAxisPortfolioSelectionDetailModel(showDetails,
                        resultPortFolioSettings,
                        showPortFolioSettingsHasError);
                    dimensioningSpecificationsDetailModel =
                        CreateDimensioningSpecificationsDetailModel(showDetails, resultDimSpecs, showDimSpecsHasError);
                    // The result is dereferenced without ?. here. This branch is reached only when
                    // IsProductAvailableInDatabase returned true, which requires a non-null
                    // result.
                    loadDistributionOrderNumberWarningDetailModel =
                        CreateLoadDistributionOrderNumberWarningDetailModel(
                            DriveSystemDetailsResult.LoadDistributionMotorSidesMatch,
                            DriveSystemDetailsResult.LoadDistributionType);
                }
            }

            // Sets the display order: thermal, torque and electrical utilization, then the
            // overload rows, then mechanical torque, speed, voltage, altitude, temperature,
            // operating conditions, portfolio, dimensioning specifications and the load
            // distribution warning.
            ObservableCollection<SuitabilityDetailModel> values = new ObservableCollection<SuitabilityDetailModel>
            {
                thermalUtilizationDetailModel, maxTorqueUtilizationDetailModel,
                maxElectricalTorqueUtilisationDetailModel
            };
            values.AddRange(suitabilityMotorUtilizationsDataTmp);
            values.Add(maxMechanicalTorqueDetailModel);
            values.Add(maxMotorSpeedDetailModel);
            values.Add(lineVoltageDetailModel);
            values.Add(installationAltitudeDetailModel);
            values.Add(ambientTemperatureDetailModel);
            values.Add(operatingConditionsDetailModel);
            values.Add(axisPortfolioSelectionDetailModel);
            values.Add(dimensioningSpecificationsDetailModel);
            values.Add(loadDistributionOrderNumberWarningDetailModel);
            // Drops the rows that stayed null, for example all single rows while pending. The
            // filter is lazy over the collection built above.
            return values.Where(x => x != null);
        }

        public override IEnumerable<SuitabilityDetailModel> GetInertiaData()
        {
            // Hands the motor data and the configuration changes to the base implementation.
            // Either of them may be null.
            return GetInertiaData(MotorDimData, DriveSystemDetailsResult?.ConfigurationChanges);
        }

        /// <summary>
        /// Starts from placeholder values: empty strings, a "ID_NotAvailable" gravitational limit
        /// and an Unknown icon. These survive whenever the brake data is incomplete.
        /// </summary>
        public override IEnumerable<SuitabilityDetailModel> GetMechanicalBrakeSuitabilityData(bool show,
            bool withEmergencyStopCheck)
        {
            string gravitationalTorque = string.Empty;
            string gravitationalTorqueLimit = "ID_NotAvailable";
            string gravitationalTorqueConverterValue = string.Empty;
            string tooltipGravitationalCheck = string.Empty;
            ImageSource gravitationalTorqueOk =
                new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult.Unknown);
            string outputLoadSafetyFactorAsync = string.Empty;
            string outputLoadSafetyFactorAsyncLimit = string.Empty;
            string safetyFactorMotorTooltip = string.Empty;
            string safetyFactorAsyncName = string.Empty;
            string outputLoadSafetyFactorAsyncEms = string.Empty;
            string safetyFactorLoadLimitEms = string.Empty;
            string safetyFactorLoadTooltipEms = string.Empty;

            if (!_isPending && !_errorOccurred)
            {
                // Reads the four parts of the mechanical brake dimensioning data: check result,
                // catalog data, check status and check limits.
                var checkResultCataService = MotorDimData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckResult;
                var catalogData =
                    MotorDimData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCatalogData;
                var checkStatus =
                    MotorDimData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckStatus;
                var limitStatus =
                    MotorDimData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckLimits;

                GearedMotorOrDriveSystemData driveSystemData = DriveSystemDetailsResult?.GearedMotorOrDriveSystemData;

                // The == false test also rejects a null id, because a null chain gives null and
                // null is not equal to false. Inside, the gravitational torque and its limit are
                // converted together, so both show in the same unit. The middle tuple element is
                // the converter-compatible value.
                if (DriveSystemDetailsResult?.MotorProductDataId?.IsBaseTypeDataIdNullOrEmpty() == false &&
                    catalogData != null && driveSystemData != null && checkResultCataService != null)
                {
                    // gravitationalCheck

                    (gravitationalTorque, gravitationalTorqueConverterValue, gravitationalTorqueLimit) =
                        UnitGlobalization.ConvertValuesToOptimalUnit(
                            checkResultCataService.GravitationalTorque,
                            limitStatus.GravitationalTorqueLimit,
                            UnitGroupId.IdUnitGroupTorqueNm);

                    tooltipGravitationalCheck =
                        _globalization.GetTranslatedText("ID_Brake_GravitationalTorque_Tooltip", true);
                    // The icon reflects the gravitational torque check status instead of the
                    // Unknown default.
                    gravitationalTorqueOk =
                        new ImageProvider(_globalization).GetDimensioningIcon4Result(checkStatus.Ok_GravitationalTorque);

                    // safetyFactorMotorCheck
                    if (double.IsInfinity(checkResultCataService.SafetyFactorMotor.Value))
                    {
                        // An infinite motor safety factor is shown as the translated not-available
                        // text, not as a number.
                        outputLoadSafetyFactorAsync = _globalization.GetTranslatedText("ID_NotAvailable", true);
                    }
                    else
                    {
                        (outputLoadSafetyFactorAsync, _) = UnitGlobalization.ConvertValueToOptimalUnit(
                            checkResultCataService.SafetyFactorMotor,
                            UnitGroupId.IdUnitGroupNone);
                    }

                    safetyFactorMotorTooltip =
                        _globalization.GetTranslatedText("ID_Brake_SafetyFactor_Motor_Tooltip", true);

                    // The row name key is set only in this branch. With incomplete data, the motor
                    // safety factor row has an empty name.
                    safetyFactorAsyncName =
                        "Sizer_ID_Brake_SafetyFactorAsync";

                    // safetyFactorLoadEmsCheck

                    if (double.IsInfinity(checkResultCataService.SafetyFactorLoad.Value))
                    {
                        // Same infinity handling as above, applied to the load safety factor.
                        outputLoadSafetyFactorAsyncEms = _globalization.GetTranslatedText("ID_NotAvailable", true);
                    }
                    else
                    {
                        (outputLoadSafetyFactorAsyncEms, _) = UnitGlobalization.ConvertValueToOptimalUnit(
                            checkResultCataService.SafetyFactorLoad,
                            UnitGroupId.IdUnitGroupNone);
                    }

                    safetyFactorLoadTooltipEms =
                        _globalization.GetTranslatedText("ID_Brake_SafetyFactor_Load_Tooltip", true);
                }
            }

            // Both limit strings for the safety factors stay empty on every path. When show is
            // true, only the motor safety factor row is returned.
            if (show)
            {
                return new ObservableCollection<SuitabilityDetailModel>
                {
                    new(safetyFactorAsyncName, outputLoadSafetyFactorAsync, string.Empty,
                        outputLoadSafetyFactorAsyncLimit, null, safetyFactorMotorTooltip, _isPending,
                        true),
                };
            }

            // Otherwise three rows are returned: gravitational torque with its limit and icon, the
            // motor safety factor, and the brake torque to maximum static load torque ratio.
            return new ObservableCollection<SuitabilityDetailModel>
            {
                new("ID_Brake_GravitationalTorque", string.Empty, string.Empty, gravitationalTorque,
                    gravitationalTorqueConverterValue, gravitationalTorqueLimit, gravitationalTorqueOk, _isPending,
                    true,
                    tooltipGravitationalCheck),
                new(safetyFactorAsyncName, outputLoadSafetyFactorAsync, string.Empty,
                    outputLoadSafetyFactorAsyncLimit, null, safetyFactorMotorTooltip, _isPending,
                    true),
                new("ID_BrakeTorque_DividedBy_MaxStaticLoadTorque", outputLoadSafetyFactorAsyncEms, string.Empty,
                    safetyFactorLoadLimitEms, null, safetyFactorLoadTooltipEms, _isPending, true),
            };
        }

        public override IEnumerable<SuitabilityDetailModel> GetMechanicalBrakingDetailsData(bool showWithoutMechanics,
            bool
                showDetails, MechanicalBrakeDimensioningData dimensioningData, bool isMotorDataAvailable,
            bool withEmergencyCheck, string criticalMoveText)
        {
            // Forwards every argument to the base internal method unchanged and adds true as its
            // last argument.
            return GetMechanicalBrakingDetailsDataInternal(showWithoutMechanics, showDetails, dimensioningData,
                isMotorDataAvailable,
                withEmergencyCheck, criticalMoveText, true);
        }

        public override DetailModel GetOperatingFrequency()
        {
            var freqOut = new NumericOutputValue();
            // Despite its name, this flag is true when MotorProductDataId is non-null.
            bool isBaseTypeDataIdNullOrEmpty = DriveSystemDetailsResult?.MotorProductDataId != null;

            bool isRequiredOutputFrequencyAvailable = MotorDimData?.RequiredOutputFrequency != null;
            // A frequency is shown only when the factory is not pending, no error occurred, the id
            // is present and a required output frequency exists. In every other case the row
            // carries an empty value.
            if (!_isPending && !_errorOccurred && isBaseTypeDataIdNullOrEmpty && isRequiredOutputFrequencyAvailable)
            {
                freqOut = new NumericOutputValue(MotorDimData?.RequiredOutputFrequency,
                    UnitGroupId.IdUnitGroupFrequencyHz);
            }

            // Always returns one row, so the layout stays the same whether or not a value exists.
            return new DetailModel("ID_MaximumOperatingFrequency", freqOut, _isPending);
        }

        public override DetailModel GetFieldWeakeningFactor()
        {
            var fieldWeakeningFactor = new NumericOutputValue();
            bool isBaseTypeDataIdNullOrEmpty = DriveSystemDetailsResult?.MotorProductDataId != null;

            bool isFieldWeakeningFactorAvailable = MotorDimData?.FieldWeakeningFactor != null;
            // Same gate as the operating frequency row. The factor is unitless, so it uses the
            // None unit group.
            if (!_isPending && !_errorOccurred && isBaseTypeDataIdNullOrEmpty && isFieldWeakeningFactorAvailable)
            {
                fieldWeakeningFactor =
                    new NumericOutputValue(MotorDimData?.FieldWeakeningFactor, UnitGroupId.IdUnitGroupNone);
            }

            return new DetailModel("ID_FieldWeakeningFactor", fieldWeakeningFactor, _isPending);
        }

        /// <summary>
        /// An iterator. The properties are read only when the sequence is enumerated, not when the
        /// method is called. With data it yields oil temperature, utilization, torque and speed
        /// rows. Without data it yields three placeholder rows, or five when bearing lifetime is
        /// enabled.
        /// </summary>
        public IEnumerable<SuitabilityDetailModel> GetGearBoxSuitabilityData(bool showDetails)
        {
            if (IsSuitabilityDataAvailable)
            {
                yield return GetOilTemperatureAtGearbox();
                // When an output-shaft utilization exists, the torque utilization row gets its
                // tooltip and a radial force row follows it. Otherwise only the torque utilization
                // row appears, without a tooltip.
                if (GbDimResults?.MechanicalUtilizationOutputShaft != null)
                {
                    yield return GetMaxTorqueUtilisationAtGearbox(true);
                    yield return RadialForceAtGearbox(showDetails);
                }
                else
                {
                    yield return GetMaxTorqueUtilisationAtGearbox();
                }

                yield return OutputTorqueAtGearbox(showDetails);
                // The emergency-off rows appear only when their builders return a model, which
                // requires a braking load point.
                if (GetOutputTorqueEmergencyOffAtGearbox(showDetails) is { } outputTorqueEmergencyOffAtGearbox)
                {
                    yield return outputTorqueEmergencyOffAtGearbox;
                }

                yield return GetInputSpeedAtGearbox(showDetails);
                if (GetInputSpeedEmergencyOffAtGearbox(showDetails) is { } inputSpeedEmergencyOffAtGearbox)
                {
                    yield return inputSpeedEmergencyOffAtGearbox;
                }

                if (IsEnableBearingLifetime)
                {
                    // With an output-shaft lifetime, two lifetime rows with tooltips are yielded.
                    // Otherwise one torque lifetime row is yielded without a tooltip, showing
                    // "ID_NotAvailable" if the lifetime is also null.
                    if (GbDimResults?.BearingLifetimeOutputShaft != null)
                    {
                        yield return GetSuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Torque",
                            GbDimResults.BearingLifetime, "ID_Period_h", showDetails,
                            "ID_Bearing_Lifetime_Tooltip");
                        yield return GetSuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Radial_Force",
                            GbDimResults.BearingLifetimeOutputShaft, "ID_Period_h", showDetails,
                            "ID_Bearing_Lifetime_OutputShaft_Tooltip");
                    }
                    else
                    {
                        yield return GetSuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Torque",
                            GbDimResults?.BearingLifetime, "ID_Period_h",
                            showDetails);
                    }
                }
            }
            else
            {
                // The placeholder set has no oil temperature, utilization or radial force rows, so
                // its row count differs from the available case.
                var image = new ImageProvider(_globalization)
                    .GetDimensioningIcon4Result(ValidationResult.Unknown);

                yield return new SuitabilityDetailModel("ID_OutputTorque", string.Empty, string.Empty, "ID_NotAvailable",
                    image, _isPending, showDetails);
                yield return new SuitabilityDetailModel("ID_OutputTorqueEmergencyOff", string.Empty, string.Empty,
                    "ID_NotAvailable", image, _isPending, showDetails);
                yield return new SuitabilityDetailModel("ID_InputSpeed", string.Empty, string.Empty, "ID_NotAvailable",
                    image, _isPending, showDetails);
                if (IsEnableBearingLifetime)
                {
                    yield return new SuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Torque", string.Empty,
                        string.Empty, "ID_NotAvailable", image, _isPending, showDetails);
                    yield return new SuitabilityDetailModel("ID_RadialForce_Bearing_Lifetime_Radial_Force", string.Empty,
                        string.Empty, "ID_NotAvailable", image, _isPending, showDetails);
                }
            }
        }

        /// <summary>
        /// Returns null, and so no row, when the gearbox braking load point has no torque. The
        /// shown value is the larger of the peak output torque and the braking torque.
        /// </summary>
        private SuitabilityDetailModel GetOutputTorqueEmergencyOffAtGearbox(bool showDetails)
        {
            if (ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y == null)
            {
                return null;
            }

            // Only the Standard category reads the standard peak load point. Every other category,
            // null included, reads the planetary output torque.
            var outputTorqueAtGearbox =
                DriveSystemData?.GearboxCategory == GearboxCategory.Standard
                    ? DriveSystemData?.GearBoxDimensioningDetailResults?.PeakLoadPoint?.Y
                    : DriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.Actual?.Value;

            // A missing output torque counts as 0. Example: output torque 120 Nm and braking
            // torque 150 Nm give 150 Nm.
            var valueNm = Math.Max(outputTorqueAtGearbox ?? 0,
                ElectricalBrakingChecksResult.GearboxBrakingLoadPoint.Y);

            // Strict comparison. With a limit of 160 Nm, 150 Nm is Ok. A value of exactly 160 Nm
            // is Error.
            var okValue = valueNm < GbData.EmergencyOutputTorque.Value
                ? ValidationResult.Ok
                : ValidationResult.Error;

            return GetSuitabilityDetailModelWithLimit("ID_OutputTorqueEmergencyOff", new SZDouble(valueNm),
                GbData?.EmergencyOutputTorque,
                okValue, UnitGroupId.IdUnitGroupTorqueNm, showDetails);
        }

        private SuitabilityDetailModel GetInputSpeedAtGearbox(bool showDetails)
        {
            // This test is on Planetary, so any other category, null included, takes the standard
            // status and MaxInputSpeed. The torque rows branch the other way, on Standard.
            var status = DriveSystemData?.GearboxCategory == GearboxCategory.Planetary
                ? DriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.InputSpeed?.Status
                : GbDimStatus?.Mechanical.Ok_Gear_Speed_Max;
            var inputSpeedAsyncMotorBasedValue = DriveSystemData?.GearboxCategory == GearboxCategory.Planetary
                ? DriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.InputSpeed?.RangeMaxLimit
                : GbData?.MaxInputSpeed;

            // The actual input speed is the motor's maximum load speed, or 0 when it is missing.
            var inputSpeedAtGearbox = MotorDimData?.DimensioningResults?.MaxLoadSpeed != null
                ? new SZDouble(MotorDimData.DimensioningResults.MaxLoadSpeed.Value)
                : new SZDouble(0);

            return GetSuitabilityDetailModelWithLimit("ID_InputSpeed", inputSpeedAtGearbox,
                inputSpeedAsyncMotorBasedValue,
                status, UnitGroupId.IdUnitGroupCentralRPM, showDetails);
        }

        private SuitabilityDetailModel GetInputSpeedEmergencyOffAtGearbox(bool showDetails)
        {
            // No braking speed means no row. When there is one, it is checked against the gearbox
            // MaxInputSpeed whatever the category, with the status from the electrical braking
            // checks.
            if (ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X == null)
            {
                return null;
            }

            var status = ElectricalBrakingChecksResult.Ok_GearboxMaxInputSpeed;

            return GetSuitabilityDetailModelWithLimit("Sizer_ID_InputSpeed_Braking", new SZDouble(
                    ElectricalBrakingChecksResult.MotorBrakingLoadPoint.X), GbData?.MaxInputSpeed, status,
                UnitGroupId.IdUnitGroupCentralRPM, showDetails);
        }

        private SuitabilityDetailModel OutputTorqueAtGearbox(bool showDetails)
        {
            // A missing torque becomes 0 below through GetValueOrDefault. The limit is always the
            // catalog rated output torque.
            var outputTorqueAtGearboxNm =
                DriveSystemData?.GearboxCategory == GearboxCategory.Standard
                    ? DriveSystemData?.GearBoxDimensioningDetailResults?.PeakLoadPoint?.Y
                    : DriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.Actual?.Value;

            var status = DriveSystemData?.GearboxCategory == GearboxCategory.Standard
                ? GbDimStatus.Mechanical.Ok_Gear_Torque_Max_Mechanic
                : DriveSystemData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.Status;

            return GetSuitabilityDetailModelWithLimit("ID_OutputTorque",
                new SZDouble(outputTorqueAtGearboxNm.GetValueOrDefault()), GbData?.RatedOutputTorque, status,
                UnitGroupId.IdUnitGroupTorqueNm, showDetails);
        }

        private SuitabilityDetailModel RadialForceAtGearbox(bool showDetails)
        {
            // Output-shaft utilization in percent against a fixed limit of 100. A missing status
            // becomes Unknown.
            return GetSuitabilityDetailModelWithOptimal("ID_MechanicalUtilization_RadialForce",
                GbDimResults?.MechanicalUtilizationOutputShaft, 100, UnitGroupId.IdUnitGroupPercent100,
                GbDimStatus?.Mechanical.Ok_Gear_MechanicalUtilizationOutputShaft ?? ValidationResult.Unknown,
                DriveSystemData?.GearboxCategory, showDetails, "ID_Mechanical_Utilization_OutputShaft_Tooltip");
        }

        /// <summary>
        /// Utilization rows are always built as visible. The tooltip key is added only on request.
        /// </summary>
        private SuitabilityDetailModel GetMaxTorqueUtilisationAtGearbox(bool withTooltip = false)
        {
            string tooltip = string.Empty;
            if (withTooltip)
            {
                tooltip = "ID_Mechanical_Utilization_Tooltip";
            }

            return GetSuitabilityDetailModelWithOptimal("ID_MechanicalUtilization_Torque",
                GbDimResults?.MechanicalUtilization, 100, UnitGroupId.IdUnitGroupPercent100,
                GbDimStatus?.Mechanical.Ok_Gear_MechanicalUtilization ?? ValidationResult.Unknown,
                DriveSystemData?.GearboxCategory, true, tooltip);
        }

        private SuitabilityDetailModel GetOilTemperatureAtGearbox()
        {
            // Oil sump temperature against its own limit. It shows "ID_NotAvailable" unless both
            // values exist.
            return GetSuitabilityDetailModelWithOptimal("ID_OilTemperature",
                GbDimResults?.OilSumpTemperature, GbDimResults?.OilSumpTemperatureLimit,
                UnitGroupId.IdUnitGroupTemperatureC, GbDimStatus?.Mechanical.Ok_Gear_ThermalUtilization ??
                                                     ValidationResult.Unknown,
                DriveSystemData?.GearboxCategory, true);
        }

        /// <summary>
        /// Same gating and placeholder pattern as the suitability list, with three fixed rows in
        /// either case.
        /// </summary>
        public IEnumerable<SuitabilityDetailModel> GetGearBoxProductDetailsData(bool showDetails)
        {
            if (IsSuitabilityDataAvailable)
            {
                yield return CreateLeverArmDetailModel(showDetails);
                yield return CreateShaftLengthDetailModel(showDetails);
                yield return CreateShaftDiameterDetailModel(showDetails);
            }
            else
            {
                ImageSource iconPath = new ImageProvider(_globalization)
                    .GetDimensioningIcon4Result(ValidationResult.Unknown);

                yield return new SuitabilityDetailModel("ID_MechanicalUtilization_LeverArm", string.Empty, string.Empty,
                    "ID_NotAvailable", iconPath, _isPending, showDetails);
                yield return new SuitabilityDetailModel("ID_MechanicalUtilization_ShaftLength", string.Empty,
                    string.Empty, "ID_NotAvailable", iconPath, _isPending, showDetails);
                yield return new SuitabilityDetailModel("ID_MechanicalUtilization_ShaftDiameter", string.Empty,
                    string.Empty, "ID_NotAvailable", iconPath, _isPending, showDetails);
            }
        }

        /// <summary>
        /// Returns the info text only when operational data is available, Allow_vpm has a value,
        /// that value is false, and the catalog MaxSpeed differs from the adjusted
        /// MaxSpeedWithoutVpm. In every other case it returns an empty string.
        /// </summary>
        private string FillMaxLoadSpeedInfoText(MotorCompleteDimensioningData motorDimensioningDetailResults)
        {
            string maxLoadSpeedInfoText = string.Empty;
            if (motorDimensioningDetailResults.ProductData.IsOperationalDataAvailable)
            {
                if (motorDimensioningDetailResults.ProductData.OperationalData.Allow_vpm.HasValue)
                {
                    if (!motorDimensioningDetailResults.ProductData.OperationalData.Allow_vpm.Value)
                    {
                        // The equality check goes through Compare.Double.IsEqual rather than ==.
                        if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(
                                motorDimensioningDetailResults.ProductData.OperationalData.MaxSpeed,
                                motorDimensioningDetailResults.AdjustedData?.MaxSpeedWithoutVpm))
                        {
                            maxLoadSpeedInfoText = _globalization.GetTranslatedText("ID_MaxLoadSpeed_Info", true);
                        }
                    }
                }
            }

            return maxLoadSpeedInfoText;
        }

        private SuitabilityDetailModel CreateDimensioningSpecificationsDetailModel(bool showDetails,
            ValidationResult okDimSpecs, bool showDimSpecsHasError)
        {
            // The row is shown when details are requested or when the dimensioning specifications
            // status is Error.
            return DetailHelper.GetDetailModel("ID_Dimensioning_Specifications", okDimSpecs,
                showDetails || showDimSpecsHasError, _isPending);
        }

        private SuitabilityDetailModel CreateAxisPortfolioSelectionDetailModel(bool showDetails,
            ValidationResult okPortfolioSettings, bool showPortFolioSettingsHasError)
        {
            return DetailHelper.GetDetailModel("ID_Axis_PortfolioSelection", okPortfolioSettings,
                showDetails || showPortFolioSettingsHasError, _isPending);
        }

        private SuitabilityDetailModel CreateLoadDistributionOrderNumberWarningDetailModel(bool loadDistributionSidesMatch,
            LoadDistributionType loadDistributionType)
        {
            var loadDistributionOrderMismatchWarningText = string.Empty;

            // Only Gantry and MainSub get a title key. Any other type leaves the key empty.
            if (loadDistributionType == LoadDistributionType.Gantry)
            {
                loadDistributionOrderMismatchWarningText = "Sizer_ID_GantryMotorEqualOrderNumbers_Warning_Title";
            }

            if (loadDistributionType == LoadDistributionType.MainSub)
            {
                loadDistributionOrderMismatchWarningText = "Sizer_ID_MainSubMotorEqualOrderNumbers_Warning_Title";
            }

            // Example: sides match, so the status is Unknown and the row is hidden. Sides differ,
            // so the status is Warning and the row is shown whatever showDetails is.
            return DetailHelper.GetDetailModel(
                loadDistributionOrderMismatchWarningText,
                loadDistributionSidesMatch ? ValidationResult.Unknown : ValidationResult.Warning,
                !loadDistributionSidesMatch,
                _isPending);
        }

        private SuitabilityDetailModel CreateOperatingConditionsDetailModel(bool showDetails,
            ValidationResult okOperatingCondition, bool showOperatingConditionHasError)
        {
            return DetailHelper.GetDetailModel("ID_Operating_Conditions", okOperatingCondition,
                showDetails || showOperatingConditionHasError, _isPending);
        }

        private SuitabilityDetailModel CreateAmbientTemperatureDetailModel(bool showDetails,
            bool showAmbientTemperature)
        {
            // The actual ambient temperature comes from the axis portfolio settings. The limit is
            // the catalog maximum, which is null if the catalog data is missing.
            return DetailHelper.GetDetailModel("ID_AmbientTemperature",
                ReadOnlyAxis.GetPortfolioSettings().GetAmbientConditions4Motor().CommonConditions.AmbientTemperature,
                DriveSystemDetailsResult?.GearedMotorCatalogData?.MaxAmbientTemperature.Value,
                UnitGroupId.IdUnitGroupTemperatureC, null,
                showDetails || showAmbientTemperature, _isPending, null);
        }

        private SuitabilityDetailModel CreateInstallationAltitudeDetailModel(bool showDetails,
            bool showInstallationAltitude)
        {
            // Same pattern as ambient temperature, for the installation altitude, in the length
            // unit group.
            return DetailHelper.GetDetailModel("ID_InstallationAltitude",
                ReadOnlyAxis.GetPortfolioSettings().GetAmbientConditions4Motor().CommonConditions.InstallationAltitude,
                DriveSystemDetailsResult?.GearedMotorCatalogData?.MaxInstallationAltitude.Value,
                UnitGroupId.IdUnitGroupLen, null,
                showDetails || showInstallationAltitude, _isPending, null);
        }

        private SuitabilityDetailModel CreateLineVoltageDetailModel(bool showDetails)
        {
            // A missing drive-system voltage shows as 0. It is checked against the product's
            // minimum and maximum voltage.
            return DetailHelper.GetDetailModel("ID_LineVoltage",
                DriveSystemDetailsResult?.DriveSystemVoltageInformation?.DriveSystemVoltage ?? 0,
                MotorDimData?.ProductData?.OperationalData?.MinVoltage.Value,
                MotorDimData?.ProductData?.OperationalData?.MaxVoltage.Value,
                UnitGroupId.IdUnitGroupVoltage, null, showDetails, _isPending);
        }

        private SuitabilityDetailModel CreateMaxMotorSpeedDetailModel(bool showDetails,
            RotaryMotorDimensioningResults connectedMotorDimResults, MotorDimensioningStatus dimensioningStatus,
            ElectricalBrakingChecksResult electricalBrakingChecksResult, string maxLoadSpeedInfoText)
        {
            // Pairs the maximum load speed and its status with the braking speed and its status.
            // The adjusted maximum speed with vpm is the limit.
            var detailModel = DetailHelper.GetDetailModel("ID_MaxMotorSpeed", UnitGroupId.IdUnitGroupCentralRPM,
                connectedMotorDimResults?.MaxLoadSpeed,
                dimensioningStatus?.LoadMotor?.Ok_Mot_WorkSpeed_Max ?? ValidationResult.Unknown,
                electricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
                electricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed ?? ValidationResult.Unknown,
                MotorDimData?.AdjustedData?.MaxSpeedWithVpm.Value, showDetails, _isPending);

            var (isDerated, tooltip) =
                ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
                    DriveSystemDetailsResult.ConfigurationChanges?.MaxSpeedChangeByConfigInfo, UnitId.IdUnitRpm,
                    _globalization, UnitGlobalization);

            // A non-empty max load speed info text wins over the configuration tooltip. IsDerated
            // still comes from the configuration information in both cases.
            detailModel.InfoTooltip = string.IsNullOrEmpty(maxLoadSpeedInfoText) ? tooltip : maxLoadSpeedInfoText;
            detailModel.IsDerated = isDerated;

            return detailModel;
        }

        private SuitabilityDetailModel CreateMaxTorqueUtilizationDetailModel(
            RotaryMotorDimensioningResults connectedMotorDimResults, MotorDimensioningStatus dimensioningStatus,
            ElectricalBrakingChecksResult electricalBrakingChecksResult)
        {
            // Torque utilization against 100 percent, with the electrical braking utilization as
            // the second value. The row is always built as visible.
            return DetailHelper.GetDetailModel("ID_MaxTorqueUtilization", UnitGroupId.IdUnitGroupPercent100,
                connectedMotorDimResults?.UtilizationOfMaxPossibleTorque,
                dimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization ?? ValidationResult.Unknown,
                electricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization,
                electricalBrakingChecksResult?.Ok_MotorMaxElectricalTorqueAtSpeed ?? ValidationResult.Unknown,
                100,
                true,
                _isPending);
        }

        private SuitabilityDetailModel CreateMaxMechanicalTorqueDetailModel(
            bool showDetails, RotaryMotorDimensioningResults connectedMotorDimResults,
            MotorCompleteDimensioningData motorDimensioningDetailResults, MotorDimensioningStatus dimensioningStatus,
            ElectricalBrakingChecksResult electricalBrakingChecksResult)
        {
            // Pairs the maximum load torque with the braking torque. The adjusted maximum torque
            // is the limit.
            return DetailHelper.GetDetailModel(
                "ID_MaxMechanicalTorque",
                UnitGroupId.IdUnitGroupTorqueNm,
                connectedMotorDimResults?.MaxLoadTorque,
                dimensioningStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic ?? ValidationResult.Unknown,
                electricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y,
                electricalBrakingChecksResult?.Ok_MotorMaxMechanicalTorque ?? ValidationResult.Unknown,
                motorDimensioningDetailResults?.AdjustedData?.MaxTorque?.Value,
                showDetails,
                _isPending);
        }

        private SuitabilityDetailModel CreateThermalUtilizationDetailModel(MotorDimensioningStatus dimensioningStatus)
        {
            // Thermal utilization against 100 percent. The row is always built as visible.
            return DetailHelper.GetDetailModel("ID_ThermalUtilization",
                MotorDimResults?.ThermalUtilization,
                100,
                UnitGroupId.IdUnitGroupPercent100,
                dimensioningStatus?.LoadMotor?.Ok_Mot_thermal_Utilization ?? ValidationResult.Unknown,
                true,
                _isPending);
        }

        private SuitabilityDetailModel CreateLeverArmDetailModel(bool showDetails)
        {
            // MECHANICAL Util. Output Shaft -> Lever Arm
            var (isDerated, tooltip) =
                ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
                    DriveSystemDetailsResult.ConfigurationChanges?.GearboxLeverArmChangeByConfigInfo,
                    UnitId.IdUnitMillimeter, _globalization, UnitGlobalization);

            // Uses the computed lever arm if there is one. Otherwise it uses ShaftLength times
            // 500, which is half of the times-1000 value used in the shaft length row. Example:
            // 0.06 gives 30, and a null length gives 0.
            return GetSuitabilityDetailModel("ID_MechanicalUtilization_LeverArm",
                GbDimResults?.LeverArm ?? GbData.ShaftLength.GetValueOrDefault() * 500, "ID_Length_mm", showDetails,
                tooltip, isDerated);
        }

        private SuitabilityDetailModel CreateShaftLengthDetailModel(bool showDetails)
        {
            // MECHANICAL Util. Output Shaft -> Shaft Length
            var (isDerated, tooltip) =
                ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
                    DriveSystemDetailsResult.ConfigurationChanges?.GearboxShaftLengthChangeByConfigInfo,
                    UnitId.IdUnitMillimeter, _globalization, UnitGlobalization);

            // A shaft length from the configuration consequences wins over the catalog value.
            var shaftLengthConfigLength = DriveSystemDetailsResult.MotorConfigConsequences?.ShaftLength?.Value;
            // The catalog shaft length is scaled by 1000 for the mm row. Example: 0.06 gives 60.
            var selectedShaftLength = shaftLengthConfigLength ?? GbData.ShaftLength.GetValueOrDefault() * 1000;

            return GetSuitabilityDetailModel("ID_MechanicalUtilization_ShaftLength", selectedShaftLength,
                "ID_Length_mm", showDetails, tooltip, isDerated);
        }

        private SuitabilityDetailModel CreateShaftDiameterDetailModel(bool showDetails)
        {
            // MECHANICAL Util. Output Shaft -> Shaft Diameter
            var (isDerated, tooltip) =
                ModifiedByConfigTooltipHelper.GetChangedByConfigInformation(
                    DriveSystemDetailsResult.ConfigurationChanges?.GearboxShaftDiameterChangeByConfigInfo,
                    UnitId.IdUnitMillimeter, _globalization, UnitGlobalization);

            var selectedShaftDiameterValue = DriveSystemDetailsResult
                .MotorConfigConsequences?.ShaftDiameter?.Value;
            // Same precedence as the shaft length: the configured diameter first, otherwise the
            // catalog diameter times 1000.
            var selectedShaftDiameter = selectedShaftDiameterValue ?? GbData.ShaftDiameter.GetValueOrDefault() * 1000;

            return GetSuitabilityDetailModel("ID_MechanicalUtilization_ShaftDiameter", selectedShaftDiameter,
                "ID_Length_mm", showDetails, tooltip, isDerated);
        }
        
        private SuitabilityDetailModel GetSuitabilityDetailModelWithMaxOfTwo(string suitablityName, bool showDetails,
            double? valueOne,
            ValidationResult? okValueOne, double? valueTwo, ValidationResult? okValueTwo, double? limitValue,
            UnitGroupId unitGroup)
        {
            DetailHelper.GetDetailModel(suitablityName, valueOne, limitValue, unitGroup, okValueOne, showDetails);

            // The helper returns the three display strings and a ValidationResult named
            // optimalUnit. That result picks the icon and forces the row visible on Error.
            var (currentValue, converterCompatibleValueAsString, limitValueString, optimalUnit)
                = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2ShowAsString
                (valueOne, okValueOne, valueTwo, okValueTwo, limitValue, unitGroup);

            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(optimalUnit);
            return new SuitabilityDetailModel(suitablityName, currentValue,
                converterCompatibleValueAsString, limitValueString,
                icon, _isPending, showDetails || optimalUnit == ValidationResult.Error);
        }

        /// <summary>
        /// The value and the limit are converted together only when both exist. Otherwise the row
        /// keeps empty value strings and the "ID_NotAvailable" limit.
        /// </summary>
        private SuitabilityDetailModel GetSuitabilityDetailModelWithOptimal(string suitablityName,
            double? valueOne, double? valueTwo, UnitGroupId unitGroupId, ValidationResult validationResult,
            GearboxCategory? gearboxCategory, bool showDetails, string tooltip = null)
        {
            string currentValue = string.Empty;
            string converterCompatibleValueAsString = string.Empty;
            string limitValueString = "ID_NotAvailable";
            ImageSource icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(ValidationResult
                .Unknown);

            if (valueOne != null && valueTwo != null)
            {
                (currentValue, converterCompatibleValueAsString, limitValueString) =
                    UnitGlobalization.ConvertValuesToOptimalUnit(new SZDouble((double)valueOne),
                        new SZDouble((double)valueTwo), unitGroupId);
            }

            // Planetary gearboxes keep the Unknown icon. Every other category, null included,
            // shows the status icon.
            if (gearboxCategory != GearboxCategory.Planetary)
            {
                icon = new ImageProvider(_globalization).GetDimensioningIcon4Result(validationResult);
            }

            // An Error status forces the row visible, whatever the gearbox category.
            return new SuitabilityDetailModel(suitablityName, currentValue,
                converterCompatibleValueAsString, limitValueString,
                icon, tooltip, _isPending, showDetails || validationResult == ValidationResult.Error);
        }

        private SuitabilityDetailModel GetSuitabilityDetailModel(string suitabilityName, double? inputValue,
            string unit, bool showDetails, string tooltip = null, bool isChanged = false)
        {
            // A present value is formatted with the invariant culture, and the unit key takes the
            // argument position that holds "ID_NotAvailable" when the value is missing.
            return inputValue != null
                ? new SuitabilityDetailModel(suitabilityName,
                    GuiRelevant.Value2String(inputValue.Value, (byte)3, CultureInfo.InvariantCulture),
                    string.Empty, unit, null, tooltip, _isPending, showDetails, isChanged)
                : new SuitabilityDetailModel(suitabilityName, string.Empty, string.Empty, "ID_NotAvailable"
                    , null, tooltip, _isPending, showDetails, isChanged);
        }

        private SuitabilityDetailModel GetSuitabilityDetailModelWithLimit(string suitabilityName,
            SZDouble value, SZDouble? limitValue, ValidationResult? validationResult,
            UnitGroupId unit, bool showDetails)
        {
            // A missing limit is converted as 0, so the conversion always has two values.
            var (currentValue, converterCompatibleValueAsString, limitValueString) =
                UnitGlobalization.ConvertValuesToOptimalUnit(value,
                    limitValue ?? new SZDouble(0), unit);

            // Without a limit, the row carries no current value and no icon. Only the converted
            // limit string is filled.
            if (limitValue == null)
            {
                return new SuitabilityDetailModel(suitabilityName, string.Empty,
                    limitValue.ToString(), limitValueString, null, _isPending,
                    showDetails);
            }

            // A missing status becomes the Unknown icon.
            var image = new ImageProvider(_globalization)
                .GetDimensioningIcon4Result(validationResult.GetValueOrDefault(ValidationResult.Unknown));

            // An Error status forces the row visible even when details are hidden.
            showDetails = validationResult.GetValueOrDefault() == ValidationResult.Error || showDetails;

            return new SuitabilityDetailModel(suitabilityName, currentValue,
                converterCompatibleValueAsString, limitValueString, image, _isPending, showDetails);
        }
    }
}
