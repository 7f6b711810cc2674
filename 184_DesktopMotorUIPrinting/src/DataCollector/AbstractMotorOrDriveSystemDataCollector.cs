/*
 * Builds the printable report sections for one motor or drive-system device: catalog data,
 * operating conditions, peak and thermal load points, inertia ratio, speed limits, options, chart
 * and mechanical brake tables. Initialize must run first. It resolves the device's axis, restores
 * the motion profile, decides IsMotorSelected and caches the translated "not available" text. The
 * getters then read that state plus the catalog, inertia, peak, effective and work-speed data held
 * in protected fields. Each getter returns null or a reduced table when the device, selection or
 * data is missing, instead of throwing. Values go through the format helper for translation and
 * unit formatting. Derived classes supply article rows, utilization and the chart control, and can
 * use the input builders at the end for their detail service calls.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Common.UI.Printing.DataCollectors;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Common.PlugIn.Types;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.UI.Printing.ProxyClasses;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Motor.ApplicationServices;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq;

using CatalogData = Desktop.Common.Infrastructure.Commons.Printing.CatalogData;
namespace Desktop.Motor.UI.Printing.DataCollector
{
    /// <summary>
    /// Base collector shared by motor and drive-system printouts. It adds report assembly on top of
    /// DeviceDataCollector, while the abstract members leave article rows, utilization rows and the
    /// chart control to subclasses.
    /// </summary>
    public abstract class AbstractMotorOrDriveSystemDataCollector : DeviceDataCollector, IDrivesDataCollector
    {
        /// <summary>
        /// Restored from the axis load group in Initialize and only read when building the brake
        /// suitability header, where its movement names label the critical move.
        /// </summary>
        private Shared.Load.DomainModel.MotionProfile.MotionProfile _motionProfile;
        /// <summary>
        /// Cached translated "not available" text, set at the end of Initialize; getters called
        /// before that would put null into the table cells.
        /// </summary>
        protected string _notAvailable;
        /// <summary>
        /// Catalog values for the selected motor. This class only reads it, apart from writing
        /// DeratedTorque. Its runtime type decides whether the catalog table shows gear rows, and a
        /// null DataID switches the tables to "not available" rows.
        /// </summary>
        protected MotorCatalogData _catalogData;
        /// <summary>
        /// Read unguarded by GetMotorInertiaRatio, so it must be filled before that getter runs
        /// whenever a motor is selected.
        /// </summary>
        protected MotorInertiaData _motorInertiaData;
        /// <summary>
        /// Source of the thermal load point rows; it is dereferenced only when the catalog data has
        /// a DataID.
        /// </summary>
        protected MotorEffectiveValuesData _motorEffectiveValuesData;
        /// <summary>
        /// Source of the peak load point rows; it is read inside the NullReferenceException guard
        /// of GetMotorPeakValues, so a null value there yields a null table and a logged warning.
        /// </summary>
        protected MotorPeakValuesData _motorPeakValuesData;

        /// <summary>
        /// Supplies the minimum and maximum operating frequency and the field weakening factor
        /// rows; GetMotorSpeedData reads it without a null check.
        /// </summary>
        protected MotorWorkSpeedData MotorWorkSpeedData;
        /// <summary>
        /// Filled by Initialize only when a selected motor reports a limit; on other calls the
        /// field keeps whatever value it already had.
        /// </summary>
        protected double? InertiaRatioLimit;
        /// <summary>
        /// Created once per collector and handed to the braking energy helper, which needs unit
        /// globalization in addition to the format helper.
        /// </summary>
        private IUnitGlobalization UnitGlobalization { get; } = UnitGlobalizationFactory.MakeUnitGlobalization();

        protected AbstractMotorOrDriveSystemDataCollector(IStatusCalculationService statusCalculationService,
            IReadOnlyProject projectAdapter,
            IFormatHelper formatHelper,
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
            Shared.Common.ApplicationServices.General.SS_GetImageId.ISS_GetImageId getImageId,
            ISizerGlobalization sizerGlobalization,
            Func<Func<object>, double, byte[]> renderToByteArrayFunc,
            ISizerLogging sizerLogging,
            IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            bool isArticleTextLoggingEnabled,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : base(statusCalculationService,
            formatHelper,
            renderToByteArrayFunc,
            sizerLogging,
            isArticleTextLoggingEnabled)
        {
            // The base class receives the status, formatting, rendering, logging and
            // article-logging dependencies. The remaining services and factories are stored here
            // because the getters and the service-input builders below need them.
            ProjectAdapter = projectAdapter;
            GetConfiguration = getConfiguration;
            GetImageId = getImageId;
            SizerGlobalization = sizerGlobalization;
            ConverterDataProviderForDriveSystemFactory = converterDataProviderForDriveSystemFactory;
            ConfigurationResultsProviderFactory = configResultsProviderFactory;
            LoadDataProviderFactory = loadDataProviderFactory;
            ConfigInputBuilderFactory = configInputBuilderFactory;
            AuxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        /// <summary>
        /// Configuration service called synchronously by GetDetailsAndOptions; it is
        /// null-conditioned there, so a missing service simply yields no options table.
        /// </summary>
        protected IServiceBase<GetConfigurationInput, GetConfigurationResult> GetConfiguration { get; }

        /// <summary>
        /// Project view used to map a device id to its axis, from which motor, portfolio, ambient
        /// and load settings are read.
        /// </summary>
        protected IReadOnlyProject ProjectAdapter { get; }

        protected Shared.Common.ApplicationServices.General.SS_GetImageId.ISS_GetImageId GetImageId { get; }

        protected ISizerGlobalization SizerGlobalization { get; }

        /// <summary>
        /// Public so that users of the collector can reach the same factory instance used for
        /// drive-system data.
        /// </summary>
        public IConverterDataProviderForDriveSystemFactory ConverterDataProviderForDriveSystemFactory { get; }

        /// <summary>
        /// Passed into ServiceInputFactory and used directly in
        /// CreateGetAdapterGearedMotorDetailsInputData to create the rotary load data provider for
        /// an axis.
        /// </summary>
        public ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }

        /// <summary>
        /// Gate for almost every getter, set in Initialize to true only when the axis has a motor
        /// or drive system that is selected and available in the database.
        /// </summary>
        protected bool IsMotorSelected { get; set; }

        /// <summary>
        /// Creates the configuration results providers used by the motor, geared motor and adapter
        /// geared motor service inputs.
        /// </summary>
        protected IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }

        /// <summary>
        /// Chooses between the geared-motor and motor configuration input builders in
        /// CreateGetConfigurationInput.
        /// </summary>
        protected IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }

        /// <summary>
        /// Supplies the auxiliary interfaces object for an axis, used by both the
        /// ServiceInputFactory paths and the adapter geared input.
        /// </summary>
        public IAuxiliaryInterfacesFactory AuxiliaryInterfacesFactory { get; }

        /// <summary>
        /// Assembles the full report object. Without a selected motor it returns an empty report
        /// rather than null, so callers always get an object. Each section getter handles its own
        /// missing data and returns null, so one failing section does not stop the others from
        /// being filled.
        /// </summary>
        public virtual IReportObject GetReport(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            if (!IsMotorSelected)
            {
                return new MotorDevicePropertiesReportObject();
            }
            return new MotorDevicePropertiesReportObject
            {
                GeneralLabels = GetGeneralLabels(accessor, culture),
                SpecialProductProperties = GetPropertiesData(accessor, culture),
                OverallState = GetOverallState(accessor, culture),
                TypeDescription = GetTypeDescription(accessor, culture),
                ArticleNumbers = GetArticleNumbers(accessor, culture),
                ArticleData = GetArticleData(accessor, culture),
                CatalogData = GetCatalogData(accessor, culture),
                OperatingConditions = GetOperatingConditions(accessor, culture),
                MotorUtilization = GetUtilizationData(accessor, culture),
                MotorPeakValues = GetMotorPeakValues(accessor, culture),
                MotorEffectiveValues = GetMotorEffectiveValues(accessor, culture),
                DetailsAndOptions = GetDetailsAndOptions(accessor, culture),
                InertiaRatioData = GetMotorInertiaRatio(accessor, culture),
                ChartData = GetChartData(accessor, culture),
                MotorSpeedData = GetMotorSpeedData(accessor, culture)
            };
        }

        /// <summary>
        /// Subclasses supply the article rows; GetArticleData copies them into a list under the
        /// type description heading.
        /// </summary>
        public abstract ICollection<ArticleData> GetArticleDataRows(IReadOnlyAccessor accessor, CultureInfo culture);

        /// <summary>
        /// Default text used as the type description when a subclass does not override it: the
        /// translated "not available" product text.
        /// </summary>
        public virtual string GetTypeDescriptionData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            return FormatHelper.GetTranslatedText("ID_Product_Not_Available");

        }

        /// <summary>
        /// Returns null for non-device accessors, for unselected motors, and when building the
        /// description throws a NullReferenceException. That exception is swallowed here without
        /// logging, unlike the other getters.
        /// </summary>
        public virtual TypeDescriptionData GetTypeDescription(IReadOnlyAccessor accessor, CultureInfo culture)
        {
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
            try
            {
                return new TypeDescriptionData
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription") + ":",
                    TypeDescription = GetTypeDescriptionData(accessor, culture),
                };
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        /// <summary>
        /// Produces a one-entry table keyed by an empty string whose value is the motor order
        /// number. The key is empty because the table shows a single value without a row label.
        /// </summary>
        public virtual TableData GetArticleNumbers(IReadOnlyAccessor accessor, CultureInfo culture)
        {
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
            var table = new TableData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ArticleNumbers") + ":",
                DataDictionary = new Dictionary<string, string>(2)
            };
            var dict = table.DataDictionary;
            try
            {
                // GetMotorArticleNumber receives this collector's format helper, so its "not
                // available" fallback text comes from the same translation source as the rest of
                // the report.
                dict.Add("", GetMotorArticleNumber(device, FormatHelper, culture));
                return table;
            }
            catch (NullReferenceException ex)
            {
                Logger?.Warning(ex, "NullReferenceException occured in printing");
                return null;
            }
        }

        /// <summary>
        /// Builds the motor catalog table with a catalog column and a derated column. Rows come
        /// from the catalog data when it has a DataID, or are all "not available" otherwise. Null
        /// device, unselected motor or unknown axis give null, and a NullReferenceException during
        /// row building is logged and also gives null.
        /// </summary>
        public CatalogData GetCatalogData(IReadOnlyAccessor accessor, CultureInfo culture)
        {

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

            // Gear-motor rows (rated and maximum output torque, gearbox type, ratio and service
            // factor) are added only when the catalog object is the GearMotorCatalogData subtype.
            bool isGearMotor = _catalogData is GearMotorCatalogData;

            // The axis is needed later to pick the text id of the motor size row from the motor
            // solution in the portfolio settings.
            var axis = ProjectAdapter.GetAxisByDevice(device.Id);

            if (axis == null)
            {
                return null;
            }

            // The first row is the column heading (empty, "Catalog", "Derated"). It stays only if
            // at least one later row sets HasDeratedValues, and is removed at the end otherwise.
            var result = new CatalogData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_MotorData"),
                DataRows = new List<CatalogDataRow> { new CatalogDataRow(string.Empty, FormatHelper.GetTranslatedText("ID_Catalog"), FormatHelper.GetTranslatedText("ID_Derated")) },
                HasDeratedValues = false,
            };
            try
            {
                if (_catalogData.DataID != null)
                {
                    // Rated power goes in first as a single-column row; RatedPowerInCatalog
                    // decides whether it shows one value or the catalog and computed values
                    // together.
                    var ratedPowerRow = RatedPowerInCatalog(culture);
                    result.DataRows.Add(ratedPowerRow);
                    // Writes the derated torque from the adjusted continuous curve back onto the
                    // shared catalog object, so the next row and any later reader see it. A
                    // missing adjusted curve gives null, and then the row has no derated value.
                    _catalogData.DeratedTorque = (SZDouble?)_catalogData.AdjustedData?.MotorCurvesAdjusted?.RatedTorqueFromContinuousCharacteristicCurveDerated;

                    // Rows with an adjusted counterpart pass it as the derated argument;
                    // InsertCatalogDataRow shows it only when it differs from the catalog value.
                    InsertCatalogDataRow(result, "ID_RatedSpeed", _catalogData.RatedSpeed, (SZDouble?)_catalogData.AdjustedData?.RatedSpeedAdjusted, culture, UnitGroupId.AngularFrequency);
                    InsertCatalogDataRow(result, "ID_RatedTorque", _catalogData.RatedTorque, _catalogData.DeratedTorque, culture, UnitGroupId.Torque);
                    if (isGearMotor)
                    {
                        InsertCatalogDataRow(result, "ID_GearRatio_RatedOutputTorque", (_catalogData as GearMotorCatalogData)?.RatedOutputTorque, null, culture, UnitGroupId.Torque);
                    }

                    InsertCatalogDataRow(result, "ID_RatedCurrent", _catalogData.RatedCurrent, (SZDouble?)_catalogData.AdjustedData?.RatedCurrentAdjusted, culture, UnitGroupId.ElectricCurrent);
                    InsertCatalogDataRow(result, "ID_LoadCycle_MaxSpeed", _catalogData.MaxRotationSpeed, null, culture, UnitGroupId.AngularFrequency);
                    InsertCatalogDataRow(result, "ID_MaxTorque", _catalogData.MaxTorque, null, culture, UnitGroupId.Torque);
                    InsertCatalogDataRow(result, "ID_MaxCurrent", _catalogData.MaxCurrent, (SZDouble?)_catalogData.AdjustedData?.MaxCurrentAdjusted, culture, UnitGroupId.ElectricCurrent);
                    InsertCatalogDataRow(result, "ID_StaticTorque", _catalogData.StandStillTorque, null, culture, UnitGroupId.Torque);
                    if (isGearMotor)
                    {
                        InsertCatalogDataRow(result, "ID_GearRatio_OutputTorque", (_catalogData as GearMotorCatalogData)?.OutputTorque, null, culture, UnitGroupId.Torque);
                    }
                    InsertCatalogDataRow(result, "ID_StallCurrent", _catalogData.StallCurrent, null, culture, UnitGroupId.ElectricCurrent);
                    if (isGearMotor)
                    {
                        // The gearbox type is stored as a text id and is translated here; the
                        // derated cell is left empty because a type has no derated value.
                        result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_Gearbox"), FormatHelper.GetTranslatedText((_catalogData as GearMotorCatalogData)?.GearboxType), string.Empty));
                        InsertCatalogDataRow(result, "ID_GearboxRatio", (_catalogData as GearMotorCatalogData)?.GearboxRatio, null, culture, UnitGroupId.None);
                    }

                    if (isGearMotor)
                    {
                        InsertCatalogDataRow(result, "ID_GearRatio_ServiceFactor", (_catalogData as GearMotorCatalogData)?.GearboxServiceFactor, null, culture, UnitGroupId.None);
                    }

                    // The label of the shaft height row depends on the motor solution chosen for
                    // the axis, so different portfolios print different size captions over the
                    // same value.
                    InsertCatalogDataRow(result, SpecialUiTexts.GetTextIdForMotorSize(axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().MotorSolution),
                        _catalogData.ShaftHeight, null, culture, UnitGroupId.SmallLength);
                    // An empty or null version prints as an empty cell; otherwise the version is
                    // treated as a text id and translated.
                    result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_Version"), string.IsNullOrEmpty(_catalogData.Version) ?
                        string.Empty :
                        FormatHelper.GetTranslatedText(_catalogData.Version), string.Empty));
                    // Winding voltage and connection rows appear only for motor types that are not
                    // treated as servo; servo-like types skip them entirely.
                    if (_catalogData != null
                        && !TypeExtensions.IsTreatedAsServo(_catalogData.Type))
                    {
                        InsertCatalogDataRow(result, "ID_Winding_Voltage", _catalogData.WindingVoltage, null, culture, UnitGroupId.ElectricPotential);
                    }
                    if (!isGearMotor)
                    {
                        if (_catalogData != null
                            && !TypeExtensions.IsTreatedAsServo(_catalogData.Type))
                        {
                            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_Connection"), FormatHelper.GetTranslatedText(_catalogData.Connection), string.Empty));
                        }
                    }
                    else
                    {
                        if (_catalogData != null
                            && !TypeExtensions.IsTreatedAsServo(_catalogData.Type))
                        {
                            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_Connection"), FormatHelper.GetTranslatedText(_catalogData.Connection), string.Empty));
                        }
                    }

                    // The operating frequency row follows the same servo rule and maps some stored
                    // codes to fixed texts.
                    SetOperatingFrequencyIfAvailableInCatalogdata(culture, result);

                    // OptimizedFor is an optional enum; when present its own text id is
                    // translated, and when absent no row is added.
                    if (_catalogData.OptimizedFor is not null)
                    {
                        result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_OptimizedFor"), FormatHelper.GetTranslatedText((_catalogData.OptimizedFor.Value).GetTextId()), string.Empty));
                    }
                }
                else
                {
                    // Without a DataID the table keeps the same row layout but fills every cell
                    // with the "not available" text.
                    NoDataIdAvailableInCatalogData(axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings().MotorSolution, culture, result, isGearMotor);
                }

                // Drops the Catalog/Derated heading row when no row had a derated value, so the
                // table then shows only label and catalog value. For example, if every adjusted
                // value equals its catalog value, all derated cells are empty and the heading is
                // removed.
                if (!result.HasDeratedValues)
                {
                    result.DataRows.RemoveAt(0);
                }

                return result;
            }
            catch (NullReferenceException ex)
            {
                Logger?.Warning(ex, "NullReferenceException occured in printing");
                return null;
            }
        }

        /// <summary>
        /// Adds the operating frequency row only when a frequency is stored and the motor type is
        /// not treated as servo.
        /// </summary>
        private void SetOperatingFrequencyIfAvailableInCatalogdata(CultureInfo culture, CatalogData result)
        {
            if (_catalogData.OperatingFrequency != null
                                        && !TypeExtensions.IsTreatedAsServo(_catalogData.Type))
            {
                // The stored values 6050 and 1087 are not printed as numbers. Each maps to its own
                // translated long text, and any other value is formatted with the Frequency unit
                // group.
                if (Siemens.Sizer.Significance.Compare.Double.IsEqual(_catalogData.OperatingFrequency.Value, 6050))
                {
                    result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_Motor_Frequency"), FormatHelper.GetTranslatedText("ID_60P50Long"), string.Empty));
                }
                else if (Siemens.Sizer.Significance.Compare.Double.IsEqual(_catalogData.OperatingFrequency.Value, 1087))
                {
                    result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_Motor_Frequency"), FormatHelper.GetTranslatedText("ID_104P87Long"), string.Empty));
                }

                else
                {
                    InsertCatalogDataRow(result, "ID_Motor_Frequency", _catalogData.OperatingFrequency, null, culture, UnitGroupId.Frequency);
                }
            }
        }

        /// <summary>
        /// Appends one label, catalog value and optional derated value row, and records on the
        /// table whether any derated value was shown. The culture is normalized but not used for
        /// formatting, which is done by the format helper.
        /// </summary>
        private void InsertCatalogDataRow(CatalogData result, string labelId, SZDouble? value, SZDouble? derated, CultureInfo culture, UnitGroupId unitGroupId = UnitGroupId.None)
        {
            if (culture == null)
            {
                culture = CultureInfo.GetCultureInfo("en");
            }

            // A derated value counts only when it is present and not equal to the catalog value,
            // so an unchanged derated value prints as an empty cell.
            var hasDerated = derated != null && !Siemens.Sizer.Significance.Compare.Double.IsEqual(value, derated);
            // The derated value is rounded to the smaller significant-digit count of the two
            // values. For example, a catalog value with 3 significant digits and a derated value
            // 2.7134 with 5 give round to 3 digits, so 2.71. When derated is null the default is
            // rounded but never printed.
            var deratedRounded = Siemens.Sizer.Significance.Significance.RoundToSigDigits(derated.GetValueOrDefault().Value, Math.Min(value.GetValueOrDefault().SigDigits, derated.GetValueOrDefault().SigDigits)).Item1;

            // Once any row sets this flag it stays true, which keeps the heading row that
            // GetCatalogData would otherwise remove.
            result.HasDeratedValues = result.HasDeratedValues || hasDerated;

            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText(labelId),
                FormatHelper.FormatValueUnit(new NumericOutputValue(value, unitGroupId)), hasDerated ?
                FormatHelper.FormatValueUnit(new NumericOutputValue(deratedRounded, unitGroupId)) : string.Empty));
        }

        /// <summary>
        /// Mirrors the row order of the data-present path with "not available" in both value
        /// columns. HasDeratedValues is not set here, so GetCatalogData still removes the heading
        /// row afterwards.
        /// </summary>
        private void NoDataIdAvailableInCatalogData(MotorSolution motorSolution, CultureInfo culture, CatalogData result, bool isGearMotor)
        {
            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_RatedPower"), _notAvailable, _notAvailable));
            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_RatedSpeed"), _notAvailable, _notAvailable));
            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_RatedTorque"), _notAvailable, _notAvailable));
            if (isGearMotor)
            {
                result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_GearRatio_RatedOutputTorque"), _notAvailable, _notAvailable));
            }

            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_RatedCurrent"), _notAvailable, _notAvailable));
            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_LoadCycle_MaxSpeed"), _notAvailable, _notAvailable));
            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_MaxTorque"), _notAvailable, _notAvailable));
            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_MaxCurrent"), _notAvailable, _notAvailable));
            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_StaticTorque"), _notAvailable, _notAvailable));
            if (isGearMotor)
            {
                result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_GearRatio_OutputTorque"), _notAvailable, _notAvailable));
            }
            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_StallCurrent"), _notAvailable, _notAvailable));
            if (isGearMotor)
            {
                result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_Gearbox"), _notAvailable, _notAvailable));
                result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_GearboxRatio"), _notAvailable, _notAvailable));
            }

            if (isGearMotor)
            {
                result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_GearRatio_ServiceFactor"), _notAvailable, _notAvailable));
            }

            // The motor size caption is chosen from the motor solution in the same way as in the
            // data-present path.
            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText(SpecialUiTexts.GetTextIdForMotorSize(motorSolution)),
                _notAvailable, _notAvailable));
            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_Version"), _notAvailable, _notAvailable));
            // The servo test repeats the data-present path, so servo-like types also omit the
            // winding voltage, connection and frequency placeholders here.
            if (_catalogData != null
                && !TypeExtensions.IsTreatedAsServo(_catalogData.Type))
            {
                result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_Winding_Voltage"), _notAvailable, _notAvailable));
            }
            if (!isGearMotor)
            {
                if (_catalogData != null
                    && !TypeExtensions.IsTreatedAsServo(_catalogData.Type))
                {
                    result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_Connection"), _notAvailable, _notAvailable));
                }
            }
            if (_catalogData != null
                && !TypeExtensions.IsTreatedAsServo(_catalogData.Type))
            {
                result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_Motor_Frequency"), _notAvailable, _notAvailable));
            }
            // OptimizedFor is always listed here as not available, whereas the data-present path
            // adds it only when a value exists.
            result.DataRows.Add(new CatalogDataRow(FormatHelper.GetTranslatedText("ID_OptimizedFor"), _notAvailable, _notAvailable));
        }

        /// <summary>
        /// When a catalog rated power exists and the operating frequency equals 87 or 104, the
        /// label combines "catalog rated power / rated power" and both values are formatted
        /// together, separated by a comma. In every other case, including a missing catalog rated
        /// power, only RatedPower is printed under the plain label.
        /// </summary>
        private CatalogDataRow RatedPowerInCatalog(CultureInfo culture)
        {
            return _catalogData.RatedPowerCatalog == null || !(Siemens.Sizer.Significance.Compare.Double.IsEqual((double?)_catalogData.OperatingFrequency, 87) 
                || Siemens.Sizer.Significance.Compare.Double.IsEqual((double?)_catalogData.OperatingFrequency, 104))
                ? new CatalogDataRow(FormatHelper.GetTranslatedText("ID_RatedPower"), FormatHelper.FormatValueUnit(
                    new NumericOutputValue(_catalogData.RatedPower, UnitGroupId.ActivePower)), string.Empty)
                : new CatalogDataRow(FormatHelper.GetTranslatedText("ID_CatalogRatedPower") + " / " +
                                     FormatHelper.GetTranslatedText("ID_RatedPower"),
                    FormatHelper.FormatValueUnit(
                        new NumericOutputValue(_catalogData.RatedPowerCatalog, _catalogData.RatedPower, UnitGroupId.ActivePower, Separator.Comma, null)),
                    string.Empty);
        }

        /// <summary>
        /// Lists the option order numbers of the motor configuration. It builds a configuration
        /// input for the axis, calls the configuration service synchronously and returns null, with
        /// a warning, when no configuration comes back.
        /// </summary>
        public virtual DetailsAndOptionsData GetDetailsAndOptions(IReadOnlyAccessor accessor, CultureInfo culture)
        {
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
            // The input builder depends on whether the portfolio gearbox setting marks the motor
            // as geared, adapter-geared or plain.
            var input = CreateGetConfigurationInput(device, culture);
            if (input == null)
            {
                return null;
            }
            var output = GetConfiguration?.RequestSync(input);
            if (output?.Configuration == null)
            {
                Logger?.Warning("Could not parse details and options. Configuration's result is NULL");
                return null;
            }

            var result = new DetailsAndOptionsData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_MotorConfiguration"),
            };
            // The option order numbers are copied into a new list by the collection expression, so
            // the report does not keep the helper's enumerable.
            result.OptionWMlfbs = [.. ConfigurationHelper.GetOptionMlfbsFromOptionCollection(output.Configuration,
                FormatHelper)];

                return result;
        }

        /// <summary>
        /// Returns a three-row table of ambient temperature, installation altitude and supply
        /// network voltage read from the axis portfolio settings. It gives null when the device,
        /// selection or ambient conditions are missing.
        /// </summary>
        public TableData GetOperatingConditions(IReadOnlyAccessor accessor, CultureInfo culture)
        {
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

            var axis = ProjectAdapter.GetAxisByDevice(device.Id);
            // A missing axis and missing ambient conditions both end up here as null and produce
            // the same warning.
            var ambientConditions = axis?.GetPortfolioSettings().GetAmbientConditions4Motor();
            if (ambientConditions == null)
            {
                Logger?.Warning("Couldn't parse ambient conditions. Null was returned");
                return null;
            }

            // The portfolio settings are read again here. The axis is known to be non-null at this
            // point because the ambient conditions were found through it.
            SZDouble standardVoltageOfSupplySystem = axis.GetPortfolioSettings().GetStandardVoltageOfSupplySystem();

            // Temperature and altitude carry a "≤ " prefix because they are upper bounds of the
            // operating range; the voltage is printed plain. The labels are dictionary keys, so
            // two labels with identical translations would make the initializer throw.
            return new TableData
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_OperatingConditions"),
                DataDictionary = new Dictionary<string, string>
                {
                    {FormatHelper.GetTranslatedText("ID_AmbientTemperature"), "≤ " +FormatHelper.FormatValueUnit(new NumericOutputValue(ambientConditions.CommonConditions.AmbientTemperature, UnitGroupId.ThermodynamicTemperatureDifferences))},
                    {FormatHelper.GetTranslatedText("ID_InstallationAltitude"), "≤ " +FormatHelper.FormatValueUnit(new NumericOutputValue(ambientConditions.CommonConditions.InstallationAltitude,UnitGroupId.Length))},
                    {FormatHelper.GetTranslatedText("ID_Printing_NetworkVoltage"), FormatHelper.FormatValueUnit(new NumericOutputValue(standardVoltageOfSupplySystem, UnitGroupId.ElectricPotential)) },
                }
            };
        }

        /// <summary>
        /// Prepares shared state for the getters and must be called before them. It restores the
        /// motion profile into _motionProfile, sets IsMotorSelected, reads the inertia ratio limit
        /// for a selected motor and caches the "not available" text. A non-device accessor returns
        /// at once and leaves all of this state unchanged.
        /// </summary>
        public override void Initialize(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            if (!(accessor is IReadOnlyDevice device))
            {
                return;
            }
            if (culture == null)
            {
                culture = CultureInfo.GetCultureInfo("en");
            }

            var axis = ProjectAdapter.GetAxisByDevice(device.Id);
            // Each step is null-conditioned, so a missing axis, load group or motion profile
            // leaves _motionProfile as it was instead of throwing.
            axis?.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile()?.TryRestoreMotionProfile(out _motionProfile);

            var motor = axis?.GetMotor();
            // The comparison with true turns a null result (no axis or no motor) into false.
            IsMotorSelected = motor?.IsMotorOrDriveSystemSelectedAndAvailableInDatabase() == true;

            if (IsMotorSelected && motor != null)
            {
                InertiaRatioLimit = motor.GetInertiaRatioLimit()?.Value;
            }

            _notAvailable = FormatHelper.GetTranslatedText("ID_NotAvailable");
        }

        /// <summary>
        /// Nothing is held that needs releasing; state from Initialize stays until the next
        /// Initialize call.
        /// </summary>
        public override void Deinitialize()
        {
        }

        /// <summary>
        /// Takes the base labels and overrides the device name, characteristics and detail captions
        /// with motor texts. A null base result is logged and returned as null.
        /// </summary>
        public override GeneralLabelsData GetGeneralLabels(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            if (culture == null)
            {
                culture = CultureInfo.GetCultureInfo("en");
            }
            var data = base.GetGeneralLabels(accessor, culture);
            if (data == null)
            {
                Logger?.Warning("Couldn't parse general labels. Null was returned");
                return null;
            }
            data.DeviceNameText = FormatHelper.GetTranslatedText("ID_Motor");
            data.MotorCharacteristicsText = FormatHelper.GetTranslatedText("ID_MotorCharacteristics");
            data.DetailedInformationText = FormatHelper.GetTranslatedText("ID_Printing_MotorData");
            return data;
        }

        /// <summary>
        /// Wraps the subclass article rows under the type description heading. GetArticleDataRows
        /// must not return null, because ToList is called on it.
        /// </summary>
        public virtual DataRowList<ArticleData> GetArticleData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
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
            return new DataRowList<ArticleData>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_TypeDescription"),
                DataRows = GetArticleDataRows(accessor, culture).ToList(),
            };
        }

        /// <summary>
        /// Builds the peak load point table: a column heading row, then the maximum torque row with
        /// required, available and utilization values, then the speed at which it occurs. Without a
        /// DataID both data rows show "not available", and a null reference while reading the peak
        /// data is logged and gives null.
        /// </summary>
        public virtual DataRowList<PeakAndEffectiveValuesRow> GetMotorPeakValues(IReadOnlyAccessor accessor, CultureInfo culture)
        {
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
            try
            {
                var result = new DataRowList<PeakAndEffectiveValuesRow>
                {
                    HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Peak_Load_Point"),
                    DataRows = new List<PeakAndEffectiveValuesRow>(7)
                };
                var dataRows = result.DataRows;
                // The heading row uses the table's value cells to carry the column captions, which
                // is why its Name is empty.
                dataRows.Add(new PeakAndEffectiveValuesRow
                {
                    Name = string.Empty,
                    RequiredValue = FormatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_Header_Required"),
                    AvailableValue = FormatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_Header_Available"),
                    Utilization = FormatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_Header_Utilization"),
                    MotorCurrent = FormatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_Header_MotorCurrent"),
                });
                // A null catalog object is treated the same as a catalog without a DataID, so this
                // path also covers a motor whose catalog data was never filled.
                if (_catalogData?.DataID == null)
                {
                    dataRows.Add(new PeakAndEffectiveValuesRow
                    {
                        Name =
                            FormatHelper.GetTranslatedText(
                                "ID_Printing_MotorPeakValuesTable_MaxTorque"),
                        RequiredValue = _notAvailable,
                        AvailableValue = _notAvailable,
                        Utilization = _notAvailable,
                        MotorCurrent = string.Empty
                    });
                    dataRows.Add(new PeakAndEffectiveValuesRow
                    {
                        Name = FormatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_AtSpeed"),
                        RequiredValue = _notAvailable,
                        AvailableValue = string.Empty,
                        Utilization = string.Empty,
                        MotorCurrent = string.Empty
                    });
                    return result;
                }
                // Peak torque rows leave MotorCurrent empty; only the thermal table fills the
                // current column.
                dataRows.Add(new PeakAndEffectiveValuesRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_MaxTorque"),
                    RequiredValue =
                        FormatHelper.FormatValueUnit(
                            new NumericOutputValue(_motorPeakValuesData.MaxTorqueAtSpeed,
                                UnitGroupId.Torque)),
                    AvailableValue =
                        FormatHelper.FormatValueUnit(
                            new NumericOutputValue(_motorPeakValuesData.AvailableTorqueAtSpeed,
                                UnitGroupId.Torque)),
                    Utilization =
                        FormatHelper.FormatValueUnit(
                            new NumericOutputValue(_motorPeakValuesData.MaxTorqueAtSpeedUtilization,
                                UnitGroupId.Percentage)),
                    MotorCurrent = string.Empty
                });
                // The speed row carries a single value, so the available and utilization cells
                // stay empty.
                dataRows.Add(new PeakAndEffectiveValuesRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_AtSpeed"),
                    RequiredValue =
                        FormatHelper.FormatValueUnit(
                            new NumericOutputValue(_motorPeakValuesData.AtSpeed,
                                UnitGroupId.AngularFrequency)),
                    AvailableValue = string.Empty,
                    Utilization = string.Empty,
                    MotorCurrent = string.Empty
                });
                return result;
            }
            catch (NullReferenceException ex)
            {
                Logger?.Warning(ex, "NullReferenceException occured in printing");
                return null;
            }
        }

        /// <summary>
        /// Builds the thermal load point table in the same shape as the peak table, with the
        /// effective current filled in as well. Unlike the peak table it does not test the accessor
        /// type and has no exception guard. It returns null when no motor is selected or no catalog
        /// data is set.
        /// </summary>
        public virtual DataRowList<PeakAndEffectiveValuesRow> GetMotorEffectiveValues(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            if (!IsMotorSelected || _catalogData == null)
            {
                return null;
            }
            if (culture == null)
            {
                culture = CultureInfo.GetCultureInfo("en");
            }
            var result = new DataRowList<PeakAndEffectiveValuesRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Thermal_Relevant_Load_Point"),
                DataRows = new List<PeakAndEffectiveValuesRow>(4)
            };
            var dataRows = result.DataRows;
            dataRows.Add(new PeakAndEffectiveValuesRow
            {
                Name = string.Empty,
                RequiredValue = FormatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_Header_Required"),
                AvailableValue = FormatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_Header_Available"),
                Utilization = FormatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_Header_Utilization"),
                MotorCurrent = FormatHelper.GetTranslatedText("ID_Printing_MotorPeakValuesTable_Header_MotorCurrent"),
            });

            // Without a DataID the torque row shows "not available" in all four value cells,
            // including motor current.
            if (_catalogData.DataID == null)
            {
                dataRows.Add(new PeakAndEffectiveValuesRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_Printing_Thermal_Relevant_Load_Point_Torque"),
                    RequiredValue = _notAvailable,
                    AvailableValue = _notAvailable,
                    Utilization = _notAvailable,
                    MotorCurrent = _notAvailable
                });
                dataRows.Add(new PeakAndEffectiveValuesRow
                {
                    Name = FormatHelper.GetTranslatedText("ID_Printing_Thermal_Relevant_Load_Point_At_Speed"),
                    RequiredValue = _notAvailable,
                    AvailableValue = string.Empty,
                    Utilization = string.Empty,
                    MotorCurrent = string.Empty
                });
                return result;
            }
            // The required value is the torque at the thermal load point, the available value is
            // the effective torque the motor can supply, and the utilization is given in the
            // Percentage unit group.
            dataRows.Add(new PeakAndEffectiveValuesRow
            {
                Name = FormatHelper.GetTranslatedText("ID_Printing_Thermal_Relevant_Load_Point_Torque"),
                RequiredValue = FormatHelper.FormatValueUnit(new NumericOutputValue(_motorEffectiveValuesData.TorqueAtThermalLoadPoint, UnitGroupId.Torque)),
                AvailableValue = FormatHelper.FormatValueUnit(new NumericOutputValue(_motorEffectiveValuesData.AvailableEffectiveTorque, UnitGroupId.Torque)),
                Utilization = FormatHelper.FormatValueUnit(new NumericOutputValue(_motorEffectiveValuesData.EffectiveTorqueUtilization, UnitGroupId.Percentage)),
                MotorCurrent = FormatHelper.FormatValueUnit(new NumericOutputValue(_motorEffectiveValuesData.EffectiveCurrent, UnitGroupId.ElectricCurrent))
            });
            dataRows.Add(new PeakAndEffectiveValuesRow
            {
                Name = FormatHelper.GetTranslatedText("ID_Printing_Thermal_Relevant_Load_Point_At_Speed"),
                RequiredValue = FormatHelper.FormatValueUnit(new NumericOutputValue(_motorEffectiveValuesData.SpeedAtThermalLoadPoint, UnitGroupId.AngularFrequency)),
                AvailableValue = string.Empty,
                Utilization = string.Empty,
                MotorCurrent = string.Empty
            });
            return result;
        }

        /// <summary>
        /// Returns load inertia, summed motor inertia and their ratio. The two inertias are forced
        /// to kilogram square metre rather than the user's unit, and the ratio is formatted without
        /// a unit.
        /// </summary>
        public virtual PrintableTable<ParameterRow> GetMotorInertiaRatio(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            if (!IsMotorSelected)
            {
                return null;
            }
            if (culture == null)
            {
                culture = CultureInfo.GetCultureInfo("en");
            }
            var result = new PrintableTable<ParameterRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Overview_InertiaRatio")
            };
            result.Rows.Add(new ParameterRow
            {
                Symbol = FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_External_Symbol"),
                Name = FormatHelper.GetTranslatedText("ID_MomentOfInertia_External"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(_motorInertiaData.LoadInertia, UnitGroupId.MomentOfInertia, null, UnitId.KilogramSquareMeter)),
            });
            result.Rows.Add(new ParameterRow
            {
                Symbol = FormatHelper.GetTranslatedText("ID_Printing_MomentOfInertia_Internal_Symbol"),
                Name = FormatHelper.GetTranslatedText("ID_MomentOfInertia_Internal"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(_motorInertiaData.SumOfMotorInertia, UnitGroupId.MomentOfInertia, null, UnitId.KilogramSquareMeter)),
            });
            result.Rows.Add(new ParameterRow
            {
                Symbol = FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio_Symbol"),
                Name = FormatHelper.GetTranslatedText("ID_Printing_InertiaRatio"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(_motorInertiaData.InertiaRatio, UnitGroupId.None)),
            });
            return result;
        }

        /// <summary>
        /// Lists the minimum and maximum operating frequency and the field weakening factor from
        /// MotorWorkSpeedData; the rows carry no symbol.
        /// </summary>
        public virtual PrintableTable<ParameterRow> GetMotorSpeedData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            if (!IsMotorSelected)
            {
                return null;
            }
            if (culture == null)
            {
                culture = CultureInfo.GetCultureInfo("en");
            }
            var result = new PrintableTable<ParameterRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Overview_Speed")
            };

            result.Rows.Add(new ParameterRow
            {
                Symbol = string.Empty,
                Name = FormatHelper.GetTranslatedText("ID_MinimumOperatingFrequency"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(MotorWorkSpeedData.MinWorkSpeedFrequency, UnitGroupId.Frequency)),
            });
            result.Rows.Add(new ParameterRow
            {
                Symbol = string.Empty,
                Name = FormatHelper.GetTranslatedText("ID_MaximumOperatingFrequency"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(MotorWorkSpeedData.MaxWorkSpeedFrequency, UnitGroupId.Frequency)),
            });
            result.Rows.Add(new ParameterRow
            {
                Symbol = string.Empty,
                Name = FormatHelper.GetTranslatedText("ID_FieldWeakeningFactor"),
                Value = FormatHelper.FormatValueUnit(new NumericOutputValue(MotorWorkSpeedData.FieldWeakeningFactor, UnitGroupId.None))
            });
            return result;
        }

        /// <summary>
        /// Builds the brake suitability table from a dimensioning result: actual value, limit and a
        /// status icon per check. Rows depend on the flags: the gearbox output torque row only for
        /// geared drives, the gravitational torque row only with motion profile and mechanics and
        /// without torque control, and the emergency stop rows only when both the availability and
        /// emergency stop flags are set. A null result still produces rows with empty values.
        /// </summary>
        public virtual DataRowList<MechanicalBrakeSuitabilityRow> GetMechanicalBrakeSuitabilityData(
            MechanicalBrakeDimensioningData mechanicalBrakeDimensioningResult,
            bool isGeared,
            bool isServo,
            bool areMotionProfileAndMechanicsAvailable,
            bool withEmergencyStopCheck,
            IFormatHelper formatHelper)
        {
            // A missing format helper is the only case that returns null; every other missing
            // input just leaves cells empty.
            if (formatHelper == null)
            {
                return null;
            }

            var mechanicalBrakeCatalogData = mechanicalBrakeDimensioningResult?.MechanicalBrakeCatalogData;
            var brakingDetails = mechanicalBrakeDimensioningResult?.MechanicalBrakeCheckResult?.BrakingDetails;
            var brakingResult = mechanicalBrakeDimensioningResult?.MechanicalBrakeCheckResult;
            var brakingLimits = mechanicalBrakeDimensioningResult?.MechanicalBrakeCheckLimits;
            var brakingStatus = mechanicalBrakeDimensioningResult?.MechanicalBrakeCheckStatus;

            // The header names the critical move only when both brake catalog data and braking
            // details exist; otherwise the table has no header text.
            string headerText = null;
            if (mechanicalBrakeCatalogData != null && brakingDetails != null)
            {
                headerText = GetMechanicalBrakeSuitabilityHeaderText(formatHelper, brakingDetails);
            }

            var result = new DataRowList<MechanicalBrakeSuitabilityRow>
            {
                HeaderText = headerText,
                DataRows = GetMechanicalBrakeSuitabilityDataHeaderRow(formatHelper)
            };

            if (isGeared)
            {
                // Status icons are rendered at 96 dpi from the validation result, and a missing
                // status counts as Irrelevant.
                result.DataRows.Add(new MechanicalBrakeSuitabilityRow
                {
                    Name = formatHelper.GetTranslatedText("ID_Printing_MechBrake_BrakingTorqueAtGearboxOutput"),
                    ActualValue = formatHelper.FormatValueUnit(new NumericOutputValue(brakingResult?.BrakingTorqueAtGearbox, UnitGroupId.Torque)),
                    LimitValue = formatHelper.FormatValueUnit(new NumericOutputValue(brakingLimits?.BrakingTorqueAtGearboxLimit, UnitGroupId.Torque)),
                    StatusIcon = RenderToByteArray(() => StatusIconGenerate(brakingStatus?.Ok_BrakingTorqueAtGearboxOutput ?? ValidationResult.Irrelevant), 96d),
                });
            }

            // An Undefined mechanical model marks a torque-controlled axis; for it the
            // gravitational torque row is skipped and deceleration and distances switch units
            // further down.
            var isTorqueControlled =
                brakingDetails is { MechanicalSystemModelType: ModelType.Undefined };

            if (areMotionProfileAndMechanicsAvailable && !isTorqueControlled)
            {
                result.DataRows.Add(new MechanicalBrakeSuitabilityRow
                {
                    Name = formatHelper.GetTranslatedText("ID_Printing_MechBrake_TorqueAtRotorDue"),
                    ActualValue = formatHelper.FormatValueUnit(new NumericOutputValue(brakingResult?.GravitationalTorque, UnitGroupId.Torque)),
                    LimitValue = formatHelper.FormatValueUnit(new NumericOutputValue(brakingLimits?.GravitationalTorqueLimit, UnitGroupId.Torque)),
                    StatusIcon = RenderToByteArray(() => StatusIconGenerate(brakingStatus?.Ok_GravitationalTorque ?? ValidationResult.Irrelevant), 96d),
                });
            }

            // The helper returns the status icon, the formatted limit and the formatted actual
            // value as a triple, unpacked below by position.
            var brakingEnergyData = MotorDataCollectorHelper.BrakingEnergyData(
                formatHelper,
                this.UnitGlobalization,
                96d,
                RenderToByteArray,
                mechanicalBrakeDimensioningResult,
                areMotionProfileAndMechanicsAvailable,
                withEmergencyStopCheck);

            var brakingEnergyIcon    = brakingEnergyData.Item1;
            var brakingEnergyLimit   = brakingEnergyData.Item2;
            var brakingEnergyActual  = brakingEnergyData.Item3;

            result.DataRows.Add(new MechanicalBrakeSuitabilityRow
            {
                Name = formatHelper.GetTranslatedText("ID_Printing_MechBrake_BrakingEnergy"),
                ActualValue = brakingEnergyActual,
                LimitValue = brakingEnergyLimit,
                StatusIcon = brakingEnergyIcon,
            });

            string safetyFactorMotor = SafetyFactorMotor(formatHelper, brakingResult);
            // Servo motors use the stall-based safety factor caption and other motors the
            // rated-based one; the value row is the same in both cases.
            var sfTextId = isServo ?
                "Sizer_ID_Printing_MechBrake_SafetyFactorMotorStall"
                : "ID_Printing_MechBrake_SafetyFactorMotorRated";
            result.DataRows.Add(new MechanicalBrakeSuitabilityRow
            {
                Name = formatHelper.GetTranslatedText(sfTextId),
                ActualValue = safetyFactorMotor,
                LimitValue = string.Empty,
                StatusIcon = null
            });

            // Both flags must be true for the emergency-stop rows. Because the non-short-circuit
            // operator is used, both operands are evaluated even when the first is false.
            if (areMotionProfileAndMechanicsAvailable & withEmergencyStopCheck)
            {
                var safetyFactorLoad = SafetyFactorLoad(formatHelper, brakingResult);
                result.DataRows.Add(new MechanicalBrakeSuitabilityRow
                {

                    Name = formatHelper.GetTranslatedText("ID_Printing_MechBrake_SafetyFactorMaxStatic"),
                    ActualValue = safetyFactorLoad,
                    LimitValue = string.Empty,
                    StatusIcon = null
                });

                if (brakingLimits != null)
                {
                    // A rotor speed limit of 0 or below means no limit is defined, so the limit
                    // cell stays empty and no status icon is drawn.
                    bool rotorSpeedLimitDefined = brakingLimits.MaximumRotorSpeedLimit.Value > 0.0;

                    result.DataRows.Add(new MechanicalBrakeSuitabilityRow
                    {
                        Name = formatHelper.GetTranslatedText("ID_Printing_MechBrake_RotorSpeedAtBrakeDelay"),
                        ActualValue = formatHelper.FormatValueUnit(new NumericOutputValue(brakingDetails?.RotorSpeedAtStartOfBrakeDelay, UnitGroupId.AngularFrequency)),
                        LimitValue = rotorSpeedLimitDefined ? formatHelper.FormatValueUnit(new NumericOutputValue(brakingLimits.MaximumRotorSpeedLimit, UnitGroupId.AngularFrequency)) : string.Empty,
                        StatusIcon = rotorSpeedLimitDefined ? RenderToByteArray(() => StatusIconGenerate(brakingStatus?.Ok_RotorSpeedAtBrakeDelay ?? ValidationResult.Irrelevant), 96d) : null,
                    });
                }


                // The brake delay is purely informational: it has no limit and no status icon.
                result.DataRows.Add(new MechanicalBrakeSuitabilityRow()
                {
                    Name = formatHelper.GetTranslatedText("ID_Printing_MechBrake_BrakeDelay"),
                    ActualValue = formatHelper.FormatValueUnit(new NumericOutputValue(brakingDetails?.DelayUntilBrakeApplication, UnitGroupId.Time)),
                    LimitValue = string.Empty,
                    StatusIcon = null,
                });

                if (brakingLimits != null)
                {
                    // The same limit test is applied to rotor speed at brake activation, compared
                    // against the same maximum rotor speed limit as the brake delay row.
                    bool rotorSpeedLimitDefined = brakingLimits.MaximumRotorSpeedLimit.Value > 0.0;

                    result.DataRows.Add(new MechanicalBrakeSuitabilityRow
                    {
                        Name = formatHelper.GetTranslatedText("ID_Printing_MechBrake_RotorSpeedAtBrakeActivation"),
                        ActualValue = formatHelper.FormatValueUnit(new NumericOutputValue(brakingDetails?.RotorSpeedAtActivation, UnitGroupId.AngularFrequency)),
                        LimitValue = rotorSpeedLimitDefined ? formatHelper.FormatValueUnit(new NumericOutputValue(brakingLimits.MaximumRotorSpeedLimit, UnitGroupId.AngularFrequency)) : string.Empty,
                        StatusIcon = rotorSpeedLimitDefined ? RenderToByteArray(() => StatusIconGenerate(brakingStatus?.Ok_RotorSpeedAtBrakeActivation ?? ValidationResult.Irrelevant), 96d) : null,
                    });
                }

                // The unit follows the model type (acceleration for torque-controlled,
                // deceleration otherwise), and the limit is shown only when it is greater than 0.
                var (decelerationUnit, isDecelerationLimitDefined) = PayloadDecelerationUnit(brakingDetails, brakingLimits);

                result.DataRows.Add(new MechanicalBrakeSuitabilityRow
                {
                    Name = formatHelper.GetTranslatedText("ID_Printing_MechBrake_DecelerationOfPayload"),
                    ActualValue = formatHelper.FormatValueUnit(new NumericOutputValue(brakingDetails?.PayloadDeceleration, decelerationUnit)),
                    LimitValue = isDecelerationLimitDefined ? formatHelper.FormatValueUnit(new NumericOutputValue(brakingLimits?.DecelerationLimit, decelerationUnit)) : string.Empty,
                    StatusIcon = RenderToByteArray(() => StatusIconGenerate(brakingStatus?.Ok_DecelerationOfPayload ?? ValidationResult.Irrelevant), 96d),
                });

                var stoppingDuration  = StoppingDuration(formatHelper, brakingDetails, brakingStatus);
                result.DataRows.Add(new MechanicalBrakeSuitabilityRow
                {
                    Name = formatHelper.GetTranslatedText("ID_Printing_MechBrake_StoppingDuration"),
                    ActualValue = stoppingDuration,
                    LimitValue = string.Empty ,
                    StatusIcon = null
                });

                // The stopping distance unit is reused for the reversal distance, so both print as
                // a length or both as an angle.
                var (stoppingDistance, stoppingDistanceUnit) = StoppingDistance(formatHelper, brakingDetails);
                var reversalDistance = ReversalDistance(formatHelper, brakingDetails, stoppingDistanceUnit);

                result.DataRows.Add(new MechanicalBrakeSuitabilityRow
                {
                    Name = formatHelper.GetTranslatedText("ID_Brake_StoppingDistance"),
                    ActualValue = stoppingDistance,
                });

                result.DataRows.Add(new MechanicalBrakeSuitabilityRow
                {
                    Name = formatHelper.GetTranslatedText("ID_Brake_ReversalDistance"),
                    ActualValue = reversalDistance,
                });
            }

            return result;
        }

        /// <summary>
        /// Renders the chart control returned by the subclass into a byte array at 192 dpi, higher
        /// than the 96 dpi used for status icons. The rendering runs through the dispatcher of the
        /// calling thread, which WPF controls need, and Invoke blocks until chartData has been set.
        /// </summary>
        public virtual ChartData GetChartData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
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

            ChartData chartData = null;
            System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                chartData = new ChartData
                {
                    Chart = RenderToByteArray(() => CreateChartControl(device, culture), 192)
                };
            });
            return chartData;
        }

        /// <summary>
        /// Called inside the dispatcher callback of GetChartData, so implementations may create WPF
        /// controls there.
        /// </summary>
        public abstract Chart CreateChartControl(IReadOnlyDevice device, CultureInfo culture);

        public abstract DataRowList<UtilizationDataRow> GetUtilizationData(IReadOnlyAccessor accessor, CultureInfo culture);

        /// <summary>
        /// Returns the motor order number with separators, or the translated "not available" text
        /// for a null device or an empty number. It reads the first container of type "Motor" and
        /// the first article of type Motor in it. A null format helper throws ArgumentNullException
        /// before any lookup.
        /// </summary>
        public static string GetMotorArticleNumber(IReadOnlyDevice device, IFormatHelper formatHelper, CultureInfo culture)
        {
            ArgumentNullException.ThrowIfNull(formatHelper);

            var na = formatHelper.GetTranslatedText("ID_NotAvailable");

            if (device is null)
            {
                return na;
            }

            // FirstOrDefault is chained without null checks, so the container and the article are
            // both expected to exist whenever the device is non-null.
            var article = device.GetContainers().FirstOrDefault(x => x.ContainerType == "Motor")
                                        .RestoreArticlesInArticleContainer().FirstOrDefault(article => article.Type == ArticleType.Motor);

            if (String.IsNullOrEmpty(article.OrderNumberWithSeparators))
            {
                return na;
            }

            return article.OrderNumberWithSeparators;
        }
        /// <summary>
        /// Same lookup as GetMotorArticleNumber, but in the "AdapterGearbox" container. Within it
        /// the article is still selected by ArticleType.Motor.
        /// </summary>
        public static string GetAdapterGearboxArticleNumber(IReadOnlyDevice device, IFormatHelper formatHelper, CultureInfo culture)
        {
            ArgumentNullException.ThrowIfNull(formatHelper);

            var na = formatHelper.GetTranslatedText("ID_NotAvailable");
            if (device is null)
            {
                return na;
            }

            var article = device.GetContainers().FirstOrDefault(x => x.ContainerType == "AdapterGearbox").
                                 RestoreArticlesInArticleContainer().FirstOrDefault(article => article.Type == ArticleType.Motor);

            if (String.IsNullOrEmpty(article.OrderNumberWithSeparators))
            {
                return na;
            }

            return article.OrderNumberWithSeparators;
        }

        /// <summary>
        /// Wraps the subscript in HTML sub tags for the report renderer; for example "M" and "1Br"
        /// give "M&lt;sub&gt;1Br&lt;/sub&gt;".
        /// </summary>
        protected static string BuildSymbol(string symbol, string subscript)
        {
            return symbol + "<sub>" + subscript + "</sub>";
        }

        /// <summary>
        /// Picks a configuration input builder for the axis by product type: the geared-motor
        /// builder for direct geared motors, the motor builder with a drive-train flag for motors
        /// of adapter geared motors, and the plain motor builder otherwise. The result is wrapped
        /// with the Other use case.
        /// </summary>
        private GetConfigurationInput CreateGetConfigurationInput(IReadOnlyDevice device, CultureInfo culture)
        {
            var axis = ProjectAdapter?.GetAxisByDevice(device.Id);
            var motor = axis?.GetMotor();
            
            // Undefined stays when no axis is found, and then the default branch of the switch is
            // taken.
            var preciseProductType = DetailedConfigurationProductType.Undefined;

            if (axis is not null) {
                preciseProductType = GetDetailedConfigurationProductType(axis
                    .GetPortfolioSettings()
                    .GetGearBoxForPortfolio());
            }

            ConfigInput4DriveTrainFlag configInput4DriveTrainFlag = null;
            // The drive-train flag input is only created for the adapter-geared case; it is true
            // only when a motor exists and reports itself as a drive train.
            if (DetailedConfigurationProductType.MotorForAdapterGearedMotor == preciseProductType)
            {
                configInput4DriveTrainFlag = new ConfigInput4DriveTrainFlag(motor != null && motor.IsDriveTrain());
            }

            IConfigInputBuilder configInputBuilder;

            switch (preciseProductType)
            {
                case DetailedConfigurationProductType.GearedMotor:
                    configInputBuilder = ConfigInputBuilderFactory.CreateForGearedMotor(axis!.Id, null, culture);
                    break;
                case DetailedConfigurationProductType.MotorForAdapterGearedMotor:
                    configInputBuilder = ConfigInputBuilderFactory.CreateForMotor(axis!.Id, new[] { configInput4DriveTrainFlag }, culture);
                    break;
                default:
                    configInputBuilder = ConfigInputBuilderFactory.CreateForMotor(axis!.Id, null, culture);
                    break;
            }

            return new GetConfigurationInput(configInputBuilder, ConfigurationUseCase.Other);
        }

        /// <summary>
        /// Builds "&lt;brake catalog caption&gt; (&lt;move text&gt;)". The move text is the
        /// translated pattern filled with the one-based movement index, followed by ": name" when
        /// the motion profile has a non-empty name for that movement.
        /// </summary>
        private string GetMechanicalBrakeSuitabilityHeaderText(
            IFormatHelper formatHelper,
            BrakingDetails brakingDetails)
        {
            var suffixTextId = "ID_Brake_CriticalMoveNumber_With_Move_Prefix";
            var moveName = formatHelper.GetTranslatedText(suffixTextId);
            // MovementIndex is zero-based, so index 2 fills the pattern's placeholder with 3. A
            // null translation falls back to an empty pattern, and the move text then starts
            // empty.
            moveName = string.Format(moveName ?? string.Empty, brakingDetails.MovementIndex + 1);

            // The name lookup runs only for an index inside the movement list; a negative index,
            // such as -1, still prints a number but adds no name.
            if (_motionProfile?.Movements != null
                && brakingDetails.MovementIndex > -1
                && brakingDetails.MovementIndex < _motionProfile.Movements.Count)
            {
                if (!string.IsNullOrEmpty(_motionProfile.Movements[brakingDetails.MovementIndex].Name?.Value))
                {
                    moveName += ": " + _motionProfile.Movements[brakingDetails.MovementIndex].Name.Value;
                }
            }

            var result = formatHelper.GetTranslatedText("ID_Printing_Mechanical_Brake_Catalog_Data") + " (" + moveName + ")";
            return result;
        }

        /// <summary>
        /// Column heading row for the suitability table: empty name, no icon, and the "Actual" and
        /// "Limit" captions in the value columns.
        /// </summary>
        private static List<MechanicalBrakeSuitabilityRow> GetMechanicalBrakeSuitabilityDataHeaderRow(IFormatHelper formatHelper)
        {
            return
            [
                new()
                {
                    Name = string.Empty,
                    StatusIcon = null,
                    ActualValue = formatHelper?.GetTranslatedText("ID_Actual"),
                    LimitValue = formatHelper?.GetTranslatedText("ID_Limit"),
                }
            ];
        }

        /// <summary>
        /// An infinite safety factor prints the "not available" text instead of a number, and a
        /// null check result gives an empty cell.
        /// </summary>
        private static string SafetyFactorMotor(IFormatHelper formatHelper, MechanicalBrakeCheckResult brakingResult)
        {
            var result = string.Empty;

            if (brakingResult != null)
            {
                result = double.IsInfinity(brakingResult.SafetyFactorMotor.Value) ?
                    formatHelper.GetTranslatedText("ID_NotAvailable") :
                    formatHelper.FormatValueUnit(new NumericOutputValue(brakingResult.SafetyFactorMotor, UnitGroupId.None));
            }

            return result;
        }

        /// <summary>
        /// Same rule as SafetyFactorMotor, applied to the load safety factor shown for the
        /// emergency stop check.
        /// </summary>
        private static string SafetyFactorLoad(IFormatHelper formatHelper, MechanicalBrakeCheckResult brakingResult)
        {
            var result = string.Empty;

            if (brakingResult != null)
            {
                result = double.IsInfinity(brakingResult.SafetyFactorLoad.Value) ?
                    formatHelper.GetTranslatedText("ID_NotAvailable") :
                    formatHelper.FormatValueUnit(new NumericOutputValue(brakingResult.SafetyFactorLoad, UnitGroupId.None));
            }

            return result;
        }

        /// <summary>
        /// Returns the unit group for the payload deceleration and whether a deceleration limit
        /// should be printed. A torque-controlled model (Undefined) uses Acceleration, anything
        /// else Deceleration, and the limit counts only when it is greater than 0.
        /// </summary>
        private static (UnitGroupId, bool) PayloadDecelerationUnit(BrakingDetails brakingDetails, MechanicalBrakeCheckLimits brakingLimits)
        {
            var decelerationUnit = brakingDetails != null && brakingDetails.MechanicalSystemModelType == ModelType.Undefined ?
                UnitGroupId.Acceleration :
                UnitGroupId.Deceleration;

            bool isDecelerationLimitDefined = brakingLimits != null ? brakingLimits.DecelerationLimit.Value > 0.0 : false;

            return (decelerationUnit, isDecelerationLimitDefined);
        }

        /// <summary>
        /// Prints the stopping duration, or "not available" when it is infinite or the
        /// gravitational torque check failed with Error. Null braking details give an empty cell.
        /// </summary>
        private static string StoppingDuration(IFormatHelper formatHelper, BrakingDetails brakingDetails, MechanicalBrakeCheckStatus brakingStatus)
        {
            var result = string.Empty;

            if (brakingDetails != null)
            {
                // The status object is dereferenced without a null check here, so braking details
                // present with a null status would throw.
                if(double.IsInfinity(brakingDetails.StoppingDuration.Value) || brakingStatus.Ok_GravitationalTorque == ValidationResult.Error)
                {
                    result = formatHelper.GetTranslatedText("ID_NotAvailable");
                }

                else { 
                    result = formatHelper.FormatValueUnit(new NumericOutputValue(brakingDetails.StoppingDuration, UnitGroupId.Time));
                }
            }

            return result;
        }

        /// <summary>
        /// Only a positive, finite reversal distance is printed; zero, negative or infinite values
        /// leave the cell empty.
        /// </summary>
        private static string ReversalDistance(IFormatHelper formatHelper, BrakingDetails brakingDetails, UnitGroupId distanceUnit)
        {
            var result = string.Empty;

            if (brakingDetails != null && brakingDetails.ReversalDistance.Value > 0.0)
            {
                if (!double.IsInfinity(brakingDetails.ReversalDistance.Value))
                    result = formatHelper.FormatValueUnit(new NumericOutputValue(brakingDetails.ReversalDistance, distanceUnit));
            }

            return result;
        }

        /// <summary>
        /// Returns the formatted stopping distance together with its unit group: Length for a
        /// torque-controlled (Undefined) model, otherwise Angle, which is also used when details
        /// are null. An infinite distance prints "not available".
        /// </summary>
        private static (string, UnitGroupId) StoppingDistance(IFormatHelper formatHelper, BrakingDetails brakingDetails)
        {
            var result = string.Empty;

            var distanceUnit = brakingDetails != null && brakingDetails.MechanicalSystemModelType == ModelType.Undefined ?
                                UnitGroupId.Length :
                                UnitGroupId.Angle;

            if (brakingDetails != null)
            {
                result = double.IsInfinity(brakingDetails.StoppingDistance.Value) ?
                            formatHelper.GetTranslatedText("ID_NotAvailable") :
                            formatHelper.FormatValueUnit(new NumericOutputValue(brakingDetails.StoppingDistance, distanceUnit));
            }

            return (result, distanceUnit);
        }
        
        /// <summary>
        /// Builds the static brake catalog table: maximum and nominal braking torque, supply
        /// voltage, application time and release time, each with a symbol and, where available, the
        /// value under operating conditions. A null format helper gives an empty object, not null,
        /// and missing catalog data gives a table with no rows.
        /// </summary>
        public static DataRowList<MechanicalBrakeRow> GetMechanicalBrakeCatalogData(
            MechanicalBrakeDimensioningData mechanicalBrakeDimensioningResult,
            bool isServo,
            IFormatHelper formatHelper)
        {
            if (formatHelper == null)
            {
                return new DataRowList<MechanicalBrakeRow>();
            }

            var mechanicalBrakeCatalogData = mechanicalBrakeDimensioningResult?.MechanicalBrakeCatalogData;
            var brakingDetails = mechanicalBrakeDimensioningResult?.MechanicalBrakeCheckResult?.BrakingDetails;
            // The header is set only when both catalog data and braking details exist, the same
            // condition used for the suitability header.
            var headerText = mechanicalBrakeCatalogData == null || brakingDetails == null ?
                                null :
                                formatHelper.GetTranslatedText("ID_Printing_Mechanical_Brake_Catalog_Data");

            var result = new DataRowList<MechanicalBrakeRow>
            {
                HeaderText = headerText,
                DataRows = []
            };

            if (mechanicalBrakeCatalogData is null)
            {
                return result;
            }

            // The maximum braking torque row falls back to the nominal braking torque when the
            // catalog has no separate maximum value.
            var brakingTorqueMaxValue = mechanicalBrakeCatalogData.BrakingTorque.Value;
            if (mechanicalBrakeCatalogData.BrakingTorqueMax != null)
            {
                brakingTorqueMaxValue = mechanicalBrakeCatalogData.BrakingTorqueMax.Value.Value;
            }

            result.DataRows.Add(new MechanicalBrakeRow
            {
                Name = formatHelper.GetTranslatedText("ID_BrakeTorqueMax"),
                Value = formatHelper.FormatValueUnit(new NumericOutputValue(brakingTorqueMaxValue, UnitGroupId.Torque)),
                Symbol = BuildSymbol("M", "1Br,Max"),
                UnderOperatingConditionValue = string.Empty
            });
            result.DataRows.Add(new MechanicalBrakeRow
            {
                Name = formatHelper.GetTranslatedText("ID_BrakeTorque"),
                Value = formatHelper.FormatValueUnit(new NumericOutputValue(mechanicalBrakeCatalogData.BrakingTorque, UnitGroupId.Torque)),
                Symbol = BuildSymbol("M", "1Br"),
                UnderOperatingConditionValue = formatHelper.FormatValueUnit(new NumericOutputValue(brakingDetails?.SpeedDeratedBrakingTorque, UnitGroupId.Torque))
            });
            result.DataRows.Add(new MechanicalBrakeRow
            {
                Name = formatHelper.GetTranslatedText("ID_Brake_PowerSupplyVoltage"),
                Value = mechanicalBrakeCatalogData.SupplyVoltageSetup,
                Symbol = string.Empty,
                UnderOperatingConditionValue = string.Empty
            });
            // The catalog application time is the sum of its two parts. For example, 0.030 s plus
            // 0.020 s prints as 0.050 s, while the operating-condition column shows the computed
            // delay.
            var totalBrakeApplicationTime = new SZDouble(mechanicalBrakeCatalogData.BrakeApplicationTime1.Value + mechanicalBrakeCatalogData.BrakeApplicationTime2.Value);
            var underOperatingConditionBrakeDelay = brakingDetails?.DelayUntilBrakeApplication;
            var brakeApplicationDelay = formatHelper.FormatValueUnit(new NumericOutputValue(underOperatingConditionBrakeDelay, UnitGroupId.Time));
            // The asterisk marks the operating-condition delay so that the printout can attach a
            // footnote to it.
            brakeApplicationDelay += " *";

            // Servo motors use the closing and opening time captions and other motors the
            // application and disconnection captions; the values are the same catalog fields in
            // both cases.
            var brakeApplicationTimeId = isServo ? "Sizer_ID_Brake_ClosingTime" : "ID_Brake_ApplicationTime";
            result.DataRows.Add(new MechanicalBrakeRow
            {
                Name = formatHelper.GetTranslatedText(brakeApplicationTimeId),
                Value = formatHelper.FormatValueUnit(new NumericOutputValue(totalBrakeApplicationTime, UnitGroupId.Time)),
                Symbol = BuildSymbol("t", "1"),
                UnderOperatingConditionValue = brakeApplicationDelay,
            });
            var brakeDisconnectionTimeId = isServo ? "Sizer_ID_Brake_OpeningTime" : "ID_Brake_DisconnectionTime";
            result.DataRows.Add(new MechanicalBrakeRow
            {
                Name = formatHelper.GetTranslatedText(brakeDisconnectionTimeId),
                Value = formatHelper.FormatValueUnit(new NumericOutputValue(mechanicalBrakeCatalogData.BrakeReleaseTime, UnitGroupId.Time)),
                Symbol = BuildSymbol("t", "2"),
                UnderOperatingConditionValue = string.Empty
            });
            return result;
        }

        /// <summary>
        /// Maps the gearbox portfolio flags to a product type, testing non-geared, then direct
        /// gearbox, then adapter gearbox. The first flag that is set wins, and none set gives
        /// Undefined.
        /// </summary>
        private static DetailedConfigurationProductType GetDetailedConfigurationProductType(GearboxPortfolio gearboxPortfolio)
        {
            var result = DetailedConfigurationProductType.Undefined;

            if (gearboxPortfolio.MotorTypeIsNonGearedMotor)
            {
                result = DetailedConfigurationProductType.NonGearedMotor;
            }
            else if (gearboxPortfolio.MotorTypeIsDirectGearBoxMotor)
            {
                result = DetailedConfigurationProductType.GearedMotor;
            }
            else if (gearboxPortfolio.MotorTypeIsAdapterGearBoxMotor)
            {
                result = DetailedConfigurationProductType.MotorForAdapterGearedMotor;
            }

            return result;
        }

        /// <summary>
        /// Builds the motor details service input through ServiceInputFactory with options
        /// considered and the persisted base type. Any exception is logged as a warning and turned
        /// into null, so callers must handle a null input.
        /// </summary>
        protected GetMotorDetailsInput CreateGetMotorDetailsServiceInputData(IReadOnlyAxis axis)
        {
            try
            {
                var motor = axis?.GetMotor();

                return new ServiceInputFactory(
                        axis: axis,
                        motor: motor,
                        considerOptions: true,
                        useSelectedBaseTypeFromPersistence: true,
                        configurationResultsProviderFactory: ConfigurationResultsProviderFactory,
                        loadDataProviderFactory: LoadDataProviderFactory,
                        auxiliaryInterfacesFactory: AuxiliaryInterfacesFactory,
                        getDefaultFactorsForSimpleSelection: null)
                    .CreateGetMotorDetailsInput();
            }
            catch (Exception ex)
            {
                Logger?.Warning(ex, "Exception occured in printing");
                return null;
            }
        }

        /// <summary>
        /// Same as CreateGetMotorDetailsServiceInputData but creates the geared-motor details
        /// input; failures are also logged and returned as null.
        /// </summary>
        protected GetGearedMotorDetailsInput CreateGetGearedMotorDetailsInputData(IReadOnlyAxis axis)
        {
            try
            {
                var motor = axis?.GetMotor();

                return new ServiceInputFactory(
                                axis: axis,
                                motor: motor,
                                considerOptions: true,
                                useSelectedBaseTypeFromPersistence: true,
                                configurationResultsProviderFactory: ConfigurationResultsProviderFactory,
                                loadDataProviderFactory: LoadDataProviderFactory,
                                auxiliaryInterfacesFactory: AuxiliaryInterfacesFactory,
                                getDefaultFactorsForSimpleSelection: null)
                    .CreateGetGearedMotorDetailsInput();
            }
            catch (Exception ex)
            {
                Logger?.Warning(ex, "Exception occurred in printing");
                return null;
            }

        }

        /// <summary>
        /// Assembles the adapter geared motor details input by hand from the axis. It reads the
        /// selected base type, dimensioning specifications, configuration results provider, load
        /// data provider, supply voltage data and load distribution. A null axis or motor gives
        /// null, and exceptions are not caught here, so they reach the caller.
        /// </summary>
        protected GetAdapterGearedMotorDetailsInput CreateGetAdapterGearedMotorDetailsInputData(IReadOnlyAxis axis, CultureInfo culture)
        {
            if (axis == null)
            {
                return null;
            }
            var motor = axis.GetMotor();
            if (motor == null)
            {
                return null;
            }

            //MLFBInput section
            MotorProductDataId baseDataId = motor.GetSelectedBaseTypeDataId();

            // The reader supplies the geared dimensioning specifications, the load distribution
            // order numbers and the load distribution type used below.
            var serviceInputReaderFromAdapter = new ServiceInputReaderFromAdapter(axis, motor);
            var standardSupplySystem = axis.GetPortfolioSettings().GetStandardSupplySystem();
            //Dimensioning specifications section
            var useMotorDimSpecsWithInputsFromConverter =
               serviceInputReaderFromAdapter.ReadGearedDimensioningSpecifications();

            //Configuration result section; component lists section; peak load curves section
            IAdapterGearedMotorConfigurationResultsProvider configurationResultsProvider =
                ConfigurationResultsProviderFactory.CreateForAdapterGearedMotor(axis.Id);

            var portfolioSettings = axis.GetPortfolioSettings();
            var permanentlyDivergentSupplyVoltage = portfolioSettings.GetPermanentlyDivergentSupplyVoltage();

            ILoadDataProviderForRotaryMotors loadDataProvider = LoadDataProviderFactory.Create(axis.Id);

            MotorPortfolioSelectionSettings motorPortfolioSelectionSettings = axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings();

            // Motor voltages are derived from the standard supply system together with the value
            // of any permanently divergent supply voltage from the portfolio settings.
            var dataToDetermineMotorVoltages =
                    new DataToDetermineMotorVoltages(standardSupplySystem, permanentlyDivergentSupplyVoltage.Value);

            var motorRelevantPartsForDimensioningWithMetaData =
                       serviceInputReaderFromAdapter.LoadDistributionMotorOrderNumbers();

            var loadDistributionType = serviceInputReaderFromAdapter.GetLoadDistributionType();
            // The positional true argument is passed unnamed, so its meaning is fixed only by the
            // GetAdapterGearedMotorDetailsInput constructor signature and must stay in this
            // position.
            return new GetAdapterGearedMotorDetailsInput(
                baseDataId,
                new LoadRelatedData(
                    loadDataProvider),
                new PortfolioAndDimSpecSettings(
                    motorPortfolioSelectionSettings,
                    useMotorDimSpecsWithInputsFromConverter.MotorDimSpecs,
                    useMotorDimSpecsWithInputsFromConverter.GearedSpecificDimSpecs,
                    dataToDetermineMotorVoltages),
                this.AuxiliaryInterfacesFactory.Create(axis),
                configurationResultsProvider,
                true,
                motorRelevantPartsForDimensioningWithMetaData,
                loadDistributionType);
        }
    }
}
