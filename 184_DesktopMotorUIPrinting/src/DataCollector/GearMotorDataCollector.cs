/*
 * Collects the printable data for a geared motor device. Initialize fetches the geared motor
 * details for the device's axis and caches them in GearMotorDetailsResult. The report methods then
 * read that cached result through a chain of null-tolerant properties to fill the catalog data,
 * article rows, motor and gearbox utilization tables, a speed chart and the final report object.
 * Initialize must run before the Get methods, and Deinitialize clears the cached result. Each
 * utilization table starts with a translated header row and adds one row per check: a formatted
 * actual value, a limit, unit text and a rendered status icon. Missing data gives not-available
 * rows or no row, and a NullReferenceException while building a table or chart is logged and the
 * section comes back null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Common.UI.Helpers;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Desktop.Motor.UI.Printing.DevicePropertiesReportObject;
using Desktop.Motor.UI.Printing.ProxyClasses;
using Cyravex.Base;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Printing.DataCollector
{
    /// <summary>
    /// Extends the motor or drive-system collector with gearbox data. The catalog gains gearbox
    /// ratio, type, service factor and output torques, and GetReport adds a gearbox utilization
    /// table and mechanical brake data to the sections the base report already holds.
    /// </summary>
    public class GearMotorDataCollector : AbstractMotorOrDriveSystemDataCollector
    {
        #region private fields

        /// <summary>
        /// Queried synchronously in Initialize with input built from the device's axis; when this
        /// service is null, Initialize stores null as the cached result.
        /// </summary>
        private readonly IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> _getGearedMotorDetails;
        /// <summary>
        /// Turns the device's axis into the article description text shown in GetArticleDataRows.
        /// </summary>
        private readonly IGearedArticleDescription _gearedArticleDescription;
        /// <summary>
        /// Recomputed on every Initialize for a device from the axis load adapter; GetReport reads
        /// it only for the mechanical brake suitability data.
        /// </summary>
        private bool _areMotionProfileAndMechanicsAvailable;
        /// <summary>
        /// Set once at construction and handed unchanged to the mechanical brake suitability data
        /// in GetReport.
        /// </summary>
        private readonly bool _withEmergencyStopCheck;

        /// <summary>
        /// Maps a unit group to the text id of its default unit; that id is translated for the Unit
        /// column of every utilization row with real values.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

        #endregion

        #region internal properties

        /// <summary>
        /// Cached result of the geared motor details request. Every private property below reads
        /// from it, so Initialize must set it before any report method runs, and Deinitialize
        /// resets it to null.
        /// </summary>
        internal GetGearedMotorDetailsResult GearMotorDetailsResult;


        #endregion


        #region private properties

        /// <summary>
        /// HasMotorDetails gates the motor utilization table and the chart. HasDataId decides
        /// whether GetUtilizationData fills computed rows or not-available placeholders.
        /// </summary>
        private bool HasMotorDetails => GearMotorDetailsResult != null;
        private bool HasDataId => GearMotorDetailsResult?.DataId != null;

        /// <summary>
        /// Each property goes one level deeper into the cached result with null-conditional access,
        /// so a null at any level yields null instead of throwing. For example, MotorOpData is null
        /// when the result, the geared data, the dimensioning data or the product data is missing.
        /// </summary>
        private GearedMotorOrDriveSystemData MotorData => GearMotorDetailsResult?.GearedMotorData;
        private GearBoxData GearBoxData => MotorData?.GearBoxData;
        private GearBoxDimensioningStatus GearBoxDimStatus => MotorData?.GearBoxDimensioningStatus;
        private GearBoxDimensioningResults GearBoxDimResults => MotorData?.GearBoxDimensioningResults;
        private MotorCompleteDimensioningData CompleteDimensioningData => MotorData?.MotorCompleteDimensioningData;
        private ElectricalBrakingChecksResult ElectricalBrakingChecksResult => CompleteDimensioningData?.ElectricalBrakingChecksResult;
        private Shared.Motor.ApplicationServices.Common.GearedMotorCatalogData MotorCatalogData => GearMotorDetailsResult?.GearedMotorCatalogData;
        private RotaryMotorDimensioningResults MotorDimResults => CompleteDimensioningData?.DimensioningResults;
        private MotorDimensioningStatus MotorDimStatus => CompleteDimensioningData?.DimensioningStatus;
        private MotorCurrentsForLoad MotorCurrentsForLoad => CompleteDimensioningData?.MotorCurrents?.CurrentsForLoad;
        private Shared.Motor.DomainModel.ProductData.MotorBasicData MotorBasicData => CompleteDimensioningData?.ProductData?.BasicData;
        private Shared.Motor.DomainModel.ProductData.MotorOperationalData MotorOpData => CompleteDimensioningData?.ProductData?.OperationalData;

        #endregion

        /// <summary>
        /// Passes the shared services and factories to the base collector and keeps only the
        /// geared-motor specific ones; article text logging stays off unless the caller asks for
        /// it.
        /// </summary>
        public GearMotorDataCollector(IStatusCalculationService statusCalculationService,
            IReadOnlyProject projectAdapter,
            IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getGearedMotorDetails,
            IFormatHelper formatHelper,
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration, 
            ISS_GetImageId getImageId,
            ISizerGlobalization sizerGlobalization,
            Func<Func<object>, double, byte[]> renderToByteArrayFunc,
            ISizerLogging sizerLogging,
            IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
            IGearedArticleDescription gearedArticleDescription,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            bool withEmergencyStopCheck,
            bool isArticleTextLoggingEnabled = false) : base(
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
            _getGearedMotorDetails = getGearedMotorDetails;
            _gearedArticleDescription = gearedArticleDescription;
            _withEmergencyStopCheck = withEmergencyStopCheck;
        }

        #region IDataCollector implementation

        /// <summary>
        /// Caches the device's geared motor details, then derives the catalog, inertia, effective,
        /// peak and work-speed data from them.
        /// </summary>
        public override void Initialize(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            // Base initialization runs before any geared-motor data is requested or read.
            base.Initialize(accessor, culture);

            // Accessors that are not devices stop here, after the base initialization, without
            // touching the cached result or the derived data.
            if (accessor is not IReadOnlyDevice readOnlyDevice)
            {
                return;
            }
            var axis = ProjectAdapter.GetAxisByDevice(readOnlyDevice.Id);

            // A null input skips the request, so GearMotorDetailsResult is not reassigned in that
            // case.
            var getMotorDetailsParam = CreateGetGearedMotorDetailsInputData(axis);

            if (getMotorDetailsParam != null)
            {
                GearMotorDetailsResult = _getGearedMotorDetails?.RequestSync(getMotorDetailsParam);
            }

            IProductDataID motorDataId = GearMotorDetailsResult?.DataId;

            // A device with no axis counts as having no motion profile and mechanics.
            _areMotionProfileAndMechanicsAvailable = axis?.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified() == true;
            // Catalog data is rebuilt only when details exist. The data objects below are created
            // in every case and receive null dimensioning data when details are missing.
            if (GearMotorDetailsResult != null)
            {
                BuildCatalogData(motorDataId);
            }

            // All four objects take CompleteDimensioningData, which is null when the result, the
            // geared data or its dimensioning data is absent.
            _motorInertiaData = new MotorInertiaData(CompleteDimensioningData);
            _motorEffectiveValuesData = new MotorEffectiveValuesData(CompleteDimensioningData);
            _motorPeakValuesData = new MotorPeakValuesData(CompleteDimensioningData);
            MotorWorkSpeedData = new MotorWorkSpeedData(CompleteDimensioningData);
        }

        /// <summary>
        /// Creates a fresh GearMotorCatalogData and copies rated, maximum, stall, basic and gearbox
        /// values into it. Most values come from the catalog part of the result and the rest from
        /// product data, dimensioning data or gearbox data; each is null when its source is
        /// missing.
        /// </summary>
        private void BuildCatalogData(IProductDataID motorDataId)
        {
            _catalogData = new GearMotorCatalogData
            {
                DataID = motorDataId
            };

            _catalogData.RatedPower = MotorCatalogData?.RatedPower;
            _catalogData.RatedPowerCatalog = MotorOpData?.RatedPowerCatalog;
            _catalogData.RatedSpeed = MotorCatalogData?.RatedSpeed;
            _catalogData.RatedTorque = MotorCatalogData?.RatedTorque;
            _catalogData.RatedCurrent = MotorCatalogData?.RatedCurrent;
            _catalogData.MaxRotationSpeed = MotorCatalogData?.MaxRotationSpeed;
            _catalogData.MaxTorque = MotorCatalogData?.MaxMechanicalTorque;
            // Reads the same catalog object as MotorCatalogData, spelled out by its full path.
            _catalogData.MaxCurrent = GearMotorDetailsResult?.GearedMotorCatalogData?.MaxCurrent;
            _catalogData.StandStillTorque = MotorOpData?.StallTorque;
            _catalogData.StallCurrent =  MotorOpData?.StallCurrent;
            _catalogData.ShaftHeight = MotorBasicData?.ShaftHeight;
            _catalogData.Version = MotorBasicData?.DeviceVersion;
            // Falls back to the not-available text id when the catalog data is missing or the
            // connection yields no text id.
            _catalogData.Connection = MotorCatalogData?.Connection.GetTextId() ?? "ID_NotAvailable";
            _catalogData.OptimizedFor = MotorCatalogData?.OptimizedFor;
            _catalogData.ReferenceVoltage = MotorOpData?.ReferenceVoltage;
            _catalogData.WindingVoltage = MotorOpData?.WindingVoltage;
            _catalogData.AdjustedData = CompleteDimensioningData?.AdjustedData;

            // Missing catalog data maps to UNKNOWN rather than null.
            _catalogData.MotorTechnology = MotorCatalogData?.MotorTechnology ?? MotorTechnology.UNKNOWN;
            // The gearbox fields that follow cast _catalogData back to GearMotorCatalogData; this
            // works because the method assigned a GearMotorCatalogData at its start. A missing
            // gearbox short type defaults to the name of the Helical enum value.
            _catalogData.OperatingFrequency = MotorCatalogData?.MotorFrequency;
            ((GearMotorCatalogData)_catalogData).OutputTorque = (SZDouble?)GearBoxData?.OutputTorque;
            ((GearMotorCatalogData)_catalogData).RatedOutputTorque = GearBoxData?.RatedOutputTorque;
            ((GearMotorCatalogData)_catalogData).GearboxRatio = (SZDouble?)GearBoxData?.Ratio;
            ((GearMotorCatalogData)_catalogData).GearboxType = GearBoxData?.ShortType ?? GearboxType.Helical.ToString();
            ((GearMotorCatalogData)_catalogData).GearboxServiceFactor = (SZDouble?)GearBoxData?.ServiceFactor;
        }

        /// <summary>
        /// Resets the cached details before the base cleanup, so HasMotorDetails and HasDataId
        /// report no data until the next Initialize.
        /// </summary>
        public override void Deinitialize()
        {
            GearMotorDetailsResult = null;
            base.Deinitialize();
        }

        /// <summary>
        /// Returns a single article row for the selected motor. It returns null for non-device
        /// accessors or when no motor is selected, and a null culture falls back to English.
        /// </summary>
        public override ICollection<ArticleData> GetArticleDataRows(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            if (accessor is not IReadOnlyDevice readOnlyDevice)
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
            var dataRows = new List<ArticleData>();

            var axis = ProjectAdapter.GetAxisByDevice(readOnlyDevice.Id);
            // A device without an axis passes a null motor product to the image provider.
            string imageId = ArticleImageProvider.GetArticleImageIdForMotor(axis?.GetProduct(ProductType.Motor), GetImageId);

            // The icon is produced by handing a delegate that loads the image by id to
            // RenderToByteArray, with the same 96 argument used for all icons here.
            var row = new ArticleData
            {
                ArticleNumber = GetMotorArticleNumber(readOnlyDevice, FormatHelper, culture),
                Description = _gearedArticleDescription.GetArticleDescription(axis),
                Icon = RenderToByteArray(() => FormatHelper.GetImage(imageId), 96)
            };


            dataRows.Add(row);
            return dataRows;
        }

        /// <summary>
        /// Builds the motor utilization table. It returns null when the accessor is not a device,
        /// no motor is selected, the device has no axis or no details are cached. Otherwise it
        /// returns a header row followed by either placeholder rows or the computed checks.
        /// </summary>
        public override DataRowList<UtilizationDataRow> GetUtilizationData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            if (accessor is not IReadOnlyDevice readOnlyDevice)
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

            // This is the only place where ProjectAdapter itself is accessed with a null check, so
            // a missing adapter also leads to the null return below.
            var axis = ProjectAdapter?.GetAxisByDevice(readOnlyDevice.Id);
            if (axis == null) { return null; } 
            try
            {
                if (!HasMotorDetails) return null;
                // The first row is a column header of translated Actual, Limit and Unit captions
                // with an empty name cell.
                var result = new DataRowList<UtilizationDataRow>
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_MotorUtilization"),
                    DataRows = new List<UtilizationDataRow>
                    {
                        new UtilizationDataRow(
                            string.Empty,
                            FormatHelper.GetTranslatedText("ID_Actual"),
                            FormatHelper.GetTranslatedText("ID_Limit"),
                            FormatHelper.GetTranslatedText("ID_Unit"))
                    }
                };

                // Without a product data id the table keeps its shape: seven rows with translated
                // labels and the not-available text in every other column.
                if (!HasDataId)
                {
                    result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_ThermalUtilization"), _notAvailable,
                        _notAvailable, _notAvailable));
                    result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_MaxTorqueUtilization"), _notAvailable,
                        _notAvailable, _notAvailable));
                    result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_MaxMechanicalTorque"), _notAvailable,
                        _notAvailable, _notAvailable));
                    result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_RMSCurrent"), _notAvailable,
                        _notAvailable, _notAvailable));
                    result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_MaxCurrent"), _notAvailable,
                        _notAvailable, _notAvailable));
                    result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_InputSpeed"), _notAvailable,
                        _notAvailable, _notAvailable));
                    result.DataRows.Add(new UtilizationDataRow(FormatHelper.GetTranslatedText("ID_InertiaRatio"), _notAvailable,
                        _notAvailable, _notAvailable));
                    return result;
                }

                // With a data id, the computed rows are appended; that method may leave only the
                // header row if dimensioning data is missing.
                InsertUtilizationRows(result, culture);

                return result;
            }
            catch (NullReferenceException exc)
            {
                // Any null dereference while building rows discards the whole table; the warning
                // is logged and the section returns null.
                Logger?.Warning(exc, "NullReferenceException occured in printing");
                return null;
            }
        }

        /// <summary>
        /// Appends the motor checks in a fixed order: thermal, maximum torque, overload
        /// (conditional), maximum mechanical torque, RMS current, maximum current, maximum speed
        /// and inertia ratio (conditional).
        /// </summary>
        private void InsertUtilizationRows(DataRowList<UtilizationDataRow> result, CultureInfo culture)
        {
            // Every check below reads both the dimensioning results and the status, so without
            // either one only the header row remains.
            if (MotorDimResults == null)
            {
                return;
            }

            if (MotorDimStatus == null)
            {
                return;
            }

            // Thermal utilization is compared with a fixed 100 percent limit.
            InsertUtilizationDataRow(
                result,
                "ID_ThermalUtilization",
                MotorDimResults.ThermalUtilization,
                MotorDimStatus.LoadMotor.Ok_Mot_thermal_Utilization,
                100,
                UnitGroupId.PERCENT,
                culture);

            // Combined row: the load utilization and its status are examined together with the
            // electrical braking torque utilization and its status, and the helper picks the value
            // and icon to show. Both braking inputs are null when no braking check result exists.
            InsertUtilizationDataRowWithCheck(
                result,
                "ID_MaxTorqueUtilization",
                MotorDimResults.UtilizationOfMaxPossibleTorque,
                MotorDimStatus.LoadMotor.Ok_Mot_WorkLoad_Max_Utilization,
                ElectricalBrakingChecksResult?.MotorMaxElectricalTorqueUtilization,
                ElectricalBrakingChecksResult?.Ok_MotorMaxElectricalTorqueAtSpeed,
                new SZDouble(100),
                UnitGroupId.PERCENT,
                culture);


            // A missing LoadMotor counts as Error. The overload row is shown only for statuses
            // other than Error and Irrelevant.
            ValidationResult statusOverloadUtilization = MotorDimStatus.LoadMotor?.Ok_Mot_Overload_Utilization ?? ValidationResult.Error;

            if (statusOverloadUtilization != ValidationResult.Error && statusOverloadUtilization != ValidationResult.Irrelevant)
            {
                // The actual value is formatted with 120 as the limit argument of
                // FormatValueUpToMaxLimit. The limit column shows the overload error limit without
                // a unit, and the Unit column shows percent.
                var value = FormatHelper.FormatValueUpToMaxLimit(MotorDimResults.OverloadResults?.OverloadUtilization, 120, UnitGroupId.PERCENT);
                result.DataRows.Add(new UtilizationDataRow
                {
                    Name = FormatHelper.GetTranslatedText("Sizer_ID_OverloadUtilization_Firmware"),
                    ActualValue = value,
                    LimitValue = FormatHelper.FormatValueUnit(
                        new Common.Infrastructure.Commons.NumericValue.NumericOutputValue(
                            MotorDimResults.OverloadResults?.OverloadUtilizationErrorLimit, UnitGroupId.NO_UNIT)),
                    Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(UnitGroupId.PERCENT)),
                    StatusIcon = RenderToByteArray(() => StatusIconGenerate(statusOverloadUtilization), 96)
                });
            }

            // Pairs the load torque with the torque (Y) of the motor braking load point. The limit
            // is the catalog maximum mechanical torque.
            InsertUtilizationDataRowWithCheck(
                result,
                "ID_MaxMechanicalTorque",
                MotorDimResults.MaxLoadTorque,
                MotorDimStatus.LoadMotor?.Ok_Mot_WorkLoad_Max_Mechanic,
                ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.Y,
                ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalTorque,
                MotorCatalogData?.MaxMechanicalTorque,
                UnitGroupId.NEWTONMETER,
                culture);

            // The status is computed here: Error only when the effective current exceeds the
            // catalog maximum current. For example, 12.5 A against 10 A gives Error and 8 A gives
            // Ok. When either nullable side is null the comparison is false, so the status is Ok.
            InsertUtilizationDataRow(
                result,
                "ID_RMSCurrent",
                MotorCurrentsForLoad?.EffectiveCurrentForLoad,
                MotorCurrentsForLoad?.EffectiveCurrentForLoad >
                MotorCatalogData?.MaxCurrent.Value
                    ? ValidationResult.Error
                    : ValidationResult.Ok,
                MotorCatalogData?.MaxCurrent.Value,
                UnitGroupId.AMPERE,
                culture);


            // Maximum current uses the same comparison against the catalog maximum current, with
            // the absolute maximum current of the dimensioning data as the actual value.
            var current = CompleteDimensioningData?.MotorCurrents?.AbsoluteMaxCurrent;

            InsertUtilizationDataRow(
                result,
                "ID_MaxCurrent",
                current,
                current > MotorCatalogData?.MaxCurrent.Value
                    ? ValidationResult.Error
                    : ValidationResult.Ok,
                MotorCatalogData?.MaxCurrent.Value,
                UnitGroupId.AMPERE,
                culture);

            // Pairs the load speed with the speed (X) of the motor braking load point. The limit
            // is the adjusted maximum speed.
            InsertUtilizationDataRowWithCheck(
                result,
                "ID_MaximumSpeed",
                MotorDimResults.MaxLoadSpeed,
                MotorDimStatus.LoadMotor?.Ok_Mot_WorkSpeed_Max,
                ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X,
                ElectricalBrakingChecksResult?.Ok_MotorMaxMechanicalSpeed,
                CompleteDimensioningData?.AdjustedData?.MaxSpeedWithVpm,
                UnitGroupId.REVOLUTIONS_PER_MINUTE,
                culture);

            // The inertia ratio row is added only when a ratio was computed; its limit is
            // InertiaRatioLimit.
            if (MotorDimResults.InertiaRatio != null)
            {
                InsertUtilizationDataRow(result,
                                             "ID_InertiaRatio",
                                             MotorDimResults.InertiaRatio,
                                             MotorDimStatus.LoadMotor.Ok_Mot_Mass_Inertia_Ratio,
                                             InertiaRatioLimit,
                                             UnitGroupId.NO_UNIT,
                                             culture);
            }
        }


        /// <summary>
        /// Builds the gearbox utilization table. It returns null for non-device accessors or when
        /// no motor is selected. Otherwise it adds a header row, then the standard-gearbox checks
        /// unless the category is Planetary, then output torque and input speed rows for every
        /// category. It does not require cached details: without them, the rows are still added
        /// from null values with the Unknown icon.
        /// </summary>
        public virtual DataRowList<UtilizationDataRow> GetGearboxUtilizationData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            if (accessor is not IReadOnlyDevice)
            {
                return null;
            }

            if (!IsMotorSelected)
            {
                return null;
            }
            if (culture == null)
            {
                // Same English fallback as the other report methods.
                culture = CultureInfo.GetCultureInfo("en");
            }
            try
            {
                // Same translated Actual, Limit and Unit header row as the motor table, set
                // through properties here.
                var result = new DataRowList<UtilizationDataRow>
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Gearbox_Utilization"),
                    DataRows = new List<UtilizationDataRow>
                    {
                        new UtilizationDataRow
                        {
                            Name = string.Empty,
                            ActualValue = FormatHelper.GetTranslatedText("ID_Actual"),
                            LimitValue = FormatHelper.GetTranslatedText("ID_Limit"),
                            Unit = FormatHelper.GetTranslatedText("ID_Unit")
                        }
                    }
                };

                // A null MotorData also takes this branch, because a null category is not equal to
                // Planetary.
                if (MotorData?.GearboxCategory != GearboxCategory.Planetary)
                {
                    InsertOilTemperature(culture, result);
                    InsertMechanicalUtilizationTorque(culture, result);

                    // The radial force row is listed only when an output shaft utilization was
                    // computed.
                    if (GearBoxDimResults?.MechanicalUtilizationOutputShaft != null)
                    {
                        InsertMechanicalUtilizationRadiaForce(culture, result);
                    }
                }

                // Output torque and input speed rows follow for every gearbox category, in this
                // order.
                InsertOutputTorqueAndEmergencyOffTorque(culture, result);

                InsertInputSpeed(result);
                InsertInputSpeedEmergencyOff(result);

                return result;
            }
            catch (NullReferenceException exc)
            {
                // As in the motor table, a null dereference drops the whole gearbox table after a
                // logged warning.
                Logger?.Warning(exc, "NullReferenceException occured in printing");
                return null;
            }
        }

        /// <summary>
        /// Chooses the status and limit by gearbox category. Standard reads the gearbox
        /// dimensioning status and the gearbox maximum input speed. Every other category, and
        /// missing geared data, reads the planetary input speed results. In both cases the actual
        /// value is the motor's maximum load speed.
        /// </summary>
        private void InsertInputSpeed(DataRowList<UtilizationDataRow> result)
        {
            var status = MotorData?.GearboxCategory == GearboxCategory.Standard
                ? MotorData?.GearBoxDimensioningStatus?.Mechanical.Ok_Gear_Speed_Max
                : MotorData?.PlanetaryGearboxResults?.DetailsResults?.InputSpeed?.Status;

            var limit = MotorData?.GearboxCategory == GearboxCategory.Standard
                ? GearBoxData?.MaxInputSpeed.Value
                : MotorData?.PlanetaryGearboxResults?.DetailsResults?.InputSpeed?.RangeMaxLimit?.Value;

            // This method takes no culture, so the culture argument comes from FormatHelper's
            // current culture.
            InsertUtilizationDataRow(
                result,
                "ID_InputSpeed",
                CompleteDimensioningData?.DimensioningResults?.MaxLoadSpeed,
                status,
                limit,
                UnitGroupId.REVOLUTIONS_PER_MINUTE,
                FormatHelper.GetCurrentCulture());
        }

        /// <summary>
        /// Adds the braking input speed row only when the electrical braking check produced a
        /// braking load point speed. The limit is the gearbox maximum input speed whatever the
        /// category.
        /// </summary>
        private void InsertInputSpeedEmergencyOff(DataRowList<UtilizationDataRow> result)
        {
            if (ElectricalBrakingChecksResult?.MotorBrakingLoadPoint?.X == null)
            {
                return;
            }
            var statusEmergencyOff = ElectricalBrakingChecksResult.Ok_GearboxMaxInputSpeed;
            InsertUtilizationDataRow(
                result,
                "Sizer_ID_InputSpeed_Braking",
                ElectricalBrakingChecksResult.MotorBrakingLoadPoint.X,
                statusEmergencyOff,
                GearBoxData?.MaxInputSpeed.Value,
                UnitGroupId.REVOLUTIONS_PER_MINUTE,
                FormatHelper.GetCurrentCulture());
        }

        /// <summary>
        /// Output torque row. Standard gearboxes use the torque (Y) of the peak load point from the
        /// gearbox detail results and the mechanical torque status. Other categories use the
        /// planetary output torque and its status. Both use the gearbox rated output torque as the
        /// limit.
        /// </summary>
        private void InsertOutputTorqueAndEmergencyOffTorque(CultureInfo culture, DataRowList<UtilizationDataRow> result)
        {
            var actualOutputTorque = MotorData?.GearboxCategory == GearboxCategory.Standard
                ? MotorData?.GearBoxDimensioningDetailResults?.PeakLoadPoint?.Y
                : MotorData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.Actual?.Value;

            var status = MotorData?.GearboxCategory == GearboxCategory.Standard
                ? MotorData?.GearBoxDimensioningStatus.Mechanical.Ok_Gear_Torque_Max_Mechanic
                : MotorData?.PlanetaryGearboxResults?.DetailsResults?.OutputTorque?.Status;

            InsertUtilizationDataRow(
                result,
                "ID_OutputTorque",
                actualOutputTorque,
                status,
                GearBoxData?.RatedOutputTorque.Value,
                UnitGroupId.NEWTONMETER,
                culture);


            // The emergency-off row needs a gearbox braking load point torque. It hands the normal
            // output torque and status, plus the braking torque and its status, to the two-value
            // examination, with the emergency output torque as the limit.
            if (ElectricalBrakingChecksResult?.GearboxBrakingLoadPoint?.Y != null)
            {
                InsertUtilizationDataRowWithCheck(
                    result,
                    "ID_OutputTorqueEmergencyOff",
                    actualOutputTorque,
                    status,
                    ElectricalBrakingChecksResult.GearboxBrakingLoadPoint.Y,
                    ElectricalBrakingChecksResult.Ok_GearboxMaxMechanicalOutputTorque,
                    GearBoxData?.EmergencyOutputTorque,
                    UnitGroupId.NEWTONMETER,
                    culture);
            }
        }

        /// <summary>
        /// Radial force utilization of the output shaft, compared with a fixed 100 percent limit.
        /// </summary>
        private void InsertMechanicalUtilizationRadiaForce(CultureInfo culture, DataRowList<UtilizationDataRow> result)
        {
            InsertUtilizationDataRow(
                result,
                "ID_MechanicalUtilization_RadialForce",
                GearBoxDimResults?.MechanicalUtilizationOutputShaft,
                GearBoxDimStatus?.Mechanical.Ok_Gear_MechanicalUtilizationOutputShaft,
                100,
                UnitGroupId.PERCENT,
                culture);
        }

        /// <summary>
        /// Mechanical torque utilization of the gearbox, compared with a fixed 100 percent limit.
        /// </summary>
        private void InsertMechanicalUtilizationTorque(CultureInfo culture, DataRowList<UtilizationDataRow> result)
        {
            InsertUtilizationDataRow(
                result,
                "ID_MechanicalUtilization_Torque",
                GearBoxDimResults?.MechanicalUtilization,
                GearBoxDimStatus?.Mechanical.Ok_Gear_MechanicalUtilization,
                100,
                UnitGroupId.PERCENT,
                culture);
        }

        /// <summary>
        /// Oil sump temperature compared with the limit from the gearbox dimensioning results, in
        /// degrees Celsius.
        /// </summary>
        private void InsertOilTemperature(CultureInfo culture, DataRowList<UtilizationDataRow> result)
        {
            InsertUtilizationDataRow(
                result,
                "ID_OilTemperature",
                GearBoxDimResults?.OilSumpTemperature,
                GearBoxDimStatus?.Mechanical.Ok_Gear_ThermalUtilization,
                GearBoxDimResults?.OilSumpTemperatureLimit,
                UnitGroupId.DEGREE_CELSIUS,
                culture);
        }

        #region Charts
        /// <summary>
        /// Returns a geared-motor speed chart for the cached details, built with the arguments 700
        /// and 350. It returns null when the device is null, no motor is selected or no details are
        /// cached. A null dereference inside chart creation is logged and gives null.
        /// </summary>
        public override Chart CreateChartControl(IReadOnlyDevice device, CultureInfo culture)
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
                var motorSpeedCurveCreator = new MotorSpeedCurveCreator();
                return motorSpeedCurveCreator.CreateGearedMotorChart(GearMotorDetailsResult, 700, 350);
            }
            catch (NullReferenceException exc)
            {
                Logger?.Warning(exc, "NullReferenceException occured in printing");
                return null;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Wraps the base report into a geared-motor report object. Every base section is copied
        /// over unchanged, and gearbox utilization plus mechanical brake catalog and suitability
        /// data are added. The cast requires base.GetReport to return a
        /// MotorDevicePropertiesReportObject.
        /// </summary>
        public override IReportObject GetReport(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            var baseReport = (MotorDevicePropertiesReportObject)base.GetReport(accessor, culture);
            // Null-conditional access covers the chain down to BasicData, so missing product or
            // basic data does not throw here.
            // Compared with "== true" so a missing chain counts as not servo.
            var isServo = GearMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.ProductData?.BasicData?.Type.IsTreatedAsServo() == true;
            // The suitability data also receives whether geared data exists, the motion profile
            // flag set in Initialize and the emergency stop setting from the constructor.
            return new GearMotorDevicePropertiesReportObject
            {
                GeneralLabels = baseReport.GeneralLabels,
                SpecialProductProperties = baseReport.SpecialProductProperties,
                OverallState = baseReport.OverallState,

                TypeDescription = baseReport.TypeDescription,
                ArticleNumbers = baseReport.ArticleNumbers,
                ArticleData = baseReport.ArticleData,
                CatalogData = baseReport.CatalogData,
                OperatingConditions = baseReport.OperatingConditions,
                MotorUtilization = baseReport.MotorUtilization,
                MotorPeakValues = baseReport.MotorPeakValues,
                MotorEffectiveValues = baseReport.MotorEffectiveValues,
                DetailsAndOptions = baseReport.DetailsAndOptions,
                InertiaRatioData = baseReport.InertiaRatioData,
                ChartData = baseReport.ChartData,
                MotorSpeedData = baseReport.MotorSpeedData,

                GearboxUtilization = GetGearboxUtilizationData(accessor, culture),
                MechanicalBrakeCatalogDataValues = GetMechanicalBrakeCatalogData(
                    GearMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData, isServo, FormatHelper),
                MechanicalBrakeSuitabilityValues = GetMechanicalBrakeSuitabilityData(
                    GearMotorDetailsResult?.GearedMotorData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData,
                    GearMotorDetailsResult?.GearedMotorData != null, isServo, _areMotionProfileAndMechanicsAvailable,
                    _withEmergencyStopCheck, FormatHelper)
            };
        }

        #region private methods

        /// <summary>
        /// Appends one row with a translated label. The actual and limit values are formatted
        /// without a unit, and the unit text goes in its own column. A null status renders the
        /// Unknown icon, so a row is always added even when every value is null.
        /// </summary>
        private void InsertUtilizationDataRow(
            DataRowList<UtilizationDataRow> result,
            string labelId,
            double? valueToShow,
            ValidationResult? statusIconToShow,
            double? limitValue,
            UnitGroupId unitGroup,
            CultureInfo culture)
        {

            result.DataRows.Add(new UtilizationDataRow
            {
                Name = FormatHelper.GetTranslatedText(labelId),
                ActualValue = FormatHelper.FormatValueUnit(new Common.Infrastructure.Commons.NumericValue.NumericOutputValue(valueToShow, UnitGroupId.NO_UNIT)),
                LimitValue = FormatHelper.FormatValueUnit(new Common.Infrastructure.Commons.NumericValue.NumericOutputValue(limitValue, UnitGroupId.NO_UNIT)),
                Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(unitGroup)),
                StatusIcon = RenderToByteArray(() => StatusIconGenerate(statusIconToShow ?? ValidationResult.Unknown), 96)
            });
        }

        /// <summary>
        /// Lets ValueExaminationHelper decide, from two value and status pairs, whether a row can
        /// show data and which value and icon it carries.
        /// </summary>
        private void InsertUtilizationDataRowWithCheck(
            DataRowList<UtilizationDataRow> result,
            string labelId,
            double? valueOne,
            ValidationResult? okValueOne,
            double? valueTwo,
            ValidationResult? okValueTwo,
            SZDouble? limitValue,
            UnitGroupId unitGroup,
            CultureInfo culture)
        {
            var (checksOk, valueToShow, statusIconToShow) = ValueExaminationHelper.ExamineAvailableMaxOfTwoValues2Show(
                valueOne,
                okValueOne,
                valueTwo,
                okValueTwo);

            if (checksOk)
            {
                result.DataRows.Add(new UtilizationDataRow
                {
                    Name = FormatHelper.GetTranslatedText(labelId),
                    ActualValue = FormatHelper.FormatValueUnit(new Common.Infrastructure.Commons.NumericValue.NumericOutputValue(valueToShow, UnitGroupId.NO_UNIT)),
                    LimitValue = FormatHelper.FormatValueUnit(new Common.Infrastructure.Commons.NumericValue.NumericOutputValue(limitValue, UnitGroupId.NO_UNIT)),
                    Unit = FormatHelper.GetTranslatedText(UnitGlobalization.GetDefaultUnit4TechText(unitGroup)),
                    StatusIcon = RenderToByteArray(() => StatusIconGenerate(statusIconToShow), 96)
                });
            }
            else
            {
                // When the examination reports failure, the row keeps its translated label but
                // shows the not-available text in the value, limit and unit columns, with no
                // status icon.
                result.DataRows.Add(new UtilizationDataRow(
                    FormatHelper.GetTranslatedText(labelId),
                    _notAvailable,
                    _notAvailable,
                    _notAvailable));
            }
        }
        #endregion

    }
}
