/*
 * Holds the commercial, locale, product and solution-graph services for order-list optimization,
 * together with a mutable list of optimized order items. The services are fixed at construction,
 * while the item list can be replaced at any time.
 */
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.Models
{
    internal class OptimizeOrderListModel
    {
        /// <summary>
        /// Backing field for OptimizedOrderItems; it is created lazily on first read.
        /// </summary>
        private IList<OrderListItem> _optimizedOrderItems;

        public OptimizeOrderListModel(ICommercialService commercialService, ILocaleAppComponent localeAppComponent, IProductService productService, ISolutionGraph solutionGraph)
        {
            CommercialService = commercialService;
            LocaleAppComponent = localeAppComponent;
            ProductService = productService;
            SolutionGraph = solutionGraph;
        }
        public ICommercialService CommercialService { get; }

        public ILocaleAppComponent LocaleAppComponent { get; }

        /// <summary>
        /// A read never returns null: if the field is null, an empty List is created and stored.
        /// Assigning null therefore makes the next read yield a fresh empty list.
        /// </summary>
        public IList<OrderListItem> OptimizedOrderItems { get => _optimizedOrderItems ?? (_optimizedOrderItems = new List<OrderListItem>()); set => _optimizedOrderItems = value; }
        public IProductService ProductService { get; }

        public ISolutionGraph SolutionGraph { get; }
    }
}
