/*
 * Builds the printed properties report for an alien motor device. It gathers labels, status and
 * properties data, then joins in sections from the head, catalog, configuration and dimensioning
 * collectors. Callers must call Initialize with the accessor before GetReport, because Initialize
 * resolves the axis that GetReport and the section collectors read. GetReport creates the section
 * collectors afresh on each call and copies every section into one report object before
 * deinitializing them. Overall state and special product properties are passed unchanged to a
 * shared BaseDataCollector built from the same services.
 */
using System;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Common.UI.Printing.DataCollectors;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices;
using Shared.Motor.ApplicationServices.Alien;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;

using Shared.Project.Infrastructure.Adapter.Interfaces;
using IDataInitialize = Desktop.Common.UI.Printing.DataCollectors.Interfaces.IDataInitialize;
using IReadOnlyAccessor = Cyravex.Plugin.IReadOnlyAccessor;
using IReadOnlyDevice = Cyravex.Plugin.IReadOnlyDevice;
using IReadOnlyGroup = Cyravex.Plugin.IReadOnlyGroup;

namespace Desktop.Motor.UI.Printing.DataCollector.Alien
{
    /// <summary>
    /// The axis is the only state that changes between calls: Initialize sets it and GetReport
    /// reads it.
    /// </summary>
    public class AlienMotorDataCollector : IBaseDataCollector
    {
        /// <summary>
        /// Name of the logger the printing code writes to; AlienMotorDataInitializer uses the same
        /// name as a literal.
        /// </summary>
        private const string SizerPrintingLog = "Sizer4Printing";
        public IReadOnlyProject Project { get; }
        public IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> DetailsService { get; }
        public IFormatHelper FormatHelper { get; }
        /// <summary>
        /// Renders the image produced by the given factory at the given resolution into bytes; it
        /// is handed on to the head and dimensioning collectors and to BaseDataCollector.
        /// </summary>
        public Func<Func<object>, double, byte[]> RenderToByteArrayFunc { get; }

        public Siemens.Sizer.Logging.Interfaces.ISizerLogging SizerLogging { get; }
        private IReadOnlyAxis? Axis { get; set; }
        public ISizerGlobalization Globalization { get; }

        /// <summary>
        /// Looked up on every access, and null when no logging service is present, so calls go
        /// through the null-conditional operator.
        /// </summary>
        public Siemens.Sizer.Logging.Interfaces.ISizerLogger? Logger => SizerLogging?.GetLogger(SizerPrintingLog);

        public IConverterDataProviderFactory ConverterDataProviderFactory { get; }

        private BaseDataCollector BaseDataCollector { get; }

        public AlienMotorDataCollector(IReadOnlyProject project,
            IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> detailsService,
            IConverterDataProviderFactory converterDataProviderFactory,
            Cyravex.Plugin.IStatusCalculationService statusCalculationService,
            IFormatHelper formatHelper, Func<Func<object>, double, byte[]> renderToByteArrayFunc,
            Siemens.Sizer.Logging.Interfaces.ISizerLogging sizerLogging,
            ISizerGlobalization globalization)
        {
            Project = project;
            DetailsService = detailsService;
            ConverterDataProviderFactory = converterDataProviderFactory;
            FormatHelper = formatHelper;
            RenderToByteArrayFunc = renderToByteArrayFunc;
            SizerLogging = sizerLogging;
            Globalization = globalization;

            // Overall state and properties queries go through this helper, which shares the status
            // service, formatting, rendering and logging with this class.
            BaseDataCollector =
                new BaseDataCollector(statusCalculationService, formatHelper, renderToByteArrayFunc, sizerLogging);
        }


        public GeneralLabelsData? GetGeneralLabels(IReadOnlyAccessor accessor, CultureInfo culture)
        {

            var device = accessor as IReadOnlyDevice;
            var group = accessor as IReadOnlyGroup;

            // Only devices and groups have general labels; any other accessor yields null and the
            // report gets no labels section.
            if (device == null && group == null)
            {
                return null;
            }

            // A null culture falls back to the neutral English culture.
            culture ??= CultureInfo.GetCultureInfo("en");

            // Only a device has an owning group; for a group accessor deviceGroup stays null, so
            // GroupName is left null.
            IReadOnlyGroup? deviceGroup = device?.GetGroup();

            // Any failure while reading names or translating texts is logged as an error and
            // turned into a null result instead of aborting the report.
            try
            {
                var report = new GeneralLabelsData
                {
                    GroupName = deviceGroup?.GetName(),
                    DeviceName = accessor.GetName(),
                    DeviceNameText = FormatHelper.GetTranslatedText("Sizer_ID_AlienMotorSeriesName"),
                    DetailedInformationText = FormatHelper.GetTranslatedText("ID_Printing_MotorData"),
                    SpecialProductPropertiesText = FormatHelper.GetTranslatedText("ID_Printing_SpecialProductProperties"),
                    MessagesText = FormatHelper.GetTranslatedText("ID_Printing_Messages"),
                    MotorCharacteristicsText = FormatHelper.GetTranslatedText("ID_MotorCharacteristics"),
                    MechanicalBrakeText = FormatHelper.GetTranslatedText("ID_Printing_Brake_ApplicationTimeAdditionalInfo")
                };
                return report;
            }
            catch (Exception exception)
            {
                Logger?.Error(exception, "Exception occurred in printing");
                return null;
            }
        }

