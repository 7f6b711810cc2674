/*
 * Builds printable data for the loads details popup. It refreshes the loads view model and groups
 * its load items by load context, one section per context. Each item becomes a table row with
 * translated title and value, followed by any credit rows and child rows. The first section also
 * carries the report name, header logo and a rendered image of the load chart. Everything is
 * handed to a template looked up by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Business.Configuration;
using Cyravex.Collections.Generic;
using Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Popups;
using Cyravex.Text;
using Cyravex.Windows;

namespace Cyravex.Talnedor.Product.CpuAssistant.data.Printing
{
    /// <summary>
    ///   Prints the CPU Loads popup with their details.
    /// </summary>
    internal class MotionControlDetailsPopupPrintProvider : ISingleContentPrintProvider
    {
        /// <summary>
        /// May be null; CanPrint then returns false, and GetPrintData dereferences it unchecked, so
        /// it relies on CanPrint having returned true.
        /// </summary>
        private readonly Base.ViewModels.Popups.LoadsViewModel _loads;
        private readonly IConfiguration _configuration;
        private readonly ITextProvider<string> _textProvider;

        public string DefaultReportNameTextId => "CpuAssistant.LoadDetails.Header";


        public string ProviderId => "DeviceProperties";

        public int Sorting => 11;

        public MotionControlDetailsPopupPrintProvider(Base.ViewModels.Popups.LoadsViewModel loads, IConfiguration configuration, ITextProvider<string> textProvider)
        {
            _loads = loads;
            _configuration = configuration;
            _textProvider = textProvider;
        }

        public bool CanPrint(IEnumerable<object> sources) => _loads is not null;

        public bool IsDefaultSelected(IEnumerable<object> sources) => false;

        public async Task<PrintData> GetPrintData(object printTarget, ProviderConfiguration configuration)
        {
            var templatePath = PrintingHelper.GetTemplatePath(_configuration, "MotionControlDetailsPopup");
            var printData = new List<MotionControlDetailsPopupData>();
            // The refresh is awaited before LoadItems and TimeSlices are read, so the table and
            // chart are built from the refreshed values.
            await _loads.RefreshLoadDetailsAsync(true);
            // GroupBy keeps the order in which each context first appears: items with contexts A,
            // B, A yield section A (two items) then section B.
            foreach (var section in _loads.LoadItems.GroupBy(x => x.LoadContext))
            {
                var loadTopic = section.Key;
                var printedData = new MotionControlDetailsPopupData
                {
                    Title = _textProvider.GetText("CpuAssistant.Loads.Header." + loadTopic)
                };
                foreach (var item in section)
                {
                    var summaryTuple = new DetailsPopupTableTuple(_textProvider.GetText(item.LoadTitle), item.Value.ToString());
                    printedData.MotionControlDetailsPopupTuples.Add(summaryTuple);

                    // Rows per item come in this order: summary row, then credit rows, then child
                    // rows.
                    printedData.MotionControlDetailsPopupTuples.AddRange(AddCredits(item));
                    var childNodes = AddChildren(item).ToList();
                    if (childNodes.Any())
                    {
                        // With children present, the summary row becomes a heading with an empty
                        // value and the children list the individual values.
                        summaryTuple.Value = "";
                        printedData.MotionControlDetailsPopupTuples.AddRange(childNodes);
                    }
                }

                printData.Add(printedData);
            }

            // Only the first section carries the report title, logo and chart, so it heads the
            // printed report; an empty section is created when there are no load items.
            if (printData.Count == 0)
            {
                printData.Add(new MotionControlDetailsPopupData());
            }

            printData[0].IdentifiableText = _textProvider.GetText(DefaultReportNameTextId);
            printData[0].HeaderLogoBytes = PrintObjectWithSiemensHeader.GetSiemensHeaderBytes();
            printData[0].GraphBytes = ChartImageAsBytes(_loads);

            return new PrintData(printData, nameof(MotionControlDetailsPopupData), templatePath);
        }

        IEnumerable<DetailsPopupTableTuple> AddChildren(Base.ViewModels.Popups.ILoadDetailItem item)
        {
            // Only a Value that is itself a collection of detail items produces child rows; any
            // other value yields nothing.
            if (item.Value is not IEnumerable<Base.ViewModels.Popups.ILoadDetailItem> axes)
            {
                yield break;
            }

            foreach (var child in axes)
            {
                var summaryTuple = new DetailsPopupTableTuple(_textProvider.GetText(child.LoadTitle), child.Value.ToString());
                yield return summaryTuple;
            }
        }

        IEnumerable<DetailsPopupTableTuple> AddCredits(Base.ViewModels.Popups.ILoadDetailItem item)
        {
            if (item is not Base.ViewModels.Popups.LoadItemViewModel { AdditionalValues: IEnumerable<Base.ViewModels.Popups.CreditViewModel> credits })
            {
                yield break;
            }

            // The column header row is emitted just before the first credit, so an empty credit
            // collection produces no rows at all. Line breaks in the translated headings become
            // spaces to keep the header on one line.
            var returnedHeader = false;
            foreach (var credit in credits)
            {
                if (!returnedHeader)
                {
                    var header = $"{_textProvider.GetText("CpuAssistant.CreditTable.Resources")}, {_textProvider.GetText("CpuAssistant.CreditTable.Configured")}, {_textProvider.GetText("CpuAssistant.CreditTable.TotalResources")}".Replace(Environment.NewLine, " ");
                    yield return new DetailsPopupTableTuple("", header);
                    returnedHeader = true;
                }

                // Each credit row is keyed by its axis, with cost, count and total in the same
                // order as the header columns.
                var creditRow = $"{credit.CreditCost}, {credit.Count}, {credit.Total}";
                var childValueTuple = new DetailsPopupTableTuple(credit.Axis, creditRow);
                yield return childValueTuple;
            }
        }

        static byte[] ChartImageAsBytes(Base.ViewModels.Popups.LoadsViewModel vm)
        {
            var loadChart = CreateLoadsChart(vm);

            // The chart view is created only for this image and rendered at the fixed size given
            // here.
            return ImageHelper.GetImageBytes(loadChart, 1777, 460);
        }

        /// <summary>
        /// creates a LoadsVisualizationView and binds the parameter values.
        /// also required for the printing
        /// </summary>
        static LoadsVisualizationView CreateLoadsChart(Base.ViewModels.Popups.LoadsViewModel vm)
        {
            // The zoom slider is hidden so it does not appear in the image, and the view model's
            // time slices supply the plotted data.
            return new LoadsVisualizationView
            {
                LoadsChart =
                {
                    ShowZoomSlider = false,
                    Loads = vm.TimeSlices
                }
            };
        }
    }
}
