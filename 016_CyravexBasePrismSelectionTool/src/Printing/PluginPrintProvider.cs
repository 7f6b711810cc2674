/*
 * Wraps a plugin ReportProvider as an IPrintProvider. Sources are converted to read-only graph
 * accessors, and questions about printing and default selection go to the plugin. Id and sort
 * order come from the plugin, and the description comes from a separate text provider.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Logging;

namespace Cyravex.Base.Prism.SelectionTool.Printing
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Plugin;
    using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
    using Cyravex.Base.Printing;

    internal class PluginPrintProvider : IPrintProvider
    {
        private readonly IGraphAccessorServices _services;
        private readonly IPrintDescriptionProvider _tileTextProvider;

        public PluginPrintProvider(IGraphAccessorServices services, ReportProvider provider, IPrintDescriptionProvider tileTextProvider)
        {
            _services = services;
            _tileTextProvider = tileTextProvider;
            Provider = provider;
        }

        public ReportProvider Provider { get; }

        public string GetDescription(CultureInfo culture)
        {
            return _tileTextProvider.GetDescription(culture);
        }

        /// <summary>
        /// Without sources the provider always counts as selected by default.
        /// </summary>
        public bool IsDefaultSelected()
        {
            return true;
        }

        public bool ShouldShowDesigner()
        {
            return Provider.ShouldShowDesigner();
        }

        /// <summary>
        /// Non-Identifiable sources and elements the factory cannot map to an accessor are skipped.
        /// </summary>
        private IEnumerable<IReadOnlyAccessor> ToAccessors(IEnumerable<object> sources)
        {
            GraphAccessorFactory factory = new GraphAccessorFactory();
            return sources.OfType<Identifiable>().Select(i => factory.ReadOnly(_services, i)).Where(x => null != x);
        }

        public string DefaultReportNameTextId { get; }
        public string ProviderId => Provider.TextId;

        public int Sorting => Provider.Sorting;

        /// <summary>
        /// A plugin exception is logged as a warning and treated as unable to print, so one failing
        /// plugin does not break the query.
        /// </summary>
        public bool CanPrint(IEnumerable<object> sources)
        {
            try
            {
                return Provider.CanPrint(ToAccessors(sources));
            }
            catch (Exception e)
            {
                GLog.Warning(this, e);
                return false;
            }
        }

        /// <summary>
        /// Unlike CanPrint, exceptions from the plugin propagate to the caller here.
        /// </summary>
        public bool IsDefaultSelected(IEnumerable<object> sources)
        {
            return Provider.IsDefaultSelected(ToAccessors(sources));
        }
    }
}
