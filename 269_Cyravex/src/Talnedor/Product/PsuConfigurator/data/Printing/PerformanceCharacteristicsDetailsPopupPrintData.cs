using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Popups.Controls;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Popups;
using Cyravex.Collections.Generic;
using Cyravex.Windows;
using Cyravex.Base.Printing;
using Cyravex.Business.Configuration;
using Cyravex.Text;
using System.Windows;
using System.Threading.Tasks;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;
using System;

namespace Cyravex.Talnedor.Product.PsuConfigurator.data.Printing
{
    internal class DetailsPopupTableTuple
    {
        /// <summary>
        ///     eg.  Ambient temperature
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        ///     eg. 40 °C
        /// </summary>
        public string Value { get; set; }

        public DetailsPopupTableTuple(string description, string value)
        {
            Description = description;
            Value = value;
        }
    }


    /// <summary>
    ///     The PerformanceCharacteristicsDetailsPopupData class models one page in the pdf. A page consists of the
    ///     header, chart image and details ordered in 2 columns (<see cref="PerformanceCharacteristicsDetailsPopupTuples" />
    ///     ).
    /// </summary>
    internal class PerformanceCharacteristicsDetailsPopupData : PrintObjectWithSiemensHeader
    {
        /// <summary>
        /// Set only on the first page, along with the header logo and the chart.
        /// </summary>
        public string IdentifiableText { get; set; }

        /// <summary>
        ///     The Title of the Details Popup (e.g Input, Load or Output)
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        ///     The bytes of the chart image.
        /// </summary>
        public byte[] GraphBytes { get; set; }

        /// <summary>
        ///     Models the table. Each tuple contains the 2 values that should be displayed in one row of the table.
        /// </summary>
        public IList<DetailsPopupTableTuple> PerformanceCharacteristicsDetailsPopupTuples { get; set; } = new List<DetailsPopupTableTuple>();
    }

    /// <summary>
    ///     Adds a new line to the print menu that saves the data of the details popup as a pdf and prints it.
    /// </summary>
    internal class PerformanceCharacteristicsDetailsPopupPrintProvider : ISingleContentPrintProvider
    {
        private readonly IConfiguration _configuration;
        private readonly ITextProvider<string> _textProvider;
        private readonly PerformanceCharacteristicsViewModel _characteristics;

        public string ProviderId => "DeviceProperties";

        public int Sorting => 12;
        public string DefaultReportNameTextId => "DcUsvConfigurator.LoadDetails.Header";

        public PerformanceCharacteristicsDetailsPopupPrintProvider(PerformanceCharacteristicsViewModel characteristics, IConfiguration configuration, ITextProvider<string> textProvider)
        {
            _characteristics = characteristics;
            _configuration = configuration;
            _textProvider = textProvider;
        }

        public bool CanPrint(IEnumerable<object> sources)
        {
            return _characteristics != null;
        }

        public bool IsDefaultSelected(IEnumerable<object> sources)
        {
            return false;
        }


        /// <summary>
        ///     Constructs a ULD document with all necessary data. Returns a Task of PrintData that contains the ULD document
        ///     coupled with its pdf file name.
        /// </summary>
        public Task<PrintData> GetPrintData(object printTarget, ProviderConfiguration configuration)
        {
            var templatePath = PrintingHelper.GetTemplatePath(_configuration, "PerformanceCharacteristicsDetailsPopup");
            var performanceCharacteristicsDetailsPopupDatas = new List<PerformanceCharacteristicsDetailsPopupData>();

            _characteristics.RefreshCharacteristicsDetails();
            // Gives one report page per load context. The page title text id is built from the
            // context key.
            foreach (var group in _characteristics.LoadCharacteristics.GroupBy(x => x.LoadContext))
            {
                var categoryTitleId = group.Key;
                var data = new PerformanceCharacteristicsDetailsPopupData
                {
                    Title = _textProvider.GetText($"DcUsvConfigurator.Loads.Header.{categoryTitleId}")
                };

                foreach (var item in group)
                {
                    var description = string.IsNullOrEmpty(item.LoadTitle) ? "" : _textProvider.GetText(item.LoadTitle);
                    var value = item.Value?.ToString();

                    // Rows whose title has no text id are left out entirely, together with any
                    // children.
                    if (!string.IsNullOrEmpty(description))
                    {
                        var tuple = new DetailsPopupTableTuple(description, value);
                        data.PerformanceCharacteristicsDetailsPopupTuples.Add(tuple);

                        // There could be children appended as well (eg.: DC-UPS in Device Values Context)
                        var children = GetChildren(item).ToList();
                        if (children.Any())
                        {
                            // A row that has child rows acts as a heading, so its own value is
                            // cleared and the children carry the details.
                            tuple.Value = "";
                            data.PerformanceCharacteristicsDetailsPopupTuples.AddRange(children);
                        }
                    }
                }

                performanceCharacteristicsDetailsPopupDatas.Add(data);
            }
            // RefreshCharacteristicsDetails always adds the performance rows, so there is at least
            // one page here.
            performanceCharacteristicsDetailsPopupDatas[0].IdentifiableText = _textProvider.GetText($"DcUsvConfigurator.Loads.Header.Lifetime");
            performanceCharacteristicsDetailsPopupDatas[0].HeaderLogoBytes = PrintObjectWithSiemensHeader.GetSiemensHeaderBytes();
            performanceCharacteristicsDetailsPopupDatas[0].GraphBytes = ChartImageAsBytes(_characteristics);

            return Task.FromResult(new PrintData(performanceCharacteristicsDetailsPopupDatas, nameof(PerformanceCharacteristicsDetailsPopupData), templatePath));
        }


        /// <summary>
        ///     Gets the children of an item that should also be printed. Currently only DcUpsRequirementsViewModel is supported.
        /// </summary>
        /// <param name="item">The item to check for children</param>
        /// <returns>nothing if there are no children to print, children if else.</returns>
        private static IEnumerable<DetailsPopupTableTuple> GetChildren(IPerformanceCharacteristicsDetailItem item)
        {
            if (item.Value is DcUpsRequirementsViewModel dcUpsdetails)
            {
                foreach (var detailItem in dcUpsdetails.Items)
                {
                    yield return detailItem;
                }
            }
        }
        private static byte[] ChartImageAsBytes(PerformanceCharacteristicsViewModel vm)
        {
            try
            {
                // Renders a new DiagramView bound to the view model at a fixed size in pixels.
                return ImageHelper.GetImageBytes(CreateLoadsChart(vm), 1777, 890);
            }
            catch (Exception exception)
            {
                // A chart that fails to render is replaced by an empty byte array, so the report
                // is still produced without the image.
                Console.WriteLine(exception);
                return new byte[0];
            }
        }

        private static DiagramView CreateLoadsChart(PerformanceCharacteristicsViewModel vm)
        {
            return new DiagramView
            {
                DataContext = vm
            };
        }
    }
}
