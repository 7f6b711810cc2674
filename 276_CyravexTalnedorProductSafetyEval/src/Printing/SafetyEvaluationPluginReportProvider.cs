// Missing class of the safety-evaluation plug-in (written from ReportPrinter, the report's data objects and 049's ReportProvider): the safety report's provider.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Printing;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.AreasDataObjects;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.DetailsDataObjects;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.OverviewDataObjects;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing
{
    /// <summary>
    /// Prints a <see cref="SafetyReportSource"/> in three parts, each filling its own template:
    /// the overview (creator, tester, standards), the safety areas with their functions, and the
    /// details of every function's subsystems. It renders the layout pictures of the parts.
    /// </summary>
    public class SafetyEvaluationPluginReportProvider : ReportProvider, IControlRenderer
    {
        /// <summary>
        /// Every result reports this same content name, and the nested result class reads it
        /// through an alias.
        /// </summary>
        private const string ContentName = "SafetyEvaluation";
        /// <summary>
        /// There is one template per report part, and GetPrintData pairs each template with the
        /// data object for that part.
        /// </summary>
        private const string TemplatePathOverview = @"Reporting\Templates\SafetyEvaluationReportTemplate_Overview.dll";
        private const string TemplatePathAreas = @"Reporting\Templates\SafetyEvaluationReportTemplate_Areas.dll";
        private const string TemplatePathDetails = @"Reporting\Templates\SafetyEvaluationReportTemplate_Details.dll";

        /// <summary>
        /// These services are passed on to the data objects; the provider uses them only to build
        /// those objects.
        /// </summary>
        private readonly ISafetyEvaluationExplorer _explorer;
        private readonly SelectionProvider _selection;
        private readonly ITranslatorFactory _translatorFactory;
        private readonly IApplicationSettings _applicationSettings;
        private readonly ICultureProvider _cultureProvider;
        private readonly IMessageViewer _messageViewer;
        private readonly IReadOnlyGraph _graph;
        private readonly ILocalization _localization;

        public SafetyEvaluationPluginReportProvider(ISafetyEvaluationExplorer explorer, SelectionProvider selection, ITranslatorFactory translatorFactory,
            IApplicationSettings applicationSettings, ICultureProvider cultureProvider, IMessageViewer messageViewer, IReadOnlyGraph graph, ILocalization localization)
        {
            _explorer = explorer;
            _selection = selection;
            _translatorFactory = translatorFactory;
            _applicationSettings = applicationSettings;
            _cultureProvider = cultureProvider;
            _messageViewer = messageViewer;
            _graph = graph;
            _localization = localization;
        }

        public override int Sorting => 0;

        /// <summary>
        /// This is a text id, not the title text itself.
        /// </summary>
        public override string TextId => "SafetyEvaluation.Report.Title";

        /// <summary>
        /// Only the safety report's own sources are printed by this provider.
        /// </summary>
        public override bool CanPrint(IEnumerable<IReadOnlyAccessor> sources) => sources.OfType<SafetyReportSource>().Any();

        /// <summary>
        /// A report this provider can print is also selected by default, so both answers rest on
        /// one check: at least one SafetyReportSource among the sources.
        /// </summary>
        public override bool IsDefaultSelected(IEnumerable<IReadOnlyAccessor> sources) => CanPrint(sources);

        public override Task<IEnumerable<IReportResult>> GetPrintData(IEnumerable<IReadOnlyAccessor> sources, CultureInfo culture, CancellationToken token)
        {
            // Sources of other types are skipped; with no SafetyReportSource the result is an
            // empty list, never null.
            var results = new List<IReportResult>();
            foreach (var source in sources.OfType<SafetyReportSource>())
            {
                // Cancellation is checked once per source, before its three data objects are
                // built, so a cancel during construction takes effect at the next source.
                token.ThrowIfCancellationRequested();
                // All three results of one source share this one-element array, so each part names
                // exactly that source as what it prints.
                IReadOnlyAccessor[] printed = [source];
                // Results come in a fixed order for each source, overview, areas, details: for
                // sources A and B that gives A overview, A areas, A details, B overview and so on.
                // The areas and details objects also receive this provider.
                results.Add(new SafetyReportResult(new OverviewDataObject(source, _cultureProvider, _graph, _applicationSettings, _localization), printed, TemplatePathOverview));
                results.Add(new SafetyReportResult(new AreasDataObject(source, _explorer, _selection, this, _cultureProvider, _graph, _localization), printed, TemplatePathAreas));
                results.Add(new SafetyReportResult(new DetailsDataObject(source, _explorer, _selection, this, _cultureProvider, _translatorFactory, _graph, _messageViewer, _localization),
                    printed, TemplatePathDetails));
            }

            // All the work is done synchronously, and the returned task is already completed.
            return Task.FromResult<IEnumerable<IReportResult>>(results);
        }

        /// <summary>
        /// An explicit interface member cannot be reached by its simple name inside the class, so
        /// this call binds to the RenderToByteArray inherited from ReportProvider and passes the
        /// arguments through unchanged.
        /// </summary>
        byte[] IControlRenderer.RenderToByteArray(System.Func<object> contentFactory, double resolution) => RenderToByteArray(contentFactory, resolution);

        /// <summary>
        /// Holds one part's content, sources and template path, all set once in the constructor.
        /// </summary>
        private sealed class SafetyReportResult : IReportResult
        {
            public SafetyReportResult(object content, IEnumerable<IReadOnlyAccessor> sources, string templatePath)
            {
                Content = content;
                Sources = sources;
                TemplatePath = templatePath;
            }

            public string ContentName => ContentName_;

            public object Content { get; }

            public string TemplatePath { get; }

            public IEnumerable<IReadOnlyAccessor> Sources { get; }

            /// <summary>
            /// Inside this class the simple name ContentName means its own property, so returning
            /// ContentName there would make the property call itself forever. This alias reaches
            /// the outer private constant instead, which a nested class is allowed to read.
            /// </summary>
            private const string ContentName_ = SafetyEvaluationPluginReportProvider.ContentName;
        }
    }
}
