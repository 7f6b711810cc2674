/*
 * Builds one alien-motor report object per call by creating a fresh AlienMotorDataCollector from
 * the eight dependencies given at construction. It then runs that collector through initialize,
 * get-report and deinitialize. The dependencies are read-only properties, set once in the
 * constructor and passed unchanged, in the same order, to every new collector. The collector
 * created by the most recent call stays reachable through DataCollector after the call returns.
 */
using System;
using System.Globalization;
using Cyravex.Plugin;
using Desktop.Common.UI.Printing.CollectorStrategies;
using Siemens.Sizer.Logging.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.Alien;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Desktop.Motor.UI.Printing.DataCollector.Alien;

namespace Desktop.Motor.UI.Printing.Alien
{
    public class AlienMotorDataCollectorStrategy : IReportDataCollectorStrategy
    {
        public IReadOnlyProject Project { get; }
        public IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> DetailsService { get; }
        public IConverterDataProviderFactory ConverterDataProviderFactory { get; }
        public IStatusCalculationService StatusCalculationService { get; }
        public IFormatHelper FormatHelper { get; }
        /// <summary>
        /// Passed through untouched to the collector, which decides when to call it. It takes an
        /// image-producing function and a size value and returns the rendered bytes.
        /// </summary>
        public Func<Func<object>, double, byte[]> RenderToByteArrayFunc { get; }
        public ISizerLogging SizerLogging { get; }
        public ISizerGlobalization Globalization { get; }

        public AlienMotorDataCollectorStrategy(IReadOnlyProject project,
                                                IServiceBase<AlienMotorDetailsAndValidateInput, GetAlienMotorDetailsResult> detailsService,
                                                IConverterDataProviderFactory converterDataProviderFactory,
                                                IStatusCalculationService statusCalculationService,
                                                IFormatHelper formatHelper,
                                                Func<Func<object>, double, byte[]> renderToByteArrayFunc,
                                                ISizerLogging sizerLogging,
                                                ISizerGlobalization globalization)
        {
            Project = project;
            DetailsService = detailsService;
            ConverterDataProviderFactory = converterDataProviderFactory;
            StatusCalculationService = statusCalculationService;
            FormatHelper = formatHelper;
            RenderToByteArrayFunc = renderToByteArrayFunc;
            SizerLogging = sizerLogging;
            Globalization = globalization;
        }

        /// <summary>
        /// Assigned in CollectReportData before Initialize runs, so it already points at the new
        /// collector if a later step throws. Each call overwrites it, so only the latest collector
        /// is kept.
        /// </summary>
        public IBaseDataCollector DataCollector { get; set; }

        public IReportObject CollectReportData(IReadOnlyAccessor accessor, CultureInfo culture)
        {
            // A new collector per call means no collected state is carried from one accessor or
            // culture to the next.
            var dataCollector = new AlienMotorDataCollector(Project, DetailsService, ConverterDataProviderFactory, StatusCalculationService, FormatHelper, RenderToByteArrayFunc, SizerLogging, Globalization);
            DataCollector = dataCollector;
            // Initialize must see the same accessor and culture as GetReport and must run first;
            // the report is read only after that setup.
            dataCollector.Initialize(accessor, culture);
            var reportResults = dataCollector.GetReport(accessor, culture);
            // Deinitialize runs only after GetReport has returned its result, so the returned
            // object is taken before the collector is torn down.
            dataCollector.Deinitialize();
            return reportResults;
        }
    }
}
