/*
 * Represents one line of an order: the articles of a device, their quantities and their price
 * data. Quantities come from the articles' ProposedOrderQuantity plus the OrderDelta numbers,
 * unless AllArticleCount was set explicitly. ExportQuantity builds on that count and feeds Pieces
 * and SumPrize. Packaging and export rules come from OrderHelper, using an IProductService
 * resolved from the service locator on first use. Setting CommercialData raises PriceChanged,
 * OrderDeltaChanged fires only through RaiseOrderDeltaChanged, and Dispose drops subscribers and
 * references.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    [DebuggerDisplay("Article.Mlfb={ArticleMlfb}, ArticleCount={ArticleCount}, OrderDelta.Number={OrderDelta.Number}")]
    public class OrderItem : IDisposable
    {
        #region fields

        /// <summary>
        /// Override for AllArticleCount. While non-null, the computed sum is ignored, and assigning
        /// null brings the computation back.
        /// </summary>
        private int?                   _internalAllArticleCount;
        private IProductService        _productService;
        private CommercialData _commercialData;

        #endregion fields

        #region events

        public event Action OrderDeltaChanged;

        public event PriceChangedEventHandler PriceChanged;

        #endregion events

        #region properties

        public int AllArticleCount
        {
            get
            {
                if (_internalAllArticleCount != null)
                {
                    return _internalAllArticleCount.Value;
                }

                // With Number 2, NumberAuto 1 and articles proposing 3 and 4, the count is 2 + 1 +
                // 7 = 10.
                return OrderDelta != null
                           ? OrderDelta.Number + OrderDelta.NumberAuto + ArticleOrderQuantity
                           : ArticleOrderQuantity;
            }
            set => _internalAllArticleCount = value;
        }

        public ArticleContainer ArticleContainer { get; set; }
        
        public Tuple<int, int, int, int> OptimizedDatas { get; set; }


        /// <summary>
        /// Returns the same sum as ArticleOrderQuantity.
        /// </summary>
        public int ArticleCount
        {
            get
            {
                if (HasNoArticles())
                {
                    return 0;
                }

                return Articles.Sum(a => a.ProposedOrderQuantity);
            }
        }


        private bool HasNoArticles()
        {
            return Articles == null || Articles.Count == 0;
        }

        public string ArticleMlfb
        {
            get
            {
                if (HasNoArticles())
                {
                    return null;
                }

                // The first article's order number stands for the whole item in every OrderHelper
                // lookup.
                return Articles[0].Mlfb;
            }
        }


        public int ArticleOrderQuantity
        {
            get
            {
                if (HasNoArticles())
                {
                    return 0;
                }

                return Articles.Sum(article => article.ProposedOrderQuantity);
            }
        }

        public IList<Article> Articles { get; set; }

        /// <summary>
        /// Gets the currency.
        /// </summary>
        /// <value>
        /// The currency.
        /// </value>
        public string Currency => CommercialData != null ? CommercialData.Currency : string.Empty;
        
        public Device Device { get; set; }

        public CommercialData CommercialData
        {
            get => _commercialData;
            set
            {
                _commercialData = value;
                // Raised on every assignment, including null or an unchanged value.
                PriceChanged?.Invoke();
            }
        }
        

        /// <summary>
        /// An optimized item exports AllArticleCount as it is. Otherwise OrderHelper derives the
        /// export quantity from the product of ArticleMlfb.
        /// </summary>
        public int ExportQuantity => IsOptimized
            ? AllArticleCount
            : OrderHelper.CalculateExportQuantity(ProductService, ArticleMlfb, AllArticleCount);

        public bool IsOptimized { get; set; }

        /// <summary>
        /// Returns false for an item without articles before the product service is touched.
        /// </summary>
        public bool IsForeignProduct => !HasNoArticles() && Articles[0].IsForeignProduct(ProductService);

        public int MinProposedOrderQuantity
        {
            get { return OrderHelper.GetMinProposedOrderQuantityValue(ProductService, ArticleMlfb); }
        }

        public OrderDelta OrderDelta { get; set; }

        public int PackagingUnit => OrderHelper.GetPackageUnit(ProductService, ArticleMlfb);


        public int? Pieces => OrderHelper.CalculatePieces(ProductService, ArticleMlfb, ExportQuantity);

        /// <summary>
        /// Resolved once and cached. The first access needs ServiceLocator.Current to be
        /// configured.
        /// </summary>
        public IProductService ProductService => 
            _productService ?? (_productService = ServiceLocator.Current.GetInstance<IProductService>());

        public Project Project { get; set; }


        /// <summary>
        /// Is 0 when no commercial data is present.
        /// </summary>
        public double SinglePrice => CommercialData?.GetPrice(1) ?? 0;

        /// <summary>
        /// Priced with ExportQuantity, not AllArticleCount, so export adjustments change the sum.
        /// </summary>
        public double SumPrize => CommercialData?.GetPrice(ExportQuantity) ?? 0;

        /// <summary>
        /// Gives the order number, a semicolon and the first article's E/C rows joined by commas.
        /// An item without articles yields just ";".
        /// </summary>
        public string SummaryValue =>
            $"{ArticleMlfb};{(HasNoArticles() ? string.Empty : Articles[0].GetEcRowsAsRawText(",", true))}";

        
        #endregion properties

        public void RaiseOrderDeltaChanged()
        {
            OrderDeltaChanged?.Invoke();
        }

        public delegate void PriceChangedEventHandler();
        
        /// <summary>
        /// Afterwards ArticleCount is 0 and ArticleMlfb is null. AllArticleCount is also 0 unless
        /// its override was set.
        /// </summary>
        public void Dispose()
        {
            PriceChanged  = null;
            Articles      = null;
            ArticleContainer    = null;
            Device= null;
            Project      = null;
            OrderDelta    = null;
        }
    }
}
