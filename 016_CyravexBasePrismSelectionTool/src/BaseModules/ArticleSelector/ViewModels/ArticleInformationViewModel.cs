namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ViewModels
{
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Cyravex.Base.Locale;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.Models;
    using Cyravex.Base.Prism.SelectionTool.Commands.Business;
    using Cyravex.Base.SelectionTool.Globalization;
    using Cyravex.Business.ProductDefinition.Model;
    using Cyravex.Business.ProductDefinition.Model.Graphics;
    using Cyravex.Business.SelectionTool.Helper;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Collections.Generic;
    using Cyravex.Windows.Prism;

    /// <summary>
    /// A view model of information of selected article.
    /// </summary>
    public class ArticleInformationViewModel : ViewModelBase
    {
        #region Constants

        /// <summary>
        /// Identifier for localized text for a price on request.
        /// </summary>
        private const string PrizeOnRequest = "Order.MasterView.PrizeOnRequest";

        /// <summary>
        /// An identifier for a message to notify user, that the price for an article is not available.
        /// </summary>
        private const string PriceNotFound = "Order.MasterView.PriceNotFound";

        #endregion

        #region  Fields

        #region "Private fields"

        /// <summary>
        /// The proposed count of objects in the order.
        /// </summary>
        private int _articleProposedOrderQuantity;

        /// <summary>
        /// The Article-selector model.
        /// </summary>
        private ArticleSelectorModel _articleSelectorModel;

        /// <summary>
        /// The commercial data.
        /// </summary>
        private CommercialData _commercialData;

        /// <summary>
        /// The current catalog-item.
        /// </summary>
        private CatalogItem _currentCatalogItem;

        /// <summary>
        /// The content of the current graphic.
        /// </summary>
        private string _graphicContent;

        /// <summary>
        /// The graphic-presenter for the current catalog-item.
        /// </summary>
        private IGraphicPresenterArea _graphicPresenter;

        /// <summary>
        /// The product service.
        /// </summary>
        private readonly IProductService _productService;

        #endregion
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ArticleInformationViewModel"/> class.
        /// </summary>
        /// <param name="articleSelectorModel">The article-selector model.</param>
        public ArticleInformationViewModel(ArticleSelectorModel articleSelectorModel)
        {
            // Initialize local fields.
            _articleSelectorModel = articleSelectorModel;

            // Register event, if the current article changed.
            _articleSelectorModel.CurrentArticleChanged += OnCurrentArticleChanged;

            // Register event, if the culture changed.
            _articleSelectorModel.MetaInfos.LocalAppComponent.CultureChanged += OnCultureChanged;

            // Register event, if the user Information changed in Mall.
            _articleSelectorModel.MetaInfos.CommercialService.MallConnectionChanged += OnMallConnectionChanged;

            // Create product service.
            _productService = ServiceLocation.ServiceLocator.Current.GetInstance<IProductService>();

            // Register commands.
            RegistCommands();
        }

        #region Properties

        /// <summary>
        /// Gets the article currency.
        /// </summary>
        public string ArticleCurrency
        {
            get
            {
                return this._articleSelectorModel?.MetaInfos?.Currency;
            }
        }

        /// <summary>
        /// Gets the article number.
        /// </summary>
        public string ArticleNumber
        {
            get
            {
                if (this._currentCatalogItem != null
                && this._currentCatalogItem.IsArticle)
                {
                    return this._currentCatalogItem.Mlfb;
                }

                return null;
            }
        }

        /// <summary>
        ///  Gets or sets the article price.
        /// </summary>
        public double? ArticlePrice
        {
            get
            {
                // If the price is not shown, return null.
                if (!this.ShowPrice
                   || this._currentCatalogItem == null
                   || !this._currentCatalogItem.IsArticle
                   || this._articleSelectorModel == null)
                {
                    return null;
                }

                // An edited price takes precedence over the shop price. When it exists, no request
                // for commercial data is made, so the cached commercial data may still belong to
                // an earlier article.
                if (this._articleSelectorModel.MetaInfos.GetEditPrice != null)
                {
                    // Try to receive an edited price.
                    double? editPrice = this._articleSelectorModel.MetaInfos.GetEditPrice(
                        this._articleSelectorModel.CurrentDevice,
                        this._currentCatalogItem);

                    // If an edited price is available, use this price.
                    if (editPrice != null)
                    {
                        return editPrice;
                    }
                }

                // Get commercialData.
                if (this._commercialData?.Mlfb != this._currentCatalogItem.Mlfb)
                {
                    // Clearing the cached data first makes ArticlePrice and
                    // ArticlePriceDisplayText return null until OnPriceReceived stores the reply.
                    // A stale price from the previous article is therefore never shown for the new
                    // one.
                    this._commercialData = null;

                    // Get the commercial data from mall, if the article changed or is not stored.
                    // This is an async process. The commercialData will be avialable some time later.
                    this._articleSelectorModel.MetaInfos.CommercialService.GetCommercialDataAsync(
                        new List<string>
                        {
                            this._currentCatalogItem.Mlfb
                        },
                        this.OnPriceReceived,
                        this._articleSelectorModel.MetaInfos.GetArticleSelectorContext(
                            this._articleSelectorModel.CurrentCatalogDeviceType));
                }

                // This is null on the first read after an article change. Its value arrives later
                // through OnPriceReceived, and the view reads it again after that callback raises
                // its change notifications.
                return this._commercialData?.Price;
            }

            set
            {
                // If the price is not shown, return.
                if (!this.ShowPrice
                   || this._currentCatalogItem == null
                   || !this._currentCatalogItem.IsArticle
                   || this._articleSelectorModel == null)
                {
                    return;
                }

                // If the values are equal, do nothing.
                if (Equals(value, this.ArticlePrice))
                {
                    // Setting the value already shown does nothing. No edit-price call is made and
                    // no notifications are raised.
                    return;
                }

                // Inform the edit-price service about a change.
                this._articleSelectorModel.MetaInfos.SetEditPrice?.Invoke(
                    this._articleSelectorModel.CurrentDevice,
                    this._currentCatalogItem,
                    value);

                // Inform about reset of the prize.
                this._articleSelectorModel.RaisePriceChanged(this._currentCatalogItem);

                // Inform about changes.
                this.RaisePropertyChanged(nameof(this.ArticlePrice));
                this.RaisePropertyChanged(nameof(this.IsPriceDeletable));
            }
        }

        /// <summary>
        /// Called when [price received].
        /// </summary>
        /// <param name="commercialData">The commercial data.</param>
        private void OnPriceReceived(IEnumerable<CommercialData> commercialData)
        {
            // Get received commercial data.
            CommercialData received = commercialData.FirstOrDefault();

            // A reply for an article that is no longer selected is ignored.
            if (received == null || received.Mlfb != this._currentCatalogItem?.Mlfb)
            {
                return;
            }

            this._commercialData = received;

            // Update the view.
            this.RaisePropertyChanged(nameof(this.ArticlePrice));
            this.RaisePropertyChanged(nameof(this.ArticlePriceDisplayText));
            this.RaisePropertyChanged(nameof(this.PriceMode));
        }

        /// <summary>
        /// Gets the article price as formatted text.
        /// </summary>
        public string ArticlePriceDisplayText
        {
            get
            {
                // If the price is not shown, return null.
                if (!this.ShowPrice ||
                    this._currentCatalogItem == null
                    || !this._currentCatalogItem.IsArticle
                    || this._articleSelectorModel == null)
                {
                    return null;
                }

                // The commercial data is not received yet or belongs to another article.
                if (this._commercialData == null || this._commercialData.Mlfb != this._currentCatalogItem.Mlfb)
                {
                    return null;
                }

                if (this._commercialData.PriceFound == false)
                {
                    return this._articleSelectorModel.MetaInfos.TextAppComponent.GetText(PriceNotFound);
                }

                // Wenn Preis ausgeblendet oder Preis 0 wird --> Preis auf Anfrage
                if (this._commercialData.ShowPrice == false || Math.Abs(this._commercialData.Price) < double.Epsilon)
                {
                    return this._articleSelectorModel.MetaInfos.TextAppComponent.GetText(PrizeOnRequest);
                }

                // The display text is formatted from GetPrice(1) rather than from Price, and it
                // ignores any edited price that ArticlePrice would return.
                return CurrencyHelper.GetDisplayedPrize(
                    this._commercialData.Currency,
                    this._commercialData.GetPrice(1),
                    true,
                    true,
                    false);
            }
        }

        /// <summary>
        /// Gets the price mode of the article.
        /// </summary>
        public PriceMode? PriceMode
        {
            get
            {
                return this._commercialData?.PriceMode;
            }
        }

        /// <summary>
        /// Gets or sets the proposed count of objects in the order.
        /// </summary>
        public int ArticleProposedOrderQuantity
        {
            get
            {
                return this._articleProposedOrderQuantity;
            }

            set
            {
                this._articleProposedOrderQuantity = value;

                // Fire the order quantity changed method.
                this.OnPoposedOrderQuantityChanged();
            }
        }

        /// <summary>
        /// Gets the article text.
        /// </summary>
        public string ArticleText
        {
            get
            {
                if (this._currentCatalogItem == null
                    || !this._currentCatalogItem.IsArticle
                    || this._articleSelectorModel == null)
                {
                    return null;
                }

                return this._articleSelectorModel.MetaInfos.ProductService.GetIdText(
                    this._currentCatalogItem.Mlfb,
                    this._articleSelectorModel.MetaInfos.LocalAppComponent.CurrentCulture,
                    false);
            }
        }

        /// <summary>
        /// Gets the description of the article and moreover of larger parts.
        /// </summary>
        public string Description
        {
            get
            {
                if (this._currentCatalogItem == null)
                {
                    // Get the description from its family.
                    return this.GetFamilyPropertyText("ArticleSelectorDescription");
                }

                if (this._articleSelectorModel == null)
                {
                    return null;
                }

                // The identifier doubles as the value GetDescription returns when no text is
                // found. The checks below treat a result equal to the identifier as missing.
                string identifier = this._currentCatalogItem.Id;
                IProductService productService = this._articleSelectorModel.MetaInfos.ProductService;
                CultureInfo currentCulture = this._articleSelectorModel.MetaInfos.LocalAppComponent.CurrentCulture;

                // Fill the standard description.
                string articleDescription = productService.GetDescription(
                    identifier,
                    currentCulture,
                    "Description");

                // Fill the specific description (if available).
                string specificArticleDescription = productService.GetDescription(
                    identifier,
                    currentCulture,
                    "DescriptionSpecific");

                // Exit, if no description is available.
                if (articleDescription == null && specificArticleDescription == null)
                {
                    return null;
                }

                // Exit, if no valid description is available.
                if (identifier == articleDescription && identifier == specificArticleDescription)
                {
                    return null;
                }

                // Exit, if a standard-description is used for a variant.
                if (articleDescription == "Ipt." + identifier + ".Description"
                    && this._currentCatalogItem.IsArticle)
                {
                    return null;
                }

                // Return the specific description (if available).
                if (specificArticleDescription != this._currentCatalogItem.Id)
                {
                    return specificArticleDescription;
                }

                // Return standard description, if a specific description is not available.
                if (articleDescription != this._currentCatalogItem.Id)
                {
                    return articleDescription;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the description caption of the article or of its part.
        /// </summary>
        public string DescriptionCaption
        {
            get
            {
                if (this._currentCatalogItem == null)
                {
                    // Get the description from its family.
                    return this.GetFamilyPropertyText("ArticleSelectorDescriptionCaption");
                }

                // Exit, if the article is selected.
                if (this._articleSelectorModel == null || this._currentCatalogItem.IsArticle)
                {
                    return null;
                }
                
                string identifier = this._currentCatalogItem.Id;
                IProductService productService = this._articleSelectorModel.MetaInfos.ProductService;
                CultureInfo currentCulture = this._articleSelectorModel.MetaInfos.LocalAppComponent.CurrentCulture;
                
                // Fill the standard description.
                // Note: There is no need to use specific descriptions for captions.
                string articleDescription = productService.GetDescription(
                    identifier,
                    currentCulture,
                    "Description");

                // Return the description, if it differs from the identifier.
                if (articleDescription != identifier)
                {
                    return articleDescription;
                }

                // When no real description is found, the catalog item's own text serves as the
                // caption.
                return this._currentCatalogItem.Text;
            }
        }

        /// <summary>
        /// Gets the content of the current graphic.
        /// </summary>
        public string GraphicContent
        {
            get
            {
                return this._graphicContent;
            }

            private set
            {
                if (value == this._graphicContent)
                {
                    return;
                }

                this._graphicContent = value;

                // Fire the change event.
                this.RaisePropertyChanged(nameof(this.GraphicContent));
            }
        }

        /// <summary>
        /// Gets or sets the graphic-presenter of the current catalog-item.
        /// </summary>
        public IGraphicPresenterArea GraphicPresenter
        {
            get
            {
                return this._graphicPresenter;
            }

            set
            {
                this._graphicPresenter = value;

                // Fire the change event.
                this.RaisePropertyChanged(nameof(this.GraphicPresenter));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current article has description.
        /// </summary>
        public bool HasDescription
        {
            get
            {
                return !String.IsNullOrEmpty(this.Description);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current article has description-caption.
        /// </summary>
        public bool HasDescriptionCaption
        {
            get
            {
                // A caption is shown only together with a description.
                return !String.IsNullOrEmpty(this.DescriptionCaption) && this.HasDescription;
            }
        }

        /// <summary>
        /// Gets a value indicating whether to hide the amount.
        /// </summary>
        public bool HideAmount
        {
            get
            {
                return this._articleSelectorModel?.MetaInfos != null && this._articleSelectorModel.MetaInfos.HideAmount;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current catalog item is an article.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this._currentCatalogItem != null && this._currentCatalogItem.IsArticle;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the edited price can be deleted.
        /// </summary>
        public bool IsPriceDeletable
        {
            get
            {
                // Returning early here also guards the dereference below, because a read-only
                // price covers the case where no article is selected.
                if (this.IsPriceReadOnly)
                {
                    return false;
                }

                // Try to receive an edited price.
                double? editPrice = this._articleSelectorModel.MetaInfos.GetEditPrice?.Invoke(
                    this._articleSelectorModel.CurrentDevice,
                    this._currentCatalogItem);

                return editPrice != null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the price is readonly.
        /// </summary>
        public bool IsPriceReadOnly
        {
            get
            {
                // Precedence is (MetaInfos exists AND MetaInfos.IsPriceReadOnly) OR not IsEnabled.
                // Any item that is not an article therefore always makes the price read-only.
                return this._articleSelectorModel?.MetaInfos != null && this._articleSelectorModel.MetaInfos.IsPriceReadOnly || !this.IsEnabled;
            }
        }

        /// <summary>
        /// Gets the minimum proposed order quantity.
        /// </summary>
        public int MinProposedOrderQuantity
        {
            get
            {
                if (this._currentCatalogItem == null || !this._currentCatalogItem.IsArticle)
                {
                    return 0;
                }

                return OrderHelper.GetMinProposedOrderQuantityValue(
                    this._articleSelectorModel.MetaInfos.ProductService,
                    this.ArticleNumber);
            }
        }

        /// <summary>
        /// Gets the article quantity unit.
        /// </summary>
        public string QuantityUnit
        {
            get
            {
                if (this._currentCatalogItem == null || !this._currentCatalogItem.IsArticle)
                {
                    return string.Empty;
                }

                return OrderQuantityHelper.GetLocalizedQuantityUnit(
                    this.ArticleNumber,
                    this.MinProposedOrderQuantity > 1,
                    this._articleSelectorModel.MetaInfos.ProductService,
                    this._articleSelectorModel.MetaInfos.TextAppComponent);
            }
        }

        /// <summary>
        /// Gets a command to reset the price.
        /// </summary>
        public DelegateCommand ResetEditAccessoryPriceCommand { get; private set; }

        /// <summary>
        /// Gets a value indicating whether to show the commercial information or not.
        /// </summary>
        public bool ShowPrice
        {
            get
            {
                // The price is shown only while the user is signed in to the shop. Every price
                // getter and setter depends on this, and OnMallConnectionChanged re-raises them
                // when it changes.
                return this._articleSelectorModel.MetaInfos.CommercialService.IsSignedInToMall();
            }
        }

        /// <summary>
        /// Returns the family of the device e.g. "6AV6445-1AA9" for "EA720".
        /// </summary>
        /// <returns>This method can return null or empty values.</returns>
        private DeviceFamily GetDeviceFamily()
        {
            string deviceType = this._articleSelectorModel.CurrentCatalogDeviceType;

            if (deviceType == null)
            {
                return null;
            }

            return this._articleSelectorModel.MetaInfos.ProductService.GetDeviceFamily(deviceType);
        }

        /// <summary>
        /// Gets the device-family property text.
        /// </summary>
        /// <param name="propertyKey">The property key.</param>
        /// <returns>The text.</returns>
        private string GetFamilyPropertyText(string propertyKey)
        {
            DeviceFamily deviceFamily = this.GetDeviceFamily();

            if (deviceFamily == null)
            {
                return string.Empty;
            }

            var deviceFamilyText = this._articleSelectorModel.MetaInfos.ProductService.GetPropertyValueById(
                deviceFamily.Name,
                propertyKey,
                false);

            if (!deviceFamilyText.IsNull)
            {
                return this._articleSelectorModel.MetaInfos.TextAppComponent.GetText(deviceFamilyText.AsString());
            }

            return string.Empty;
        }

        #endregion

        #region Event methods
        /// <summary>
        /// Fires the culture changed event.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="cultureEventArgs">The culture event arguments.</param>
        private void OnCultureChanged(object sender, CultureEventArgs cultureEventArgs)
        {
            // A culture change re-reads all localized texts and price displays, but it does not
            // rebuild the graphic.
            this.RaisePropertiesChanged();
        }

        /// <summary>
        /// Fires when the current catalog-item changes.
        /// </summary>
        /// <param name="catalogItem">The catalog-item.</param>
        private void OnCurrentArticleChanged(CatalogItem catalogItem)
        {
            if (catalogItem == null)
            {
                return;
            }

            // A null item is ignored and the previous selection is kept. Refresh, which passes the
            // current item, therefore does nothing when no item has been selected yet.
            this._currentCatalogItem = catalogItem;

            // The order quantity is loaded from an article already on the current device that has
            // the same number. It is shown in packs where the unit allows this.
            List<Article> articles = this._articleSelectorModel.CurrentDevice.GetArticlesAllWithOrderOnly(this._articleSelectorModel.MetaInfos.SolutionGraph, false).ToList()
                .Where(item => item.Mlfb == this._currentCatalogItem.Mlfb).ToList();

            // Set proposed order quantity value for existing article..
            if (articles.Any() && this._currentCatalogItem.IsArticle)
            {
                Article article = articles.First();
                // The backing field is set directly, not through the property setter, so loading
                // an article never triggers OnPoposedOrderQuantityChanged and never changes the
                // order.
                this._articleProposedOrderQuantity = GetPackagingByOrderQuantity(
                    article.Mlfb,
                    article.ProposedOrderQuantity);
            }
            else
            {
                this._articleProposedOrderQuantity = 0;
            }

            // The graphic is rebuilt before the notifications are raised, so the GraphicPresenter
            // notification reports the new presenter.
            this.UpdateGraphicPresenter(this._currentCatalogItem.Mlfb);
            this.RaisePropertiesChanged();
        }

        /// <summary>
        /// Fires when the mall connection changed.
        /// </summary>
        private void OnMallConnectionChanged()
        {
            this.UpdatePriceProperties();
        }

        /// <summary>
        /// Fires when the prosed order quantity changed.
        /// </summary>
        private void OnPoposedOrderQuantityChanged()
        {
            // If the value is not valid, return.
            if (!this.IsEnabled || this._articleProposedOrderQuantity < 0)
            {
                return;
            }

            // Add, update or remove an article.
            Device device = this._articleSelectorModel.CurrentDevice;
            
            // Check if an article already exists for the device.
            List<Article> articles = device.GetArticlesAllWithOrderOnly(this._articleSelectorModel.MetaInfos.SolutionGraph, false).ToList()
                .Where(item => item.Mlfb == this._currentCatalogItem.Mlfb).ToList();
            
            // Add a new article.
            if (!articles.Any() && this._articleProposedOrderQuantity > 0)
            {
                CreateArticleCommand command = new CreateArticleCommand
                                                   {
                                                       ProposedOrderQuantity = GetOrderQantityByPackaging(this._currentCatalogItem.Mlfb),
                                                       Target = device,
                                                       Mlfb = this._currentCatalogItem.Mlfb,
                                                   };

                command.Execute(null);
            }
            else
            {
                // Update existing article.
                if (articles.Any() && this._articleProposedOrderQuantity > 0)
                {
                    Article article = articles.First();
                    article.ProposedOrderQuantity = this.GetOrderQantityByPackaging(article.Mlfb);
                    // The identifier count receives the quantity as entered, which may be a pack
                    // count, while the article receives single units.
                    this._articleSelectorModel.ArticleCountInIdentifier = this._articleProposedOrderQuantity;
                }

                // Remove an article.
                if (articles.Any() && this._articleProposedOrderQuantity == 0)
                {
                    RemoveArticlesCommand command = new RemoveArticlesCommand();
                    command.Articles.AddRange(articles);
                    command.Execute(null);
                }
            }
        }

        /// <summary>
        /// Convert the article-order-quantity from packaging view.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <returns>The article-order-quantity.</returns>
        private int GetOrderQantityByPackaging(string mlfb)
        {
            // Return the given value, if the article is unknown for the edited product.
            string unit = OrderHelper.GetOrderQuantityUnit(this._productService, mlfb);

            int? packagingUnit = OptimizeOrderListHelper.GetArticlePreferredPackagingUnit(this._productService, mlfb);

            // A null packaging unit compares false here, so the entered value is kept. A packaging
            // unit of 0 with unit "PK" yields a quantity of 0.
            if (packagingUnit >= 0 && unit == "PK")
            {
                // Update the value from packaging to article-unit.
                return this._articleProposedOrderQuantity * packagingUnit.Value;
            }

            // Return the given value, if anything other than packagings is used.
            return this._articleProposedOrderQuantity;
        }

        /// <summary>
        /// Convert the article-order-quantity to packaging view.
        /// </summary>
        /// <param name="mlfb">The mlfb.</param>
        /// <param name="proposedOrderQuantity">Proposed Order Quantity.</param>
        /// <returns>The packaging-quantity.</returns>
        private int GetPackagingByOrderQuantity(string mlfb, int proposedOrderQuantity)
        {
            // Return the given value, if the article is unknown for the edited product.
            string unit = OrderHelper.GetOrderQuantityUnit(this._productService, mlfb);

            int? preferredPackagingUnit = OptimizeOrderListHelper.GetArticlePreferredPackagingUnit(this._productService, mlfb);

            // The conversion applies only when the quantity divides evenly. For example, 30 with a
            // pack of 10 becomes 3, while 25 stays 25 single units.
            if (preferredPackagingUnit != null)
            {
                // A preferred packaging unit of 0 throws DivideByZeroException in the modulo.
                if (proposedOrderQuantity % preferredPackagingUnit == 0 && unit == "PK")
                {
                    return proposedOrderQuantity / preferredPackagingUnit.Value;
                }
            }

            // Return the given value, if anything other than packagings is used..
            return proposedOrderQuantity;
        }

        /// <summary>
        /// Fires on execute of the ResetEditAccessoryPriceCommand.
        /// </summary>
        private void OnResetEditAccessoryPriceCommandExecute()
        {
            // Set the price value to null to delete the overwriting.
            this.ArticlePrice = null;

            // Refresh the user interface.
            this.UpdatePriceProperties();
        }

        /// <summary>
        /// Updates all displayed values of the current catalog-item.
        /// </summary>
        private void RaisePropertiesChanged()
        {
            this.RaisePropertyChanged(nameof(this.ArticleProposedOrderQuantity));
            this.RaisePropertyChanged(nameof(this.MinProposedOrderQuantity));
            this.RaisePropertyChanged(nameof(this.QuantityUnit));
            this.RaisePropertyChanged(nameof(this.ArticleNumber));
            this.RaisePropertyChanged(nameof(this.ArticleText));
            this.RaisePropertyChanged(nameof(this.IsEnabled));
            this.RaisePropertyChanged(nameof(this.Description));
            this.RaisePropertyChanged(nameof(this.HasDescription));
            this.RaisePropertyChanged(nameof(this.DescriptionCaption));
            this.RaisePropertyChanged(nameof(this.HasDescriptionCaption));
            this.RaisePropertyChanged(nameof(this.GraphicPresenter));

            // The price properties are refreshed last. Reading ArticlePrice may start the shop
            // request for the newly selected article.
            this.UpdatePriceProperties();
        }

        /// <summary>
        /// Refresh all Data:
        /// </summary>
        public override void Refresh()
        {
            if (this._articleSelectorModel == null)
            {
                return;
            }

            // The current item is reprocessed so that the quantity, graphic and texts are loaded
            // again from the device.
            this.OnCurrentArticleChanged(this._currentCatalogItem);
        }

        #endregion


        /// <summary>
        /// Creates and registers the commands.
        /// </summary>
        private void RegistCommands()
        {
            this.ResetEditAccessoryPriceCommand = new DelegateCommand(this.OnResetEditAccessoryPriceCommandExecute);
        }

        /// <summary>
        /// Dereference the view model.
        /// </summary>
        public override void Reset()
        {
            if (this._articleSelectorModel != null)
            {
                // Deregistrate necessary events.
                this._articleSelectorModel.CurrentArticleChanged -= this.OnCurrentArticleChanged;
                this._articleSelectorModel.MetaInfos.LocalAppComponent.CultureChanged -= this.OnCultureChanged;
                this._articleSelectorModel.MetaInfos.CommercialService.MallConnectionChanged -= this.OnMallConnectionChanged;
            }

            // Reset unsubscribes the events before the model is dropped. Afterwards, properties
            // that dereference the model without a null check, such as ShowPrice, fail.
            this._articleSelectorModel = null;
            this._currentCatalogItem = null;

            if (this._graphicPresenter != null)
            {
                // The presenter is disposed because it is owned by this view model.
                this.GraphicPresenter.Dispose();
            }

            this._graphicPresenter = null;
        }

        /// <summary>
        /// Update the graphic presenter.
        /// </summary>
        /// <param name="mlfb">The MLFB.</param>
        private void UpdateGraphicPresenter(string mlfb)
        {
            // Remove the old GraphicPresenter
            if (this._graphicPresenter != null)
            {
                // The old presenter is disposed before a new one is made, so it is never left
                // undisposed. This path goes through the property, so it also raises a change
                // notification with null.
                this.GraphicPresenter.Dispose();
                this.GraphicPresenter = null;
            }

            // Remove the old graphic content.
            this.GraphicContent = null;

            if (this._articleSelectorModel?.MetaInfos == null)
            {
                return;
            }

            // Try to get the element-image from the given delegate method.
            if (this._articleSelectorModel.MetaInfos.GetGraphic != null)
            {
                string deviceTypeId = this._articleSelectorModel.CurrentDevice != null ? this._articleSelectorModel.CurrentDevice.DeviceTypeId : string.Empty;
                
                Graphic graphic = this._articleSelectorModel.MetaInfos.GetGraphic(mlfb, deviceTypeId);
                if (graphic != null)
                {
                    // A graphic from the delegate replaces the presenter entirely, and the
                    // presenter stays null.
                    this.GraphicContent = graphic.GraphicContent;
                    return;
                }
            }

            // Try to get the element-image from the graphic-presenter.
            string graphicId = null;

            // Check, if an article is currently selected.
            if (this._currentCatalogItem == null)
            {
                // Get the graphic from its family (if available).
                DeviceFamily deviceFamily = this.GetDeviceFamily();

                if (deviceFamily != null)
                {
                    // Set the new graphic by family.
                    graphicId = deviceFamily.Name;
                }
            }
            else
            {
                // Set the new graphic by article.
                graphicId = this._currentCatalogItem.Id;
            }

            // Exit, if no image-id is available.
            if (String.IsNullOrEmpty(graphicId))
            {
                return;
            }

            GraphicMetaInfos metaInfos = new GraphicMetaInfos(
                this._articleSelectorModel.MetaInfos.ProductService,
                ImageTypes.Object);

            // Create the graphic-presenter.
            this.GraphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(graphicId, metaInfos, false);
        }

        /// <summary>
        /// Updates all displayed values of the current catalog-item.
        /// </summary>
        private void UpdatePriceProperties()
        {
            this.RaisePropertyChanged(nameof(this.ShowPrice));
            this.RaisePropertyChanged(nameof(this.ArticlePrice));
            this.RaisePropertyChanged(nameof(this.ArticleCurrency));
            this.RaisePropertyChanged(nameof(this.ArticlePriceDisplayText));
            this.RaisePropertyChanged(nameof(this.PriceMode));
            this.RaisePropertyChanged(nameof(this.IsPriceReadOnly));
            this.RaisePropertyChanged(nameof(this.IsPriceDeletable));
        }
    }
}
