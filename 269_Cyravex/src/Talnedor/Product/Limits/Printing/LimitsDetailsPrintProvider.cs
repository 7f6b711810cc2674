/*
 * Offers a printable limits-details report for a single device. CanPrint accepts a set of sources
 * when at least one is a Device that has articles in the solution graph and whose product modules
 * include "Limits". GetPrintData refreshes the shared LimitsViewModel for that device and then
 * turns its LimitItems into print data. It adds a localized header and uses the
 * "DetailsLimitsData" template. The Limits module also registers this view model for navigation,
 * so printing refreshes the same instance the screen uses.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.SelectionTool.Product.Limits.Printing;
using Cyravex.SelectionTool.Product.Limits.Printing.ValueObjects;
using Cyravex.SelectionTool.Product.Limits.ViewModel;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Cyravex.Talnedor.Product.Limits.Printing
{
    internal class LimitsDetailsPrintProvider : ISingleContentPrintProvider
    {
        private readonly LimitsViewModel _limitsViewModel;
        private readonly ILocaleAppComponent _localAppComponent;
        private readonly IProductApplicationService _productApplicationService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly ITextAppComponent _textAppComponent;
        private readonly IConfiguration _configuration;

        public LimitsDetailsPrintProvider(
            LimitsViewModel limitsViewModel,
            ITextAppComponent textAppComponent,
            IProductApplicationService productApplicationService,
            ISolutionGraph solutionGraph,
            ILocaleAppComponent localAppComponent,
            IConfiguration configuration)
        {
            _limitsViewModel = limitsViewModel;
            _textAppComponent = textAppComponent;
            _productApplicationService = productApplicationService;
            _solutionGraph = solutionGraph;
            _localAppComponent = localAppComponent;
            _configuration = configuration;
        }

        /// <summary>
        /// Get-only with no initializer and no constructor assignment, so it returns null.
        /// </summary>
        public string DefaultReportNameTextId { get; }

        public string ProviderId => "LimitsDetails";

        public int Sorting => 4;

        /// <summary>
        /// Checks run cheapest first: a non-Device, or a device with no articles, is rejected
        /// before the product modules are queried.
        /// </summary>
        private bool CanPrint(object printTarget)
        {
            if (printTarget is not Device device)
            {
                return false;
            }

            if (!_solutionGraph.GetArticles(device).Any())
            {
                return false;
            }

            return _productApplicationService.GetModules(device, _solutionGraph).Select(m => m.ModuleId).Contains("Limits");
        }

        /// <summary>
        /// An empty source list yields false; a mix of devices and other objects passes if any one
        /// device qualifies.
        /// </summary>
        public bool CanPrint(IEnumerable<object> sources)
        {
            return sources.Any(CanPrint);
        }

        /// <summary>
        /// Creates data for printing the limits details of a device. Returns no data if the target is not a device.
        /// </summary>
        public Task<PrintData> GetPrintData(object printTarget, ProviderConfiguration configuration)
        {
            if (printTarget is not Device device)
            {
                return Task.FromResult<PrintData>(null);
            }

            // Runs before LimitItems is read, so the data built below comes from this refresh.
            _limitsViewModel.Refresh(device, false);

            var reportHeader = $"{_textAppComponent.GetText("Limits.Details")}: {PrintingHelper.GetIdentifiableText(device, _solutionGraph)}";
            var data = ProviderHelper.CreateLimitsData(_limitsViewModel.LimitItems, _textAppComponent, true, reportHeader, _localAppComponent.CurrentCulture);
            // The same name keys the print data and selects the template path from configuration.
            var template = PrintingHelper.GetTemplatePath(_configuration, "DetailsLimitsData");

            return Task.FromResult(new PrintData(data, "DetailsLimitsData", template));
        }

        /// <summary>
        /// Returns true regardless of the sources, including an empty list.
        /// </summary>
        public bool IsDefaultSelected(IEnumerable<object> sources)
        {
            return true;
        }
    }
}
