/*
 * Offers the IPC overview as a fixed-content print option that is available and preselected for
 * any sources. Its data comes from the overview collector and is rendered with the IpcCatalog
 * template. GetPrintData resolves the template path from configuration before awaiting the
 * collector, then wraps the data, template Id and path in PrintData.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Business.Configuration;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider
{
	internal class IpcPrintProvider : IFixedContentPrintProvider
    {
        private readonly IConfiguration _configuration;
        private readonly IIpcOverviewCollector _ipcOverviewCollector;

        public IpcPrintProvider(IIpcOverviewCollector ipcOverviewCollector, IConfiguration configuration)
        {
            _configuration = configuration;
            _ipcOverviewCollector = ipcOverviewCollector;
        }

        public string DefaultReportNameTextId { get; }

        public string ProviderId => "IpcOverview";
        public int Sorting => 8;

        /// <summary>
        /// The sources are ignored, so this option is always printable and always selected by
        /// default.
        /// </summary>
        public bool CanPrint(IEnumerable<object> sources) => true;

        public bool IsDefaultSelected(IEnumerable<object> sources) => true;

        public async Task<PrintData> GetPrintData()
        {
            const string templateId = "IpcCatalog";
            var templatePath = PrintingHelper.GetTemplatePath(_configuration, templateId);

            // ConfigureAwait(false) lets the continuation run off the caller's context; only the
            // PrintData construction happens after it.
            var printData = await _ipcOverviewCollector.CollectAsync().ConfigureAwait(false);
            return new PrintData(printData, templateId, templatePath);
        }
    }
}
