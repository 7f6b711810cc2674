/*
 * Builds the printable report data for an axis whose motor drives a gearbox through an adapter,
 * extending the geared-motor collector. Initialize fetches the adapter geared motor details once
 * for the device's axis and caches them. It also builds catalog data and records whether a motion
 * profile and mechanics are set. The report, article, utilization, details-and-options and chart
 * methods then read that cached result, so Initialize has to run first for the same device.
 * Deinitialize drops the cache. Each utilization table opens with a caption row, then adds one row
 * per check (actual value, limit, unit and a rendered status icon) or a not-available row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Configuration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Adapter;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Printing.ProxyClasses;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Helpers;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Printing.DataCollector;

/// <summary>
/// Adapter-geared variant of the geared motor collector. Motor and gearbox figures come from one
/// adapter details result instead of separate motor and gearbox lookups. The article list gains a
/// separate adapter gearbox row.
/// </summary>
public class AdapterGearedMotorDataCollector : GearMotorDataCollector
{

    /// <summary>
    /// Service queried synchronously in Initialize; its result is the single source for every
    /// report table built here.
    /// </summary>
    private readonly IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> _getAdapterGearedMotorDetails;
    /// <summary>
    /// Gives the description text for the adapter-and-gearbox article row built in
    /// GetArticleDataForAdapter.
    /// </summary>
    private readonly IAdapterAndGearBoxArticleDescription _adapterAndGearBoxArticleDescription;
    /// <summary>
    /// Gives the description text for the plain motor article row built in GetArticleDataRows.
    /// </summary>
    private readonly INonGearedArticleDescription _nonGearedArticleDescription;
    /// <summary>
    /// Cached details for the current device. Initialize sets it and Deinitialize clears it. It
    /// stays null when no input could be built or the service is missing, and most getters then
    /// return null or placeholder rows.
    /// </summary>
    private GetAdapterGearedMotorDetailsResult _getAdapterGearedMotorDetailsResult;
    /// <summary>
    /// Set in Initialize from the axis load adapter and passed on to the brake suitability data in
    /// GetReport. A device with no axis leaves it false.
    /// </summary>
    private bool _areMotionProfileAndMechanicsAvailable;
    /// <summary>
    /// Kept here as well as in the base because GetReport passes it straight to the brake
    /// suitability builder.
    /// </summary>
    private readonly bool _withEmergencyStopCheck;

    /// <summary>
    /// Created once per instance. Used only to look up the default unit text id for a unit group,
    /// which is then translated for the Unit column.
    /// </summary>
    private IUnitGlobalization UnitGlobalization { get; } = Desktop.Common.Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();

    /// <summary>
    /// True once Initialize obtained any result. The utilization and chart methods use it as their
    /// first gate.
    /// </summary>
    private bool HasMotorDetails => _getAdapterGearedMotorDetailsResult is not null;
    
    /// <summary>
    /// Distinguishes a result that names a concrete product (DataId set) from one that doesn't.
    /// GetUtilizationData shows placeholder rows in the second case.
    /// </summary>
    private bool HasMotorDataId => _getAdapterGearedMotorDetailsResult?.DataId is not null;

    /// <summary>
    /// Reads GearedMotorData without a null guard. It is only read in GetGearboxUtilizationData,
    /// after the GearBoxDimensioningStatus check has shown GearedMotorData to be present.
    /// </summary>
    private GearBoxDimensioningResults DimensioningResults => _getAdapterGearedMotorDetailsResult.GearedMotorData.GearBoxDimensioningResults;
    /// <summary>
    /// Callers dereference .Mechanical directly, so GetGearboxUtilizationData returns null when
    /// GearedMotorData or the status is null. Past that check only the adapter status is
    /// null-guarded.
    /// </summary>
    private GearBoxDimensioningStatus GearBoxDimensioningStatus => _getAdapterGearedMotorDetailsResult.GearedMotorData?.GearBoxDimensioningStatus;
    /// <summary>
    /// Null when GearedMotorData or the adapter status is missing. The gearbox state lists then use
    /// ValidationResult.Unknown for the adapter entry.
    /// </summary>
    private GearBoxAdapterDimensioningStatus AdapterDimensioningStatus => _getAdapterGearedMotorDetailsResult.GearedMotorData?.AdapterDimensioningStatus;

    /// <summary>
    /// The only accessor here that also guards the cached result itself, so it returns null before
    /// Initialize has produced anything.
    /// </summary>
    private Shared.Motor.ApplicationServices.Common.GearedMotorCatalogData GearedMotorCatalogData => _getAdapterGearedMotorDetailsResult?.GearedMotorCatalogData;
    /// <summary>
    /// The three accessors below return null as soon as any link of their chain is missing;
    /// BuildCatalogData reads every field from them with ?. for that reason.
    /// </summary>
    private GearBoxData GearBoxData => _getAdapterGearedMotorDetailsResult.GearedMotorData?.GearBoxData;
    private MotorBasicData BasicData => _getAdapterGearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData?.ProductData?.BasicData;
    private MotorOperationalData OperationalData => _getAdapterGearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData?.ProductData?.OperationalData;

    /// <summary>
    /// Forwards all shared services to the geared motor base, passing null for its third and
    /// eleventh arguments, and keeps the adapter-specific service and the two description providers
    /// for its own use.
    /// </summary>
    public AdapterGearedMotorDataCollector(
        IStatusCalculationService statusCalculationService,
        IReadOnlyProject projectAdapter,
        IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> getAdapterGearedMotorDetails,
        IFormatHelper formatHelper,
        IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
        ISS_GetImageId getImageId,
        ISizerGlobalization sizerGlobalization,
        Func<Func<object>, double, byte[]> renderToByteArrayFunc, 
        ISizerLogging sizerLogging, 
        IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
        IAdapterAndGearBoxArticleDescription adapterAndGearBoxArticleDescription,
        INonGearedArticleDescription nonGearedArticleDescription,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
        bool withEmergencyStopCheck,
        bool isArticleTextLoggingEnabled = false
    ) : base(statusCalculationService, projectAdapter, null, formatHelper, getConfiguration, getImageId, sizerGlobalization, renderToByteArrayFunc, sizerLogging, converterDataProviderForDriveSystemFactory, null, configResultsProviderFactory, loadDataProviderFactory, configInputBuilderFactory, auxiliaryInterfacesFactory, withEmergencyStopCheck, isArticleTextLoggingEnabled)
    {
        _getAdapterGearedMotorDetails = getAdapterGearedMotorDetails;
        _adapterAndGearBoxArticleDescription = adapterAndGearBoxArticleDescription;
        _nonGearedArticleDescription = nonGearedArticleDescription;
        _withEmergencyStopCheck = withEmergencyStopCheck;
    }

    /// <summary>
    /// Takes the base report and overwrites its two mechanical brake value sets with data from the
    /// adapter details result, so the brake section follows this result rather than anything the
    /// base filled in.
    /// </summary>
    public override Common.Infrastructure.PrintingModule.ReportObjects.Interfaces.IReportObject GetReport(IReadOnlyAccessor accessor, CultureInfo culture)
    { 
        // The hard cast requires the base to return a MotorDevicePropertiesReportObject; any other
        // type throws here.
        MotorDevicePropertiesReportObject motorDevicePropertiesReportObject = (MotorDevicePropertiesReportObject)base.GetReport(accessor, culture);

        // Falls back to false when no details or no complete dimensioning data exist, so the brake
        // data is then formatted as for a non-servo motor.
        var isServo = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ProductData.BasicData.Type.IsTreatedAsServo() ?? false;

        motorDevicePropertiesReportObject.MechanicalBrakeCatalogDataValues = GetMechanicalBrakeCatalogData(_getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData, isServo, FormatHelper);
        // Besides the brake data, suitability needs to know whether geared data exists at all,
        // whether motion profile and mechanics are specified, and whether the emergency stop check
        // is active.
        motorDevicePropertiesReportObject.MechanicalBrakeSuitabilityValues = GetMechanicalBrakeSuitabilityData(_getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData, _getAdapterGearedMotorDetailsResult?.GearedMotorData is not null, isServo, _areMotionProfileAndMechanicsAvailable, _withEmergencyStopCheck, FormatHelper);

        return motorDevicePropertiesReportObject;
    }

    /// <summary>
    /// Prepares the cached state in a fixed order. It runs base initialization, reads the axis
    /// flag, requests adapter details, builds catalog data, and finally builds the motor inertia,
    /// effective, peak and work speed objects from the complete dimensioning data.
    /// </summary>
    public override void Initialize(IReadOnlyAccessor accessor, CultureInfo culture)
    {
        var device = accessor as IReadOnlyDevice;
        // A non-device accessor returns before base.Initialize, so nothing is prepared and every
        // field keeps its earlier value.
        if (device is null)
        {
            return;
        }

        if (culture is null)
        {
            // A missing culture defaults to "en", both for the base and for the details request
            // below.
            culture = CultureInfo.GetCultureInfo("en");
        }

        base.Initialize(accessor, culture);

        IReadOnlyAxis axis = ProjectAdapter.GetAxisByDevice(device.Id);
        // A device with no axis counts as having no motion profile and mechanics.
        _areMotionProfileAndMechanicsAvailable = axis?.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified() == true;

        // The input comes from a base helper and may be null. In that case no request is made and
        // the result field keeps whatever it held before, so Deinitialize has to clear it between
        // devices.
        GetAdapterGearedMotorDetailsInput inputParameter = CreateGetAdapterGearedMotorDetailsInputData(axis, culture);
        if (inputParameter is not null)
        {
            // A missing service also leaves the result null, which the later steps treat as "no
            // details".
            _getAdapterGearedMotorDetailsResult = _getAdapterGearedMotorDetails?.RequestSync(inputParameter);
        }

        IProductDataID motorDataId = _getAdapterGearedMotorDetailsResult?.DataId;

        // Catalog data is built only when catalog figures came back. Otherwise an empty
        // GearMotorCatalogData keeps _catalogData non-null for the base readers.
        if (_getAdapterGearedMotorDetailsResult?.GearedMotorCatalogData is not null)
        {
            BuildCatalogData(motorDataId);
        }
        else
        {
            _catalogData = new GearMotorCatalogData();
        }

        // Without complete dimensioning data the four motor data objects below are not rebuilt and
        // keep their current values.
        if (_getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData is null)
        {
            return;
        }

        // All four objects are built from the same complete dimensioning data instance.
        _motorInertiaData = new MotorInertiaData(_getAdapterGearedMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData);
        _motorEffectiveValuesData = new MotorEffectiveValuesData(_getAdapterGearedMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData);
        _motorPeakValuesData = new MotorPeakValuesData(_getAdapterGearedMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData);
        MotorWorkSpeedData = new MotorWorkSpeedData(_getAdapterGearedMotorDetailsResult.GearedMotorData.MotorCompleteDimensioningData);
    }

    /// <summary>
    /// Merges figures from four sources into one catalog record: geared motor catalog data,
    /// operational data, basic data and gearbox data. Missing values stay null, except three
    /// defaults. Connection becomes "ID_NotAvailable", MotorTechnology becomes Asynchronous, and
    /// GearboxType becomes the enum name "Helical". So with GearBoxData null, OutputTorque,
    /// RatedOutputTorque, GearboxRatio and GearboxServiceFactor are null while GearboxType reads
    /// "Helical".
    /// </summary>
    private void BuildCatalogData(IProductDataID motorDataId)
    {
        _catalogData = new GearMotorCatalogData
        {
            DataID = motorDataId,
            RatedPower = GearedMotorCatalogData?.RatedPower,
            RatedPowerCatalog = OperationalData?.RatedPowerCatalog,
            RatedSpeed = GearedMotorCatalogData?.RatedSpeed,
            RatedTorque = GearedMotorCatalogData?.RatedTorque,
            RatedCurrent = GearedMotorCatalogData?.RatedCurrent,
            MaxRotationSpeed = GearedMotorCatalogData?.MaxRotationSpeed,
            MaxTorque = GearedMotorCatalogData?.MaxMechanicalTorque,
            MaxCurrent = GearedMotorCatalogData?.MaxCurrent,
            StandStillTorque = OperationalData?.StallTorque,
            StallCurrent = OperationalData?.StallCurrent,
            ShaftHeight = BasicData?.ShaftHeight,
            Version = BasicData?.DeviceVersion,
            Connection = GearedMotorCatalogData?.Connection.GetTextId() ?? "ID_NotAvailable",
            OptimizedFor = GearedMotorCatalogData?.OptimizedFor,
            ReferenceVoltage = OperationalData?.ReferenceVoltage,
            WindingVoltage = OperationalData?.WindingVoltage,
            AdjustedData = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.AdjustedData,
            MotorTechnology = GearedMotorCatalogData?.MotorTechnology ?? MotorTechnology.Asynchronous,
            OperatingFrequency = GearedMotorCatalogData?.MotorFrequency,
            OutputTorque = GearBoxData?.OutputTorque is not null ? (SZDouble?)GearBoxData.OutputTorque : null,
            RatedOutputTorque = GearBoxData?.RatedOutputTorque,
            GearboxRatio = GearBoxData?.Ratio is not null ? new SZDouble(GearBoxData.Ratio) : null,
            GearboxType = GearBoxData?.ShortType ?? GearboxType.Helical.ToString(),
            GearboxServiceFactor = GearBoxData?.ServiceFactor is not null ? (SZDouble?)GearBoxData.ServiceFactor : null
        };
    }

    /// <summary>
    /// Clears the cached details after the base cleanup. HasMotorDetails is then false, and the
    /// utilization and chart methods return null until the next Initialize.
    /// </summary>
    public override void Deinitialize()
    {
        base.Deinitialize();
        _getAdapterGearedMotorDetailsResult = null;
    }

    /// <summary>
    /// Returns the base article rows plus one adapter gearbox row appended last. A non-device
    /// accessor gives null.
    /// </summary>
    public override DataRowList<ArticleData> GetArticleData(IReadOnlyAccessor accessor, CultureInfo culture)
    {
        var device = accessor as IReadOnlyDevice;
        if (device is null)
        {
            return null;
        }

        DataRowList<ArticleData> articleData = base.GetArticleData(accessor, culture);

        // When the base returns no list, nothing is appended and null is returned.
        articleData?.DataRows.Add(GetArticleDataForAdapter(device, culture));

        return articleData;
    }

    /// <summary>
    /// Returns exactly one row, for the motor alone, with the non-geared description. It returns
    /// null for a non-device accessor or when no motor is selected.
    /// </summary>
    public override System.Collections.Generic.ICollection<ArticleData> GetArticleDataRows(IReadOnlyAccessor accessor, CultureInfo culture)
    {
        var device = accessor as IReadOnlyDevice;
        if (device is null)
        {
            return null;
        }

        if (!IsMotorSelected)
        {
            return null;
        }

        culture ??= CultureInfo.GetCultureInfo("en");

        var result = new System.Collections.Generic.List<ArticleData>();

        IReadOnlyAxis axis = ProjectAdapter.GetAxisByDevice(device.Id);

        // The image id is resolved from the axis motor product; a device without an axis passes
        // null here.
        var imageId = ArticleImageProvider.GetArticleImageIdForMotor(
            axis?.GetProduct(ProductType.Motor), GetImageId);

        // The icon is drawn through a callback at the same 96 setting that every icon in this
        // collector uses.
        var data = new ArticleData
        {
            ArticleNumber = GetMotorArticleNumber(device, FormatHelper, culture),
            Description = _nonGearedArticleDescription.GetArticleDescription(axis),
            Icon = RenderToByteArray(() =>
            {
                return FormatHelper.GetImage(imageId);
            }, 96),
        };

        result.Add(data);

        return result;
    }

    /// <summary>
    /// Builds the adapter gearbox article row. It uses the adapter gearbox article number, the
    /// adapter-and-gearbox description and an image id chosen with the "AdapterGearbox" key for the
    /// axis motor product.
    /// </summary>
    private ArticleData GetArticleDataForAdapter(IReadOnlyDevice device, CultureInfo culture)
    {
        if (device is null)
        {
            return null;
        }

        culture ??= CultureInfo.GetCultureInfo("en");

        IReadOnlyAxis axis = ProjectAdapter.GetAxisByDevice(device.Id);

        var imageId = ArticleImageProvider.GetArticleImageIdForAdapterGearedMotor(
            axis?.GetProduct(ProductType.Motor), GetImageId, "AdapterGearbox");


        var data = new ArticleData
        {
            ArticleNumber = GetAdapterGearboxArticleNumber(device, FormatHelper, culture),
            Description = _adapterAndGearBoxArticleDescription.GetArticleDescription(axis), 
            Icon = RenderToByteArray(() =>
            {
                return FormatHelper.GetImage(imageId);
            }, 96),
        };
        return data;
    }

    /// <summary>
    /// Builds the motor utilization table. It returns null when no motor is selected or no details
    /// were cached.
    /// </summary>
    public override DataRowList<UtilizationDataRow> GetUtilizationData(IReadOnlyAccessor accessor, CultureInfo culture)
    {
        if (!IsMotorSelected || !HasMotorDetails)
        {
            return null;
        }

        culture ??= CultureInfo.GetCultureInfo("en");

        DataRowList<UtilizationDataRow> result = CreateUtilizationDataHeaderRow(culture);

        // With details but no DataId, seven placeholder rows follow the caption row and no value
        // is examined.
        if (!HasMotorDataId)
        {
            AddUtilizationDataRowsForNoSelectedBaseType(culture, result);
            return result;
        }

        // Row order is fixed: thermal, max torque utilization, max mechanical torque, RMS current,
        // max current, maximum speed, then inertia ratio. The last one is left out when no ratio
        // value exists.
        result.DataRows.Add(CreatetilizationDataRowForThermalUtilization(culture));
        ApplyMaxTorqueUtilizationOn(result, culture);
        ApplyMaxMechanicalTorqueOn(result, culture);
        ApplyRMSCurrentOn(result, culture);
        ApplyMaxCurrentOn(result, culture);
        ApplyMaximumSpeedOn(result, culture);
        ApplyInertiaRationOn(result, culture);
        return result;
    }

    /// <summary>
    /// Builds the gearbox utilization table. Fixed rows cover oil temperature and mechanical torque
    /// utilization, then come an optional radial force row, three torque rows and one input speed
    /// row.
    /// </summary>
    public override DataRowList<UtilizationDataRow> GetGearboxUtilizationData(IReadOnlyAccessor accessor, CultureInfo culture)
    {
        // A null status also means GearedMotorData is null, so passing this check guarantees that
        // DimensioningResults can be read below.
        if (!IsMotorSelected || !HasMotorDetails || GearBoxDimensioningStatus is null)
        {
            return null;
        }

        // Each list holds the gearbox state first and the adapter state second. SumStateCalculator
        // folds a list into the single state used for examination.
        var maxMechanicOutputLoadTorqueStateList = new System.Collections.Generic.List<ValidationResult>
        {
            GearBoxDimensioningStatus.Mechanical.Ok_Gear_Torque_Max_Mechanic,
            AdapterDimensioningStatus?.Ok_Adapter_Torque_Max ??
            ValidationResult.Unknown
        };

        var maxSpeedStateList = new System.Collections.Generic.List<ValidationResult>
        {
            GearBoxDimensioningStatus.Mechanical.Ok_Gear_Speed_Max,
            AdapterDimensioningStatus?.Ok_Adapter_Speed_Max ?? ValidationResult.Unknown
        };
        
        // Starts with a caption row followed by oil temperature and mechanical torque utilization.
        // The torque limit is a fixed 100 in percent, and the icon state comes from the gearbox
        // mechanical status.
        var result = new DataRowList<UtilizationDataRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Gearbox_Utilization"),
                DataRows = new System.Collections.Generic.List<UtilizationDataRow>
                {
                    new()
                    {
                        // Caption row: empty name with translated Actual, Limit and Unit headings.
                        Name = string.Empty,
                        ActualValue = FormatHelper.GetTranslatedText("ID_Actual"),
                        LimitValue = FormatHelper.GetTranslatedText("ID_Limit"),
                        Unit = FormatHelper.GetTranslatedText("ID_Unit")
                    },
                    new()
                    {
                        Name = FormatHelper.GetTranslatedText("ID_OilTemperature"),
                        ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(DimensioningResults?.OilSumpTemperature, UnitGroupId.Dimensionless), null),
                        LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(DimensioningResults?.OilSumpTemperatureLimit, UnitGroupId.Dimensionless), null),
                        Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Temperature)),
                        StatusIcon = RenderToByteArray(() =>
                        {
                            // The status is read inside the callback, so it is evaluated when the
                            // icon is rendered.
                            return StatusIconGenerate(GearBoxDimensioningStatus.Mechanical.Ok_Gear_ThermalUtilization);
                        }, 96),
                    },
                    new()
                    {
                        Name = FormatHelper.GetTranslatedText("ID_MechanicalUtilization_Torque"),
                        ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(DimensioningResults?.MechanicalUtilization, UnitGroupId.Dimensionless), null),
                        LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100, UnitGroupId.Dimensionless), null),
                        Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Percentage)),
                        StatusIcon = RenderToByteArray(() =>
                        {
                            return StatusIconGenerate(GearBoxDimensioningStatus.Mechanical.Ok_Gear_MechanicalUtilization);
                        }, 96),
                    }
                }
            };

        // The radial force row appears only when an output shaft utilization value exists;
        // otherwise the table has no such row at all.
        if (DimensioningResults?.MechanicalUtilizationOutputShaft is not null)
        {
            result.DataRows.Add(new()
            {
                Name = FormatHelper.GetTranslatedText("ID_MechanicalUtilization_RadialForce"),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(DimensioningResults.MechanicalUtilizationOutputShaft, UnitGroupId.Dimensionless), null),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100, UnitGroupId.Dimensionless), null),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Percentage)),
                StatusIcon = RenderToByteArray(() =>
                {
                    return StatusIconGenerate(GearBoxDimensioningStatus.Mechanical.Ok_Gear_MechanicalUtilizationOutputShaft);
                }, 96),
            });
        }

        // Torque rows come before the input speed row. Both helpers receive the state lists built
        // above.
        ApplyMaxOutputLoadTorqueOn(result, maxMechanicOutputLoadTorqueStateList, GearBoxDimensioningStatus, AdapterDimensioningStatus);
        ApplyInputSpeedOn(result, maxSpeedStateList);

        return result;
    }

    /// <summary>
    /// Adds the adapter gearbox option codes to the base details and options. A missing
    /// configuration result only logs a warning and returns the base data unchanged.
    /// </summary>
    public override DetailsAndOptionsData GetDetailsAndOptions(IReadOnlyAccessor accessor, CultureInfo culture)
    {
        DetailsAndOptionsData detailsAndOptionsData = base.GetDetailsAndOptions(accessor, culture);

        var parameter = CreateGetGearBoxConfigurationInput(accessor as IReadOnlyDevice, culture);

        // A non-device accessor returns null here even when the base produced data.
        if (parameter is null)
        {
            return null;
        }

        var result = GetConfiguration?.RequestSync(parameter);

        if (result?.Configuration is null)
        {
            Logger?.Warning("Could not parse details and options. Configuration's result is NULL");
            return detailsAndOptionsData;
        }

        // The base may return null; a fresh object with the motor configuration heading and an
        // empty option list is created then.
        detailsAndOptionsData ??= new DetailsAndOptionsData
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_Printing_MotorConfiguration"),
            OptionWMlfbs = []
        };

        // Inserting at index 0 puts the adapter gearbox options ahead of any options the base
        // added.
        detailsAndOptionsData.OptionWMlfbs.InsertRange(0, Desktop.Common.UI.Printing.Helpers.ConfigurationHelper.GetOptionMlfbsFromOptionCollection(result.Configuration, FormatHelper));

        return detailsAndOptionsData;
    }

    /// <summary>
    /// Builds the configuration request for the adapter gearbox of the device's axis. It returns
    /// null only when the device is null.
    /// </summary>
    private GetConfigurationInput CreateGetGearBoxConfigurationInput(IReadOnlyDevice device, CultureInfo culture)
    {
        if (device is null)
        {
            return null;
        }

        IReadOnlyAxis axisByDevice = ProjectAdapter?.GetAxisByDevice(device.Id);

        var input = ConfigInputBuilderFactory.CreateForAdapterGearbox(axisByDevice.Id, null, culture);
        return new GetConfigurationInput(input);
    }

    /// <summary>
    /// Draws the adapter geared motor speed curve from the cached result. It returns null without a
    /// device, a selected motor or cached details.
    /// </summary>
    public override Cyravex.Base.Ui.Controls.Chart CreateChartControl(IReadOnlyDevice device, CultureInfo culture)
    {
        if (device == null)
        {
            return null;
        }

        if (!IsMotorSelected || !HasMotorDetails)
        {
            return null;
        }

        try
        {
            var chartCreator = new MotorSpeedCurveCreator();
            // Fixed chart size of 700 by 350.
            Chart control = chartCreator.CreateAdapterGearedMotorChart(_getAdapterGearedMotorDetailsResult, 700, 350);
            return control;
        }
        catch (NullReferenceException e)
        {
            // Only NullReferenceException is caught, logged and turned into a null chart; other
            // exceptions propagate.
            Logger?.Warning(e, "NullReferenceException occured in printing");
            return null;
        }
    }

    /// <summary>
    /// Adds the input speed row. The load speed is paired with the merged gearbox and adapter speed
    /// state, and the motor braking point speed with its gearbox speed check.
    /// </summary>
    private void ApplyInputSpeedOn(DataRowList<UtilizationDataRow> result, System.Collections.Generic.List<ValidationResult> gearMaxSpeedStateList)
    {
        var maxAdapterInputSpeed = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.CombinedDetailsResults?.CombinedMaxInputLoadSpeed;
        var motorBrakingPointRpm = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X;
        var electricalBrakingCheckOfGearboxMaxInputSpeed = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ElectricalBrakingChecksResult?.Ok_GearboxMaxInputSpeed;

        // The helper returns an availability flag, the value to show and the status for the icon;
        // only the flag decides which row is added.
        var (speedMaxOfTwoValues, maxInputSpeed, ok2Show) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2Show(
            maxAdapterInputSpeed, SumStateCalculator.GetSumState(gearMaxSpeedStateList), motorBrakingPointRpm, electricalBrakingCheckOfGearboxMaxInputSpeed);

        if (speedMaxOfTwoValues)
        {
            // The limit is the combined maximum input speed, a different field from the combined
            // load speed examined above.
            var gearOrAdapterMaxSpeed = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.CombinedDetailsResults?.CombinedMaxInputSpeed;

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_InputSpeed"),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxInputSpeed, UnitGroupId.Dimensionless), null),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(gearOrAdapterMaxSpeed, UnitGroupId.Dimensionless), null),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.RotationalSpeed)),
                StatusIcon = RenderToByteArray(() => { return StatusIconGenerate(ok2Show); }, 96),
            });
        }
        else
        {
            // Placeholder row with the not-available text in value, limit and unit.
            result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_InputSpeed"), _notAvailable, _notAvailable, _notAvailable));
        }
    }

    /// <summary>
    /// Adds three torque rows: gearbox output, adapter input and emergency-off output torque. Three
    /// examinations run, but only the first one's availability flag decides between real rows and
    /// placeholders.
    /// </summary>
    private void ApplyMaxOutputLoadTorqueOn(DataRowList<UtilizationDataRow> result, System.Collections.Generic.List<ValidationResult> gearMechanicMaxTorqueStateList, GearBoxDimensioningStatus gearBoxDimensioningStatus, GearBoxAdapterDimensioningStatus adapterDimensioningStatus)
    {
        var maxAdapterOutputLoadTorque = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.CombinedDetailsResults?.CombinedMaxOutputLoadTorque;
        var maxAdapterInputLoadTorque = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.CombinedDetailsResults?.CombinedMaxInputLoadTorque;
        var electricalBrakingCheckOfGearboxMaxMechanicalOutputTorque = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y;
        var electricalBrakingCheckOfAdapterMaxMechanicalInputTorque = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ElectricalBrakingChecksResult?.Ok_GearboxMaxMechanicalOutputTorque;

        // First call pairs output load torque and the merged gearbox and adapter torque state with
        // the gearbox braking torque and its check. It supplies the flag and the emergency-off
        // value.
        var (outputLoadTorqueExamined, emergencyOutputTorque, _) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2Show(
            maxAdapterOutputLoadTorque, SumStateCalculator.GetSumState(gearMechanicMaxTorqueStateList), electricalBrakingCheckOfGearboxMaxMechanicalOutputTorque, electricalBrakingCheckOfAdapterMaxMechanicalInputTorque);

        // Second call examines only output load torque against the gearbox load state, with no
        // braking pair, for the gearbox output row.
        var (_, outputLoadTorque, outputLoadTorqueOk2Show) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2Show(
            maxAdapterOutputLoadTorque, gearBoxDimensioningStatus.Mechanical.Ok_LoadGearBox, null, null);

        // Third call examines the adapter input load torque against the adapter continuous torque
        // state. A missing adapter status passes a null state.
        var (_, inputAdapterTorque, inputAdapterTorqueOk2Show) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2Show(
            maxAdapterInputLoadTorque, adapterDimensioningStatus?.Ok_Adapter_Torque_Continuous, null, null);

        if (outputLoadTorqueExamined)
        {
            var ratedGearboxOutputTorque = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.GearBoxData?.RatedOutputTorque;
            // The adapter torque limit is wrapped in SZDouble only when present, so a missing
            // value prints as an empty limit rather than zero.
            var ratedAdapterInputTorque = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.AdapterProductData?.MechanicalData?.TorqueM1GbDependent is not null
                                      ? new SZDouble(_getAdapterGearedMotorDetailsResult.GearedMotorData.AdapterProductData.MechanicalData.TorqueM1GbDependent.Value)
                                      : (SZDouble?)null;
            var emergencyGearboxOutputTorque = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.GearBoxData?.EmergencyOutputTorque;

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_OutputTorqueGearbox"),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(outputLoadTorque, UnitGroupId.Dimensionless), null),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(ratedGearboxOutputTorque, UnitGroupId.Dimensionless), null),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Torque)),
                StatusIcon = RenderToByteArray(() => { return StatusIconGenerate(outputLoadTorqueOk2Show); }, 96),
            });

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_InputTorqueAdapter"),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(inputAdapterTorque, UnitGroupId.Dimensionless), null),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(ratedAdapterInputTorque, UnitGroupId.Dimensionless), null),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Torque)),
                StatusIcon = RenderToByteArray(() => { return StatusIconGenerate(inputAdapterTorqueOk2Show); }, 96),
            });

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_OutputTorqueEmergencyOff"),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(emergencyOutputTorque, UnitGroupId.Dimensionless), null),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(emergencyGearboxOutputTorque, UnitGroupId.Dimensionless), null),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Torque)),
                StatusIcon = RenderToByteArray(() => { return StatusIconGenerate(gearBoxDimensioningStatus.Mechanical.Ok_Gear_Torque_Max_Emergency_Off); }, 96),
            });
        }
        else
        {
            // When the first examination is not available, all three rows become placeholders
            // together.
            result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_OutputTorqueGearbox"), _notAvailable, _notAvailable, _notAvailable));
            result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_InputTorqueAdapter"), _notAvailable, _notAvailable, _notAvailable));
            result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_OutputTorqueEmergencyOff"), _notAvailable, _notAvailable, _notAvailable));
        }
    }

    /// <summary>
    /// Adds the inertia ratio row. Unlike the other motor rows, it adds nothing at all when no
    /// ratio value exists.
    /// </summary>
    private void ApplyInertiaRationOn(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        if (_getAdapterGearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData?.DimensioningResults?.InertiaRatio is not { })
        {
            // No value to show, so we choose to abort
            return;
        }

        // A missing status anywhere in the chain shows as Unknown.
        ValidationResult okMotMassInertiaRatio = _getAdapterGearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData?.DimensioningStatus?.LoadMotor?.Ok_Mot_Mass_Inertia_Ratio ?? ValidationResult.Unknown;

        var inertiaRatio = _getAdapterGearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData?.DimensioningResults?.InertiaRatio;

        // Limit is the base InertiaRatioLimit; the unit column is left empty because the value is
        // a ratio.
        result.DataRows.Add(new UtilizationDataRow
        {
            Name = FormatHelper.GetTranslatedText("ID_InertiaRatio"),
            ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(inertiaRatio, UnitGroupId.Dimensionless), null),
            LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(InertiaRatioLimit, UnitGroupId.Dimensionless), null),
            Unit = string.Empty,
            StatusIcon = RenderToByteArray(() =>
            {
                return StatusIconGenerate(okMotMassInertiaRatio);
            }, 96),
        });
    }

    /// <summary>
    /// Compares the effective load current against the catalog maximum current and sets the icon
    /// itself instead of using a status from the details.
    /// </summary>
    private void ApplyRMSCurrentOn(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        var rmsCurrent = _getAdapterGearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.EffectiveCurrentForLoad;
        var maxCurrent = _getAdapterGearedMotorDetailsResult.GearedMotorCatalogData?.MaxCurrent is not null ? _getAdapterGearedMotorDetailsResult.GearedMotorCatalogData.MaxCurrent.Value : null as double?;
        // A lifted comparison: with RMS 12 and maximum 10 it gives Error, with RMS 8 it gives Ok,
        // and a null on either side makes it false, so the row shows Ok.
        ValidationResult validationResult = rmsCurrent > maxCurrent ? ValidationResult.Error : ValidationResult.Ok;

        result.DataRows.Add(new UtilizationDataRow()
        {
            Name = FormatHelper.GetTranslatedText("ID_RMSCurrent"),
            ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(rmsCurrent, UnitGroupId.Dimensionless), null),
            LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxCurrent, UnitGroupId.Dimensionless), null),
            Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Current)),
            StatusIcon = RenderToByteArray(() => { return StatusIconGenerate(validationResult); }, 96),
        });
    }

    /// <summary>
    /// Compares the absolute peak current against the catalog maximum current to set the icon.
    /// </summary>
    private void ApplyMaxCurrentOn(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        var absoluteMaxCurrent = _getAdapterGearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData?.MotorCurrents.AbsoluteMaxCurrent;
        var maxCurrent = _getAdapterGearedMotorDetailsResult.GearedMotorCatalogData?.MaxCurrent;
        // With absolute 25 and maximum 20 the state is Error. A null maximum fails the pattern and
        // a null absolute value makes the comparison false, both giving Ok.
        ValidationResult validationResult = maxCurrent
                                                is not null and var peakCurrentDouble &&
                                            absoluteMaxCurrent > peakCurrentDouble.Value.Value
                                            ? ValidationResult.Error
                                            : ValidationResult.Ok;

        result.DataRows.Add(new UtilizationDataRow()
        {
            Name = FormatHelper.GetTranslatedText("ID_MaxCurrent"),
            ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(absoluteMaxCurrent, UnitGroupId.Dimensionless), null),
            LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxCurrent, UnitGroupId.Dimensionless), null),
            Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Current)),
            StatusIcon = RenderToByteArray(() => { return StatusIconGenerate(validationResult); }, 96),
        });
    }

    /// <summary>
    /// Maximum speed row. The examined load speed is shown against the motor's adjusted maximum
    /// speed with VPM as the limit.
    /// </summary>
    private void ApplyMaximumSpeedOn(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        if (ExamineMaxSpeedAvailable(out double maxLoadSpeed, out ValidationResult ok2Show))
        {
            var maxSpeedWithVpm = _getAdapterGearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData?.AdjustedData?.MaxSpeedWithVpm;

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_MaximumSpeed"),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxLoadSpeed, UnitGroupId.Dimensionless), null),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxSpeedWithVpm, UnitGroupId.Dimensionless), null),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.RotationalSpeed)),
                StatusIcon = RenderToByteArray(() => { return StatusIconGenerate(ok2Show); }, 96),
            });
        }
        else
        {
            result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_MaximumSpeed"), _notAvailable, _notAvailable, _notAvailable));
        }
    }

    /// <summary>
    /// Max mechanical torque row. The limit comes from the adapter's maximum emergency input
    /// torque, not from motor data.
    /// </summary>
    private void ApplyMaxMechanicalTorqueOn(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        if (ExamineMaxMechanicalTorqueAvailable(out double maxLoadTorque, out ValidationResult ok2Show))
        {
            double? maxAdapterInput2GearboxTolerance = _getAdapterGearedMotorDetailsResult?.GearedMotorData?.AdapterProductData?.MechanicalData?.MaxEmergencyInputTorque is { } temp
                                                    ? temp.Value
                                                    : null;

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_MaxMechanicalTorque"),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxLoadTorque, UnitGroupId.Dimensionless), null),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(maxAdapterInput2GearboxTolerance, UnitGroupId.Dimensionless), null),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Torque)),
                StatusIcon = RenderToByteArray(() => { return StatusIconGenerate(ok2Show); }, 96),
            });
        }
        else
        {
            result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_MaxMechanicalTorque"), _notAvailable, _notAvailable, _notAvailable));
        }
    }

    /// <summary>
    /// Max torque utilization row with a fixed limit of 100 percent.
    /// </summary>
    private void ApplyMaxTorqueUtilizationOn(DataRowList<UtilizationDataRow> result, CultureInfo culture)
    {
        if (ExamineMaxTorqueUtilizationAvailable(out double utilizationTmax, out ValidationResult ok2Show))
        {
            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText("ID_MaxTorqueUtilization"),
                ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(utilizationTmax, UnitGroupId.Dimensionless), null),
                LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100, UnitGroupId.Dimensionless), null),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Percentage)),
                StatusIcon = RenderToByteArray(() => { return StatusIconGenerate(ok2Show); }, 96),
            });
        }
        else
        {
            result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_MaxTorqueUtilization"), _notAvailable, _notAvailable, _notAvailable));
        }
    }

    /// <summary>
    /// Examines the motor load speed and its work speed state together with the braking point speed
    /// and its maximum mechanical speed check.
    /// </summary>
    private bool ExamineMaxSpeedAvailable(out double value2Show, out ValidationResult ok2Show)
    {
        bool isAvailable;
        (isAvailable, value2Show, ok2Show) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2Show(
            _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.DimensioningResults?.MaxLoadSpeed,
            _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.DimensioningStatus?.LoadMotor?.Ok_Mot_WorkSpeed_Max,
            _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
            _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed);
        return isAvailable;
    }

    /// <summary>
    /// Examines the motor load torque and its mechanical state together with the braking point
    /// torque and its maximum mechanical torque check.
    /// </summary>
    private bool ExamineMaxMechanicalTorqueAvailable(out double value2Show, out ValidationResult ok2Show)
    {
        bool isAvailable;
        (isAvailable, value2Show, ok2Show) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2Show(
            _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.DimensioningResults?.MaxLoadTorque,
            _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.DimensioningStatus?.LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic,
            _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y,
            _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalTorque);
        return isAvailable;
    }

    /// <summary>
    /// Examines the utilization of the maximum possible torque together with the electrical braking
    /// torque utilization and its check at speed.
    /// </summary>
    private bool ExamineMaxTorqueUtilizationAvailable(out double value2Show, out ValidationResult ok2Show)
    {
        bool isAvailable;
        (isAvailable, value2Show, ok2Show) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2Show(
            _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.DimensioningResults?.UtilizationOfMaxPossibleTorque,
            _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.DimensioningStatus?.LoadMotor?.Ok_Mot_WorkLoad_Max_Utilization,
            _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization,
            _getAdapterGearedMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ElectricalBrakingChecksResult?.Ok_MotorMaxElectricalTorqueAtSpeed);
        return isAvailable;
    }

    /// <summary>
    /// Thermal utilization row. It is only called once HasMotorDataId holds. A missing
    /// GearedMotorData gives no value and an Unknown icon; past it the chain inside the icon
    /// callback has no null guards, so a missing DimensioningStatus or LoadMotor throws when the
    /// icon is rendered.
    /// </summary>
    private UtilizationDataRow CreatetilizationDataRowForThermalUtilization(CultureInfo culture)
    {
        return new UtilizationDataRow()
        {
            Name = FormatHelper.GetTranslatedText("ID_ThermalUtilization"),
            ActualValue = FormatHelper.FormatValueUnit(new NumericOutputValue(_getAdapterGearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData.DimensioningResults?.ThermalUtilization, UnitGroupId.Dimensionless), null),
            LimitValue = FormatHelper.FormatValueUnit(new NumericOutputValue(100, UnitGroupId.Dimensionless), null),
            Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.Percentage)),
            StatusIcon = RenderToByteArray(() =>
            {
                var okMotThermalUtilization = _getAdapterGearedMotorDetailsResult.GearedMotorData?.MotorCompleteDimensioningData.DimensioningStatus.LoadMotor.Ok_Mot_thermal_Utilization ?? ValidationResult.Unknown;
                var statusIconGenerate = StatusIconGenerate(okMotThermalUtilization);
                return statusIconGenerate;
            }, 96)
        };
    }

    /// <summary>
    /// Placeholder rows in a fixed order, used when details exist but name no product.
    /// </summary>
    private void AddUtilizationDataRowsForNoSelectedBaseType(CultureInfo culture, DataRowList<UtilizationDataRow> result)
    {
        result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_ThermalUtilization"), _notAvailable, _notAvailable, _notAvailable));
        result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_MaxTorqueUtilization"), _notAvailable, _notAvailable, _notAvailable));
        result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_MaxMechanicalTorque"), _notAvailable, _notAvailable, _notAvailable));
        result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_RMSCurrent"), _notAvailable, _notAvailable, _notAvailable));
        result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_MaxCurrent"), _notAvailable, _notAvailable, _notAvailable));
        result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_InputSpeed"), _notAvailable, _notAvailable, _notAvailable));
        result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_InertiaRatio"), _notAvailable, _notAvailable, _notAvailable));
    }

    /// <summary>
    /// New table headed with the motor utilization title, holding only the caption row; callers
    /// append the data rows.
    /// </summary>
    private DataRowList<UtilizationDataRow> CreateUtilizationDataHeaderRow(CultureInfo culture)
    {
        return new DataRowList<UtilizationDataRow>
        {
            HeaderText = FormatHelper.GetTranslatedText("ID_MotorUtilization"),
            DataRows = new System.Collections.Generic.List<UtilizationDataRow>
            {
                new UtilizationDataRow(
                    string.Empty,
                    FormatHelper.GetTranslatedText("ID_Actual"),
                    FormatHelper.GetTranslatedText("ID_Limit"),
                    FormatHelper.GetTranslatedText("ID_Unit"))
            }
        };
    }
}
