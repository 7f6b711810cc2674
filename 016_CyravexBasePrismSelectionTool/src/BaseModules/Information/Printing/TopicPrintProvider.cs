/*
 * Print provider for information topics. Each topic's display value and the culture name form an
 * RTF file name, whose content is read from a zip resource and becomes one page of an HTML export
 * template. It can print whenever it holds at least one topic and is never selected by default.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.Services.Resources;
using Cyravex.Business.Configuration;
using Cyravex.Shared.Units;
using System.Globalization;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing
{

    internal class TopicPrintProvider : IFixedContentPrintProvider
    {
        private readonly IEnumerable<ValueWithUnit> _topics;
        private readonly CultureInfo _culture;
        private readonly IConfiguration _configuration;
        private readonly IXmlResourceService _xmlResourceService;

        public TopicPrintProvider(IEnumerable<ValueWithUnit> topics, CultureInfo culture, IConfiguration configuration, IXmlResourceService xmlResourceService)
        {
            _topics = topics;
            _culture = culture;
            _configuration = configuration;
            _xmlResourceService = xmlResourceService;
        }

        /// <summary>
        /// Never assigned, so it is always null.
        /// </summary>
        public string? DefaultReportNameTextId { get; }

        public string? ProviderId { get => "InformationTopic"; }

        public int Sorting { get => 7; }

        /// <summary>
        /// Ignores sources; returns true exactly when at least one topic was supplied.
        /// </summary>
        public bool CanPrint(IEnumerable<object> sources)
        {
            return _topics.Any();
        }

        public Task<PrintData> GetPrintData()
        {
            var xmlFilePath = PrintingHelper.GetTemplatePath(_configuration, "HtmlExportTemplate");

            // CultureInfo formats as its name, so topic "Safety" under en-US reads
            // "Safety_en-US.rtf". The query stays lazy until ToList below reads every file.
            var rtfEnumerable = _topics.Select(topic => topic.AsDisplayValue() + "_" + _culture + ".rtf")
                                       .Select(fileName => InformationHelper.GetInformationContentFromZipFile(_xmlResourceService, _configuration, fileName));

            var result = new PrintData(new HtmlExportTemplate()
            {
                RtfPages = rtfEnumerable.Select(r => new HtmlToPdfPage() { Content = r }).ToList()
            }, "HtmlExportTemplate", xmlFilePath);

            // All work is done synchronously, and the returned task is already completed.
            return Task.FromResult(result);
        }

        public bool IsDefaultSelected(IEnumerable<object> sources)
        {
            return false;
        }
    }

}
