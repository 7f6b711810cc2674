/*
 * Records one statistics event per selected device for an export. Ids that resolve to a Device in
 * the solution graph are taken as devices. That device's articles whose ids are also in the
 * selection become order list items through OrderListModernModel. Each item's MLFB and order
 * quantity are then logged with the device type id under StatisticsEventIds.EeoMlfbExported.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Services;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model
{
    public class ExtendedExchangeOptionStatisticService : IExtendedExchangeOptionStatisticService
    {
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStatisticsService _statisticsService;

        /// <summary>
        /// Each access builds a new OrderListModernModel with null arguments, so no model state
        /// carries over between calls.
        /// </summary>
        private static OrderListModernModel OrderListModernModel => new OrderListModernModel(null, null);

        public ExtendedExchangeOptionStatisticService(ISolutionGraph solutionGraph, IStatisticsService statisticsService)
        {
            _solutionGraph = solutionGraph;
            _statisticsService = statisticsService;
        }

        public void TrackSelections(string[] selectionIds)
        {
            // Ids that do not resolve to a Device drop out here, which lets the same array also
            // carry article ids for the filter below.
            IEnumerable<Device> devices = selectionIds.Select(id => _solutionGraph.GetIdentifiable<Device>(id)).Where(d => d is not null);

            foreach (Device device in devices)
            {
                IEnumerable<Article> articles = _solutionGraph.GetArticles(device).Where(a => selectionIds.Contains(a.Id));
                IEnumerable<OrderListItem> items = OrderListModernModel.GetOrderListItemsForEeo(articles);

                Dictionary<string, string?> logData = new Dictionary<string, string?>
                {
                    { "DeviceTypeId", device.DeviceTypeId}
                };

                foreach (OrderListItem item in items)
                {
                    // Dictionary.Add throws ArgumentException if two items share an MLFB or if an
                    // MLFB equals "DeviceTypeId".
                    logData.Add(item.Mlfb, item.OrderQuantity.ToString());
                }

                _statisticsService.RecordAsync(StatisticsEventIds.EeoMlfbExported, logData);
            }
        }
    }
}
