/*
 * Adapts a plugin OverrideProvider to selection-tool graph elements. Sources are converted to
 * read-only graph accessors before the plugin is asked whether it can print them or for report
 * results. The first result whose sources include the target becomes PrintData, with the template
 * path resolved under the plugin's root folder.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Cyravex.Base.Prism.SelectionTool.Printing
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Collections;
    using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
    using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
    using Cyravex.Base.Printing;
    using Cyravex.Plugin;

    internal class PluginOverridePrintProvider
    {
        private readonly OverrideProvider _provider;
        private readonly IGraphAccessorServices _services;

        public PluginOverridePrintProvider(IGraphAccessorServices services, OverrideProvider provider)
        {
            _services = services;
            _provider = provider;

            // Only the two built-in providers get an id; any other value leaves ProviderId null.
            switch (_provider.Provider)
            {
                case BuiltInReportProvider.DeviceProperties:
                    ProviderId = "DeviceProperties";
                    break;
                case BuiltInReportProvider.GroupProperties:
                    ProviderId = "ProjectProperties";
                    break;
            }
        }

        public string ProviderId { get; private set; }

        public bool CanPrint(IEnumerable<object> sources)
        {
            return _provider.CanPrint(ToAccessors(sources));
        }

        public async Task<PrintData> GetPrintData(Identifiable printTarget, CultureInfo culture, CancellationToken token)
        {
            // The plugin may return results for other elements, so only those whose sources
            // include the target's Id are kept.
            List<IReportResult> results = (await _provider.GetPrintData(ToAccessors(printTarget.Yield()), culture, token).ConfigureAwait(false)).Where(r => r.Sources.Any(s => s.Id == printTarget.Id)).ToList();

            // No matching result yields null rather than an exception.
            if (results.Count == 0)
            {
                return null;
            }

            string pluginPath = PluginPaths.GetPluginRootPath(_provider.GetType());

            // Only the first matching result is used, and Path.Combine returns TemplatePath
            // unchanged when it is already rooted.
            return new PrintData(results[0].Content, results[0].ContentName, Path.Combine(pluginPath, results[0].TemplatePath));
        }

        public virtual bool ShouldShowDesigner()
        {
            return _provider.ShouldShowDesigner();
        }

        private IEnumerable<IReadOnlyAccessor> ToAccessors(IEnumerable<object> sources)
        {
            GraphAccessorFactory factory = new GraphAccessorFactory();
            // Non-Identifiable sources are dropped, as are elements for which the factory returns
            // null.
            return sources.OfType<Identifiable>().Select(i => factory.ReadOnly(_services, i)).Where(x => null != x);
        }
    }
}
