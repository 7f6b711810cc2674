/*
 * Produces a Word (Docx) safety evaluation report through the reporting service. The constructor
 * builds one SafetyEvaluationPluginReportProvider from the explorer, the selection and the
 * services. Each PrintAsync call wraps the root, the three names and the export items in a single
 * SafetyReportSource and registers that provider. It then hands the source, the provider list and
 * the configuration to CreateReportAsync.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Printing
{
    public class ReportPrinter : IReportPrinter
    {
        /// <summary>
        /// Rebuilt on every PrintAsync call, and it holds only the one provider created in the
        /// constructor.
        /// </summary>
        private List<ReportProvider> _providers;
        private readonly IReporting _reporting;
        private readonly SafetyEvaluationPluginReportProvider _provider;

        public ReportPrinter(ISafetyEvaluationExplorer explorer, SelectionProvider selection, ITranslatorFactory translatorFactory, IApplicationSettings applicationSettings, ICultureProvider cultureProvider, IMessageViewer messageViewer, IReporting reporting, IReadOnlyGraph graph, ILocalization localization)
        {
            _reporting = reporting;
            _provider = new SafetyEvaluationPluginReportProvider(explorer, selection, translatorFactory, applicationSettings, 
                cultureProvider, messageViewer, graph, localization);
        }

        public async Task<IPrintResult> PrintAsync(string creator, string tester, string manager, IEnumerable<object> exportItems, Root root, ILocalization localization)
        {
            var readOnlyAccessors = new List<IReadOnlyAccessor>()
            {
                new SafetyReportSource(root, creator, tester, manager, exportItems)
            };

            var filename = localization.GetText("SafetyEvaluation.Report.Filename");
            var rootBookmark = localization.GetText("SafetyEvaluation.Report.RootBookmark");
            var reportConfiguration = new ReportConfiguration()
            {
                UseDefaultTitlePage = false,
                PostProcessBookmarks = false,
                RootBookmarkOverrideText = rootBookmark,
            };
            // Registration happens on each print, before the report is created, and uses the same
            // provider instance every time.
            _reporting.Register(_provider);
            _providers = new List<ReportProvider>() { _provider };

            // Passing CancellationToken.None means the report creation cannot be cancelled from
            // here, and the awaited result is returned unchanged.
            return await _reporting.CreateReportAsync(readOnlyAccessors, _providers, Format.Docx, filename, reportConfiguration, CancellationToken.None);
        }
    }
}
