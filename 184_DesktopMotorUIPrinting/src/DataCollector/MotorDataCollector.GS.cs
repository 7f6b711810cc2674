/*
 * Builds the motor part of a printed report for one device from a single cached motor-details
 * result. Initialize fetches those details synchronously, derives availability flags from them and
 * fills the base class's catalog, inertia, effective-value, peak-value and work-speed data. The
 * Get* methods, the chart builder and GetReport all read that cache, so Initialize must run first;
 * Deinitialize drops the details result before base cleanup. GetUtilizationData builds a table
 * from a header row plus rows appended by the Apply* helpers in a fixed order. Where printing hits
 * a NullReferenceException, the method returns null instead of a partial result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.Helpers;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Desktop.Motor.UI.Printing.ProxyClasses;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Motor.DomainModel.MechanicalBrake;

namespace Desktop.Motor.UI.Printing.DataCollector;

/// <summary>
/// Data collector for a motor
/// </summary>
public class MotorDataCollector : AbstractMotorOrDriveSystemDataCollector
{
    /// <summary>
    /// Queried once per Initialize through RequestSync; when this is null, the conditional call
    /// leaves the details result null.
    /// </summary>
    private readonly IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> _getMotorDetails;
    /// <summary>
    /// Set only in Initialize; when false, GetUtilizationData returns null even if a motor is
    /// selected.
    /// </summary>
    private bool _hasMotorDetails;
    /// <summary>
    /// True only when the details carry a DataId; when false, the utilization table holds only
    /// fixed "not available" rows.
    /// </summary>
    private bool _hasDataId;
    /// <summary>
    /// False when there is no axis or its load adapter reports that the motion profile and
    /// mechanics are not both specified; forwarded to the brake suitability data in GetReport.
    /// </summary>
    private bool _areMotionProfileAndMechanicsAvailable;
    /// <summary>
    /// Fixed at construction and forwarded unchanged to the mechanical brake suitability data in
    /// GetReport.
    /// </summary>
    private readonly bool _withEmergencyStopCheck;
    private MechanicalBrakeDimensioningData _mechanicalBrakeDimensioningResult;
    /// <summary>
    /// Shared by every printing method and cleared by Deinitialize. ApplyThermalUtilizationOn reads
    /// DimensioningStatus.LoadMotor from it without null checks. A missing part therefore raises a
    /// NullReferenceException, which GetUtilizationData catches, logs and answers with null for the
    /// whole table.
    /// </summary>
    private GetMotorDetailsResult _motorDetailsResult;
    /// <summary>
    /// Gives the default unit text for a unit group; each utilization row passes that text through
    /// FormatHelper for translation.
    /// </summary>
    private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();
    /// <summary>
    /// Supplies the Description of the single article row, built from the device's axis.
    /// </summary>
    private readonly INonGearedArticleDescription _nonGearedArticleDescription;

    /// <summary>
    /// Passes the shared printing dependencies to the base class and keeps the motor-details
    /// service, the article description builder and the emergency stop flag for use in this class.
    /// </summary>
    public MotorDataCollector(
        IStatusCalculationService statusCalculationService,
        IReadOnlyProject projectAdapter,
        IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails,
        IFormatHelper formatHelper,
        IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
        ISS_GetImageId getImageId,
        ISizerGlobalization sizerGlobalization,
        Func<Func<object>, double, byte[]> renderToByteArrayFunc,
        ISizerLogging sizerLogging,
        IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
        INonGearedArticleDescription nonGearedArticleDescription,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
        bool withEmergencyStopCheck,
        bool isArticleTextLoggingEnabled = false)
        : base(
            statusCalculationService,
            projectAdapter,
            formatHelper,
            getConfiguration,
            getImageId,
            sizerGlobalization,
            renderToByteArrayFunc,
            sizerLogging,
            converterDataProviderForDriveSystemFactory,
            configResultsProviderFactory,
            loadDataProviderFactory,
            isArticleTextLoggingEnabled,
            configInputBuilderFactory,
            auxiliaryInterfacesFactory)
    {
        _getMotorDetails = getMotorDetails;
        _nonGearedArticleDescription = nonGearedArticleDescription;
        _withEmergencyStopCheck = withEmergencyStopCheck;
    }

    /// <inheritdoc />
    public override void Initialize(IReadOnlyAccessor accessor, CultureInfo culture)
    {
        // Base initialization runs first, so the base state exists before the motor-specific
        // fields below are filled.
        base.Initialize(accessor, culture);

        var device = accessor as IReadOnlyDevice;
        if (culture == null)
        {
            culture = CultureInfo.GetCultureInfo("en");
        }

        // For a non-device accessor, the method returns before any motor data is fetched, and the
        // flags keep their current values.
        if (device == null)
        {
            return;
        }

        // Finds the axis owning this device; axis may be null, which
        // CreateGetMotorDetailsServiceInputData and the load-adapter check below both have to
        // tolerate.
        var axis = ProjectAdapter.GetAxisByDevice(device.Id);
        var motorDetailsInput = CreateGetMotorDetailsServiceInputData(axis);
        // When no input can be built, no request is made and the field keeps whatever it already
        // held, which is null on first use or after Deinitialize.
        if (motorDetailsInput != null)
        {
            _motorDetailsResult = _getMotorDetails?.RequestSync(motorDetailsInput);
        }

        _hasMotorDetails = _motorDetailsResult != null;

        // Both flags are derived from the same result, so a result without a DataId gives
        // _hasMotorDetails true and _hasDataId false.
        _hasDataId = _motorDetailsResult?.DataId != null;

        var motorDataId = _motorDetailsResult?.DataId;
        // The comparison with true turns a null from a missing axis into false.
        _areMotionProfileAndMechanicsAvailable = axis?.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified() == true;
        // Without details, the catalog and dimensioning data objects below are not rebuilt.
        if (_motorDetailsResult == null) return;
        // Takes a flat copy of catalog and operational values for the report; absent parts become
        // null, except that Connection falls back to the "ID_NotAvailable" text id,
        // MotorTechnology to UNKNOWN and Type to None.
        _catalogData = new MotorCatalogData
        {
            DataID = motorDataId,
            RatedPower = _motorDetailsResult.CatalogData?.RatedPower,
            RatedPowerCatalog = _motorDetailsResult.CompleteDimensioningData?.ProductData
                ?.OperationalData?.RatedPowerCatalog,
            RatedSpeed = _motorDetailsResult.CatalogData?.RatedSpeed,
            RatedTorque = _motorDetailsResult.CatalogData?.RatedTorque,
            RatedCurrent = _motorDetailsResult.CatalogData?.RatedCurrent,
            MaxRotationSpeed = _motorDetailsResult.CatalogData?.MaxRotationSpeed,
            MaxTorque = _motorDetailsResult.MotorMaxTorque,
            MaxCurrent = _motorDetailsResult.CatalogData?.MaxCurrent,
            StandStillTorque = _motorDetailsResult.MotorProductData?.OperationalData?.StallTorque,
            StallCurrent = _motorDetailsResult.MotorProductData?.OperationalData?.StallCurrent,
            ShaftHeight = _motorDetailsResult.MotorProductData?.BasicData?.ShaftHeight,
            Version = _motorDetailsResult.MotorProductData?.BasicData?.DeviceVersion,
            Connection = _motorDetailsResult.CatalogData?.Connection.GetTextId() ?? "ID_NotAvailable",
            OptimizedFor = _motorDetailsResult.CatalogData?.OptimizedFor,
            ReferenceVoltage = _motorDetailsResult.CatalogData?.ReferenceVoltageMotor,
            WindingVoltage = _motorDetailsResult.CatalogData?.WindingVoltageMotor,
            AdjustedData = _motorDetailsResult.CompleteDimensioningData?.AdjustedData,
            MotorTechnology = _motorDetailsResult.CatalogData?.MotorTechnology ?? MotorTechnology.UNKNOWN,
            Type = _motorDetailsResult.CatalogData?.Type ?? Shared.Motor.DomainModel.Enums.Type.None,
            OperatingFrequency = _motorDetailsResult.CatalogData?.MotorFrequency

        };

        _mechanicalBrakeDimensioningResult = _motorDetailsResult?.CompleteDimensioningData
            ?.MechanicalBrakeDimensioningData;

        // All four data objects are built from the same CompleteDimensioningData instance, which
        // may be null here.
        _motorInertiaData = new MotorInertiaData(_motorDetailsResult.CompleteDimensioningData);
        _motorEffectiveValuesData = new MotorEffectiveValuesData(_motorDetailsResult.CompleteDimensioningData);
        _motorPeakValuesData = new MotorPeakValuesData(_motorDetailsResult.CompleteDimensioningData);
        MotorWorkSpeedData = new MotorWorkSpeedData(_motorDetailsResult.CompleteDimensioningData);
    }

    public override void Deinitialize()
    {
        // The result is cleared before base cleanup; the availability flags are not reset here and
        // are recomputed by the next Initialize.
        _motorDetailsResult = null;

        base.Deinitialize();
    }

    #region Creating Printing-Data

    /// <inheritdoc />
    public override ICollection<ArticleData> GetArticleDataRows(IReadOnlyAccessor accessor, CultureInfo culture)
    {
        // Returns null instead of an empty list when the accessor is not a device or no motor is
        // selected, so callers must handle null.
        if (!(accessor is IReadOnlyDevice device))
        {
            return null;
        }

        if (!IsMotorSelected)
        {
            return null;
        }

        if (culture == null)
        {
            culture = CultureInfo.GetCultureInfo("en");
        }

        var result = new List<ArticleData>();
        var axis = ProjectAdapter.GetAxisByDevice(device.Id);
        // The image id comes from the axis's motor product; a null axis passes null into the image
        // provider.
        var imageId = ArticleImageProvider.GetArticleImageIdForMotor(axis?.GetProduct(Shared.Common.DomainModel.Commons.Enums.ProductType.Motor), GetImageId);

        // Exactly one row is produced: article number formatted for the culture, the non-geared
        // description and a 96-dpi rendering of the motor image.
        var data = new ArticleData
        {
            ArticleNumber = GetMotorArticleNumber(device, FormatHelper, culture),
            Description = _nonGearedArticleDescription.GetArticleDescription(axis),
            Icon = RenderToByteArray(() => FormatHelper.GetImage(imageId), 96d)
        };

        result.Add(data);

        return result;
    }

    /// <inheritdoc />
    public override TypeDescriptionData GetTypeDescription(IReadOnlyAccessor accessor, CultureInfo culture)
    {
        // Same guards as the article rows; past them, the result is always a placeholder whose
        // type text is the translated "product not available" id.
        if (!(accessor is IReadOnlyDevice))
        {
            return null;
        }

        if (!IsMotorSelected)
        {
            return null;
        }

        if (culture == null)
        {
            culture = CultureInfo.GetCultureInfo("en");
        }

        try
        {
            var typeDescriptionData = new TypeDescriptionData();

            // A colon is appended to the translated header, so the printed label reads like "Type
            // description:".
            typeDescriptionData.HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription") + ":";

            typeDescriptionData.TypeDescription = FormatHelper.GetTranslatedText("ID_Product_Not_Available");

            return typeDescriptionData;
        }
        catch (NullReferenceException)
        {
            return null;
        }
    }

    /// <summary>
    /// Returns null for a non-device, no selected motor, no cached details, or any
    /// NullReferenceException while rows are built.
    /// </summary>
    public override DataRowList<UtilizationDataRow> GetUtilizationData(IReadOnlyAccessor accessor, CultureInfo culture)
    {
        if (!(accessor is IReadOnlyDevice))
        {
            return null;
        }

        if (!IsMotorSelected)
        {
            return null;
        }

        if (culture == null)
        {
            culture = CultureInfo.GetCultureInfo("en");
        }

        try
        {
            if (!_hasMotorDetails)
            {
                return null;
            }

            // The first row acts as column captions: empty name, then Actual, Limit and Unit.
            var result = new DataRowList<UtilizationDataRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_MotorUtilization"),
                DataRows =
                ([
                    new(
                        string.Empty,
                        FormatHelper.GetTranslatedText("ID_Actual"),
                        FormatHelper.GetTranslatedText("ID_Limit"),
                        FormatHelper.GetTranslatedText("ID_Unit"))
                ])
            };

            // Without a DataId, exactly seven named rows with "not available" in every column
            // follow the header. This set lists input speed and omits overload and thermal static
            // torque, so it differs from the computed path.
            if (!_hasDataId)
            {
                result.DataRows.Add(new UtilizationDataRow(
                    FormatHelper.GetTranslatedText("ID_ThermalUtilization"),
                    _notAvailable,
                    _notAvailable,
                    _notAvailable));

                result.DataRows.Add(new UtilizationDataRow(
                    FormatHelper.GetTranslatedText("ID_MaxTorqueUtilization"),
                    _notAvailable,
                    _notAvailable,
                    _notAvailable));

                result.DataRows.Add(new UtilizationDataRow(
                    FormatHelper.GetTranslatedText("ID_MaxMechanicalTorque"),
                    _notAvailable,
                    _notAvailable,
                    _notAvailable));

                result.DataRows.Add(new UtilizationDataRow(
                    FormatHelper.GetTranslatedText("ID_RMSCurrent"),
                    _notAvailable,
                    _notAvailable,
                    _notAvailable));

                result.DataRows.Add(new UtilizationDataRow(
                    FormatHelper.GetTranslatedText("ID_MaxCurrent"),
                    _notAvailable,
                    _notAvailable,
                    _notAvailable));

                result.DataRows.Add(new UtilizationDataRow(
                    FormatHelper.GetTranslatedText("ID_InputSpeed"),
                    _notAvailable,
                    _notAvailable,
                    _notAvailable));

                result.DataRows.Add(new UtilizationDataRow(
                    FormatHelper.GetTranslatedText("ID_InertiaRatio"),
                    _notAvailable,
                    _notAvailable,
                    _notAvailable));

                return result;
            }

            // Row order follows this call order. Thermal, max torque utilization, max mechanical
            // torque, RMS current, max current and max speed always add one row each. Overload,
            // thermal static torque and inertia ratio add a row only when their data exists, so
            // the table has 6 to 9 rows after the header.
            ApplyThermalUtilizationOn(result, culture);

            ApplyMaxTorqueUtilizationOn(result, culture);

            ApplyOverloadUtilizationOn(result);

            ApplyMaxMechanicalTorqueOn(result, culture);

            ApplyThermalStaticTorqueOn(result, culture);

            ApplyRMSCurrentOn(result, culture);

            ApplyMaxCurrent(result, culture);

            ApplyMaxSpeedOn(result, culture);

            ApplyInertiaRationOn(result, culture);

            return result;
        }
        catch (NullReferenceException e)
        {
            // The whole table is discarded and the exception only logged, so one missing value
            // hides every utilization row.
            Logger?.Warning(e, "NullReferenceException occured in printing");
            return null;
        }
    }

    /// <summary>
    /// Compares thermal utilization with a fixed limit of 100 in the absolute-thermal-usage unit
    /// group; the status icon reflects the load-motor thermal check.
    /// </summary>
    private void ApplyThermalUtilizationOn(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        var thermalUtilization = _motorDetailsResult.DimensioningResults?.ThermalUtilization;

        var loadValidationData = _motorDetailsResult.DimensioningStatus.LoadMotor;

        var validationResult = loadValidationData.Ok_Mot_thermal_Utilization;

        result.DataRows.Add(new UtilizationDataRow
        {
            Name = FormatHelper.GetTranslatedText("ID_ThermalUtilization"),
            ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(thermalUtilization)),
            LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100)),
            Unit = FormatHelper.GetTranslatedText(
                    UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.AbsoluteThermalUsage)),
            StatusIcon = RenderToByteArray(() => StatusIconGenerate(validationResult), 96d)
        });
    }

    /// <summary>
    /// Adds a row only when an inertia ratio exists. The limit is InertiaRatioLimit, the unit
    /// column stays empty, and a missing status falls back to Irrelevant.
    /// </summary>
    private void ApplyInertiaRationOn(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        var inertiaRatio = _motorDetailsResult?.DimensioningResults?.InertiaRatio;
        var loadValidationData = _motorDetailsResult?.DimensioningStatus?.LoadMotor;
        var validationResult = loadValidationData?.Ok_Mot_Mass_Inertia_Ratio
                               ?? ValidationResult.Irrelevant;

        if (inertiaRatio != null)
        {
            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_InertiaRatio"),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(inertiaRatio)),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(InertiaRatioLimit)),
                Unit = string.Empty,
                StatusIcon = RenderToByteArray(() => StatusIconGenerate(validationResult), 96d)
            });
        }
    }

    /// <summary>
    /// Hands the load maximum speed and its check, together with the braking load point X and its
    /// check, to ValueExaminationHelper. The returned tuple decides whether a value row is shown
    /// and which value and status it uses.
    /// </summary>
    private void ApplyMaxSpeedOn(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        (bool isOk2Show, double resultValue, ValidationResult ok2Show) = ValueExaminationHelper
           .ExamineAvailableMaxOfTwoValues2Show(
                _motorDetailsResult?.DimensioningResults?.MaxLoadSpeed,
                _motorDetailsResult?.DimensioningStatus?.LoadMotor.Ok_Mot_WorkSpeed_Max,
                _motorDetailsResult?.CompleteDimensioningData?.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
                _motorDetailsResult?.CompleteDimensioningData?.ElectricalBrakingChecksResult
                    ?.Ok_MotorMaxMechanicalSpeed);
        if (isOk2Show)
        {
            // The limit is the adjusted maximum speed with VPM, which may be null even when the
            // actual value is shown.
            var limitSpeed = _motorDetailsResult?.AdjustedData?.MaxSpeedWithVpm;
            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_MaximumSpeed"),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(resultValue)),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(limitSpeed)),
                Unit = FormatHelper.GetTranslatedText(
                    UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.RotationalSpeed)),
                StatusIcon = RenderToByteArray(() => StatusIconGenerate(ok2Show), 96d)
            });
            return;
        }

        // When the helper reports nothing to show, a "not available" row keeps the maximum speed
        // line present, so this method always adds exactly one row.
        result.DataRows.Add(new UtilizationDataRow(
            FormatHelper.GetTranslatedText("ID_MaximumSpeed"),
            _notAvailable,
            _notAvailable,
            _notAvailable));
    }

    /// <summary>
    /// Compares the absolute maximum motor current with the catalog maximum current. The lifted
    /// comparison is false when either side is null, so missing data shows Ok. With 12.5 against 10
    /// the status is Error; with 10 against 10 it is Ok.
    /// </summary>
    private void ApplyMaxCurrent(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        var currentRMS = _motorDetailsResult?.CompleteDimensioningData?.MotorCurrents?.AbsoluteMaxCurrent;

        // The full catalog value is displayed as the limit, while its Value below is used only for
        // the comparison.
        var maxCurrentFromExcel = _motorDetailsResult?.CatalogData?.MaxCurrent;

        var maxCurrentFromMD =
            _motorDetailsResult?.CatalogData?.MaxCurrent.Value;

        var validationResult = currentRMS > maxCurrentFromMD
            ? ValidationResult.Error
            : ValidationResult.Ok;

        result.DataRows.Add(new UtilizationDataRow
        {
            Name = FormatHelper.GetTranslatedText("ID_MaxCurrent"),
            ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(currentRMS)),
            LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxCurrentFromExcel)),
            Unit = FormatHelper.GetTranslatedText(
                UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Current)),
            StatusIcon = RenderToByteArray(() => StatusIconGenerate(validationResult), 96d)
        });
    }

    /// <summary>
    /// Same check as ApplyMaxCurrent, but the actual value is the effective current for the load,
    /// compared against the same catalog maximum current.
    /// </summary>
    private void ApplyRMSCurrentOn(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        var currentRMS = _motorDetailsResult?.CompleteDimensioningData?.MotorCurrents?.CurrentsForLoad
            ?.EffectiveCurrentForLoad;

        var maxCurrentFromExcel = _motorDetailsResult?.CatalogData?.MaxCurrent;

        // Reads the same effective current as currentRMS; this copy feeds the comparison and the
        // first one feeds the displayed text.
        var currentRmsValue = _motorDetailsResult?.CompleteDimensioningData?.MotorCurrents?.CurrentsForLoad
            ?.EffectiveCurrentForLoad;
        var maxCurrentFromMd = _motorDetailsResult?.CatalogData?.MaxCurrent.Value;

        // A null on either side makes the comparison false, so the row shows Ok rather than Error.
        var validationResult = currentRmsValue > maxCurrentFromMd
            ? ValidationResult.Error
            : ValidationResult.Ok;

        result.DataRows.Add(new UtilizationDataRow
        {
            Name = FormatHelper.GetTranslatedText("ID_RMSCurrent"),
            ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(currentRMS)),
            LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxCurrentFromExcel)),
            Unit = FormatHelper.GetTranslatedText(
                UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Current)),
            StatusIcon = RenderToByteArray(() => StatusIconGenerate(validationResult), 96d)
        });
    }

    /// <summary>
    /// Combines the load maximum torque and its mechanical check with the braking load point Y and
    /// its check; the limit shown is the motor's maximum torque from the details result.
    /// </summary>
    private void ApplyMaxMechanicalTorqueOn(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        (bool isOk2Show, double resultValue, ValidationResult ok2Show) = ValueExaminationHelper
           .ExamineAvailableMaxOfTwoValues2Show(
                _motorDetailsResult?.DimensioningResults?.MaxLoadTorque,
                _motorDetailsResult?.DimensioningStatus?.LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic,
                _motorDetailsResult?.CompleteDimensioningData?.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y,
                _motorDetailsResult?.CompleteDimensioningData?.ElectricalBrakingChecksResult
                    ?.Ok_MotorMaxMechanicalTorque);
        if (isOk2Show)
        {
            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_MaxMechanicalTorque"),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(resultValue)),
                LimitValue =
                    FormatHelper.FormatValueUnit(new NumericOutputValue(_motorDetailsResult?.MotorMaxTorque)),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Torque)),
                StatusIcon = RenderToByteArray(() => StatusIconGenerate(ok2Show), 96d)
            });
            return;
        }

        // Like maximum speed, this line is always present: either with values or as "not
        // available".
        result.DataRows.Add(new UtilizationDataRow(
            FormatHelper.GetTranslatedText("ID_MaxMechanicalTorque"),
            _notAvailable,
            _notAvailable,
            _notAvailable));
    }

    /// <summary>
    /// Adds a row only when a derated thermal static torque exists. The actual value is the maximum
    /// static load torque at low speed and may be null even when the limit exists.
    /// </summary>
    private void ApplyThermalStaticTorqueOn(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        var thermalStaticTorque =
            _motorDetailsResult?.CompleteDimensioningData?.DimensioningResults?.MaxStaticLoadTorqueAtLowSpeed;
        var torqueDerated = _motorDetailsResult?.AdjustedData?.ThermalStaticTorqueDerated;
        if (torqueDerated != null)
        {
            // A null CompleteDimensioningData yields Irrelevant, but DimensioningStatus and
            // LoadMotor after it are read without null checks.
            var validationResult = _motorDetailsResult.CompleteDimensioningData?.DimensioningStatus.LoadMotor
                                       .Ok_Mot_Static_WorkLoad_Thermal ?? ValidationResult.Irrelevant;

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_ThermalStaticTorque"),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(thermalStaticTorque)),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(torqueDerated)),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Torque)),
                StatusIcon = RenderToByteArray(() => StatusIconGenerate(validationResult), 96d)
            });
        }
    }

    /// <summary>
    /// Combines utilization of the maximum possible torque with the braking check's maximum
    /// electrical torque utilization; the limit is a fixed 100 in the absolute-thermal-usage unit
    /// group.
    /// </summary>
    private void ApplyMaxTorqueUtilizationOn(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        (bool isOk2Show, double resultValue, ValidationResult ok2Show) = ValueExaminationHelper
           .ExamineAvailableMaxOfTwoValues2Show(
                _motorDetailsResult?.DimensioningResults?.UtilizationOfMaxPossibleTorque,
                _motorDetailsResult?.DimensioningStatus?.LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization,
                _motorDetailsResult?.CompleteDimensioningData?.ElectricalBrakingChecksResult
                    ?.MotorMaxElectricalTorqueUtilization,
                _motorDetailsResult?.CompleteDimensioningData?.ElectricalBrakingChecksResult
                    ?.Ok_MotorMaxElectricalTorqueAtSpeed);
        if (isOk2Show)
        {
            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_MaxTorqueUtilization"),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(resultValue)),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100)),
                Unit = FormatHelper.GetTranslatedText(
                    UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.AbsoluteThermalUsage)),
                StatusIcon = RenderToByteArray(() => StatusIconGenerate(ok2Show), 96d)
            });
            return;
        }

        result.DataRows.Add(new UtilizationDataRow(
            FormatHelper.GetTranslatedText("ID_MaxTorqueUtilization"),
            _notAvailable,
            _notAvailable,
            _notAvailable));
    }

    /// <summary>
    /// Adds an overload row only when both a status and overload results exist and the status is
    /// not Irrelevant; otherwise the table simply has no overload line.
    /// </summary>
    private void ApplyOverloadUtilizationOn(DataRowList<UtilizationDataRow> result)
    {
        var overloadResult = _motorDetailsResult?.DimensioningResults?.OverloadResults;

        // LoadMotor is read without a null check, so a missing load-motor status raises an
        // exception that ends the whole table in GetUtilizationData.
        var status = _motorDetailsResult?.DimensioningStatus?.LoadMotor.Ok_Mot_Overload_Utilization;

        if (status == null || status == ValidationResult.Irrelevant || status == ValidationResult.Irrelevant ||
            overloadResult == null)
        {
            return;
        }

        // The actual value is formatted with 120 passed as the maximum limit, while the limit
        // column shows the error limit carried by the overload results.
        var overloadUtilization = FormatHelper.FormatValueUpToMaxLimit(
            overloadResult.OverloadUtilization,
            120, null);

        result.DataRows.Add(new UtilizationDataRow
        {
            Name = FormatHelper.GetTranslatedText("Sizer_ID_OverloadUtilization_Firmware"),
            ActualValue = overloadUtilization,
            LimitValue = FormatHelper.FormatValueUnit(
                new NumericOutputValue(overloadResult.OverloadUtilizationErrorLimit)),
            Unit = FormatHelper.GetTranslatedText(
                UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.AbsoluteThermalUsage)),
            StatusIcon = RenderToByteArray(() => StatusIconGenerate(status.Value), 96d)
        });
    }

    /// <summary>
    /// Builds a 700 by 350 motor speed chart from the cached details; returns null for a missing
    /// device, no selected motor or no details, and logs and returns null on a
    /// NullReferenceException.
    /// </summary>
    public override Cyravex.Base.Ui.Controls.Chart CreateChartControl(IReadOnlyDevice device, CultureInfo culture)
    {
        if (device == null)
        {
            return null;
        }

        if (!IsMotorSelected)
        {
            return null;
        }

        try
        {
            var motorSpeedCurveCreator = new MotorSpeedCurveCreator();

            if (_motorDetailsResult == null)
            {
                return null;
            }

            var chart = motorSpeedCurveCreator.CreateMotorChart(_motorDetailsResult, 700d, 350d);

            return chart;
        }
        catch (NullReferenceException e)
        {
            Logger?.Warning(e, "NullReferenceException occured in printing");
            return null;
        }
    }

    /// <inheritdoc cref="AbstractDeviceDataCollector" />
    public override IReportObject GetReport(IReadOnlyAccessor accessor, CultureInfo culture)
    {
        // Extends the base report object by casting it to the motor device properties type and
        // filling its mechanical brake sections.
        var result = (MotorDevicePropertiesReportObject)base.GetReport(accessor, culture);

        // A missing catalog entry makes isTreatedAsServo false, and both brake sections then use
        // the non-servo variant.
        bool isTreatedAsServo = _motorDetailsResult?.CatalogData?.Type.IsTreatedAsServo() == true;

        // Brake catalog and suitability values are read from the current details result, not from
        // the brake field set in Initialize.
        result.MechanicalBrakeCatalogDataValues =
            GetMechanicalBrakeCatalogData(_motorDetailsResult?.CompleteDimensioningData
                ?.MechanicalBrakeDimensioningData, isTreatedAsServo, FormatHelper);

        // Suitability also depends on whether motion profile and mechanics were specified and on
        // the emergency stop flag fixed at construction.
        result.MechanicalBrakeSuitabilityValues = GetMechanicalBrakeSuitabilityData(
            _motorDetailsResult?.CompleteDimensioningData?.MechanicalBrakeDimensioningData,
            false,
            isTreatedAsServo,
            _areMotionProfileAndMechanicsAvailable,
            _withEmergencyStopCheck,
            FormatHelper);

        return result;
    }
    #endregion
}