        public OverallState? GetOverallState(IReadOnlyAccessor accessor, CultureInfo culture)
        {

            return BaseDataCollector.GetOverallState(accessor, culture);
        }

        public TableData? GetPropertiesData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            return BaseDataCollector.GetPropertiesData(accessor, culture);
        }

        public void Initialize(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            // Resolves the axis that owns the device, and a null accessor passes a null id to the
            // lookup. The axis stays in place for later GetReport calls until Initialize runs
            // again.
            Axis = Project.GetAxisByDevice(accessor?.Id);
        }

        public void Deinitialize()
        {
        }

        public IReportObject? GetReport(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            // Without a selected motor on the axis, no report is produced at all.
            if (!Axis.IsMotorSelected())
            {
                return null;
            }

            // The head, catalog and dimensioning collectors are each initialized right after
            // construction and before any Collect call. For the dimensioning collector, Initialize
            // is the step that requests the motor details its sections read.
            var aMotorReportHeadData = new AlienMotorReportHeadData
                (Axis, RenderToByteArrayFunc, FormatHelper, Globalization);

            aMotorReportHeadData.Initialize();

            var aMotorCatalogData = new AlienMotorCatalogData
                (Axis, new CatalogDataRowBuilder(FormatHelper),
                    DetailsService,
                    ConverterDataProviderFactory,
                    FormatHelper,
                    SizerLogging);

            aMotorCatalogData.Initialize();

            // The configuration collector is built from formatting alone and gets no Initialize or
            // Deinitialize call here.
            var aMotorConfigurationData = new AlienMotorConfigurationData(FormatHelper);

            var aMotorDimensioningData =
                new AlienMotorDimensioningData(Axis!, RenderToByteArrayFunc,
                    DetailsService,
                    ConverterDataProviderFactory,
                    FormatHelper,
                    SizerLogging);

            aMotorDimensioningData.Initialize();

            // General labels come from GetGeneralLabels, so a labelling failure leaves only that
            // section null while the others still fill in; status messages start as an empty set.
            var report = new DevicePropertiesReportObject.MotorOrDriveSystemDevicePropertiesReportObject
            {
                GeneralLabels = GetGeneralLabels(accessor, culture),
                SpecialProductProperties = GetPropertiesData(accessor, culture),
                OverallState = GetOverallState(accessor, culture),
                DeviceStatusMessages = new DeviceStatusMessagesData()
            };
            report.TypeDescription = aMotorReportHeadData.CollectTypeDescription(); // report header data
            report.ArticleNumbers = aMotorReportHeadData.CollectArticleNumbers();
            report.ArticleData = aMotorReportHeadData.CollectArticleData();
            // The 87 Hz block is filled with an empty list rather than collector data.
            report.MotorDataBlockUpperLeft87Hz = new DataRowList<MainsMotorAtConverterCatalogDataExtensionRow>();
            report.MotorDataBlockUpperLeft = aMotorCatalogData.CollectMotorDataBlockUpperLeft();
            report.MotorDataBlockMiddleLeft = aMotorCatalogData.CollectMotorDataBlockMiddleLeft();
            report.MotorDataBlockLowerLeft = aMotorCatalogData.CollectMotorDataBlockLowerLeft();
            report.MotorDataBlockUpperRight = aMotorCatalogData.CollectMotorDataBlockUpperRight();
            report.MotorDataBlockMiddleRight = aMotorCatalogData.CollectMotorDataBlockMiddleRight();
            report.ConfigurationDetailsAndOptions = aMotorConfigurationData.CollectDetailsAndOptions();
            report.ChartData = aMotorDimensioningData.CollectChartData();
            report.MotorOperationPoints = aMotorDimensioningData.CollectOperationPoints();
            report.MotorUtilization = aMotorDimensioningData.CollectMotorUtilization();
            report.GearBoxUtilization = aMotorDimensioningData.CollectGearBoxUtilization();
            report.MechanicalBrakeUtilization = aMotorDimensioningData.CollectMechanicalBrakeUtilization();
            report.MotorInertia = aMotorDimensioningData.CollectMotorInertia();
            report.MotorSpeed = aMotorDimensioningData.CollectMotorSpeed();
            report.MotorCurrents = aMotorDimensioningData.CollectMotorCurrents();
            report.BrakingResistorUtilization = aMotorDimensioningData.CollectBrakingResistorUtilization();
            report.BrakingResistorData = aMotorDimensioningData.CollectBrakingResistorData();

            // Deinitialize runs only after every section has been copied into the report, because
            // the dimensioning collector drops its fetched details on Deinitialize.
            aMotorReportHeadData.Deinitialize();
            aMotorCatalogData.Deinitialize();
            aMotorDimensioningData.Deinitialize();

            return report;
        }
    }
}
