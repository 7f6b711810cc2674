using System;
using System.Globalization;
using System.Linq;

using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Business.ProductDefinition.Model.Graphics;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Messaging;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ValueObjects
{
    /// <summary>
    /// Meta information for <see cref="Models.ArticleSelectorModel"/>.
    /// </summary>
    public class ArticleSelectorMetaInfos
    {
        /// <summary>
        /// Gets or sets the get context action.
        /// </summary>
        /// <value>The get context action.</value>
        public Func<string, object> GetArticleSelectorContext { get; set; }

        /// <summary>
        /// Gets or sets a function which calculates the localized text for an article with <see cref="Device"/>.
        /// </summary>
        /// <value>Function to calculate the article text.</value>
        public Func<string, CultureInfo, Device, string> GetArticleText { get; set; }

        /// <summary>
        /// Gets or sets the get edit price.
        /// </summary>
        /// <value>The get edit price.</value>
        public Func<Device, CatalogItem, double?> GetEditPrice { get; set; }

        /// <summary>
        /// Gets or sets the get graphic.
        /// </summary>
        /// <value>The get graphic.</value>
        public Func<string, string, Graphic> GetGraphic { get; set; }

        /// <summary>
        /// Gets or sets the set edit price.
        /// </summary>
        /// <value>The set edit price.</value>
        public Action<Device, CatalogItem, double?> SetEditPrice { get; set; }

        /// <summary>
        /// Gets or sets the service to track changes.
        /// </summary>
        /// <value>An instance of a <see cref="IChangeTrackingService"/> implementation.</value>
        public IChangeTrackingService ChangeTracking { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="ICommercialService"/>.
        /// </summary>
        /// <value>The <see cref="ICommercialService"/>.</value>
        public ICommercialService CommercialService { get; set; }

        /// <summary>
        /// Currency to use (used in combination with hide summary).
        /// </summary>
        /// <value>Currency.</value>
        public string Currency
        {
            // A null or empty currency always reads as DefaultCurrency, so callers never get an
            // empty value.
            get { return this.currency ?? DefaultCurrency; }
            set { this.currency = string.IsNullOrEmpty(value) ? DefaultCurrency : value; }
        }

        /// <summary>
        /// Current device.
        /// </summary>
        /// <value>Current device.</value>
        public Device CurrentDevice { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the amount column/edit is hidden.
        /// </summary>
        /// <value><see langword="true" /> if amount is hidden, otherwise <see langword="false" />.</value>
        public bool HideAmount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether hide the summary.
        /// </summary>
        /// <value><c>true</c> if hide the summary; otherwise, <c>false</c>.</value>
        public bool HideSummary { get; set; }

        /// <summary>
        /// Gets or sets whether the price field is read only.
        /// </summary>
        /// <value>Read only flag for the price field.</value>
        public bool IsPriceReadOnly { get; set; }

        /// <summary>
        /// Local app component.
        /// </summary>
        /// <value>Component.</value>
        public ILocaleAppComponent LocalAppComponent { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IMessenger"/> implementation.
        /// </summary>
        /// <value>The <see cref="IMessenger"/> implementation to use.</value>
        public IMessenger Messenger { get; set; }

        /// <summary>
        /// Gets or sets the authoring navigation height.
        /// </summary>
        /// <value>The authoring navigation height.</value>
        public string NavigationHeight { get; set; }

        /// <summary>
        /// Product service.
        /// </summary>
        /// <value>Service.</value>
        public IProductService ProductService { get; set; }

        /// <summary>
        /// Product group.
        /// </summary>
        /// <value>Service.</value>
        public IGroupService GroupService { get; set; }

        /// <summary>
        /// Read article and accessory selection and additional parameters from the device or not.
        /// </summary>
        /// <value><see langword="true" /> if all articles and its properties are read from selection, otherwise <see langword="false" />.</value>
        public bool ReadProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to [show order list button].
        /// </summary>
        /// <value><c>true</c> if [show order list button]; otherwise, <c>false</c>.</value>
        public bool ShowOrderListButton { get; set; }

        /// <summary>
        /// Display article as unit of measure (/Y93).
        /// </summary>
        /// <value><see langword="true" /> if the units are shown, otherwise <see langword="false" />.</value>
        public bool ShowZero { get; set; }

        /// <summary>
        /// Gets or sets the solution graph.
        /// </summary>
        /// <value>Solution graph.</value>
        public ISolutionGraph SolutionGraph { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IStateMachineClientApplication"/> implementation to interact with the
        /// the selection tool state machine.
        /// </summary>
        /// <value>A <see cref="IStateMachineClientApplication"/> implementation instance.</value>
        public IStateMachineClientApplication StateMachineClientApplication { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IStateMachineClientBusiness"/> implementation to interact with the
        /// the selection tool state machine.
        /// </summary>
        /// <value>A <see cref="IStateMachineClientBusiness"/> implementation instance.</value>
        public IStateMachineClientBusiness StateMachineClientBusiness { get; set; }

        /// <summary>
        /// Gets or sets the authoring summary height.
        /// </summary>
        /// <value>The authoring summary height.</value>
        public string SummaryHeight { get; set; }

        /// <summary>
        /// Gets or sets the authoring summary minimum height.
        /// </summary>
        /// <value>The authoring summary minimum height.</value>
        public string SummaryMinHeight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if caching should be enabled for the <see cref="Models.ArticleSelectorModel"/> meta informations.
        /// </summary>
        /// <value><see langword="true" /> if caching is enabled, otherwise <see langword="false" />.</value>
        public bool UseCaching { get; set; } = true;

        /// <summary>
        /// Text component.
        /// </summary>
        /// <value>Component.</value>
        public ITextAppComponent TextAppComponent { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether the currency set in <see cref="Currency">Currency</see> is valid or if
        /// the user has been informed that it is not.
        /// </summary>
        /// <value><see langword="true"/> if the invalid currency popup was shown, otherwise <see langword="false"/>.</value>
        public bool WithInvalidCurrency { get; set; }

        /// <summary>
        /// Raises the article price changed event.
        /// </summary>
        /// <param name="device">Selected device.</param>
        /// <param name="mlfb">Current mlfb.</param>
        /// <param name="newPrice">Current price.</param>
        public void RaiseArticlePriceChanged(Device device, string mlfb, double? newPrice)
        {
            // No handler attached means no call; Reset removes every subscriber.
            ArticlePriceChanged?.Invoke(device, mlfb, newPrice);
        }

        /// <summary>
        /// Resets this instance to its default state.
        /// </summary>
        public void Reset()
        {
            // Setting the event to null drops all subscribers at once. Owners of the instance are
            // expected to call this so that handlers do not outlive it.
            ArticlePriceChanged = null;
        }

        /// <summary>
        /// Occurs when the price of an article changed.
        /// </summary>
        public event Action<Device, string, double?> ArticlePriceChanged;

        private const string DefaultCurrency = "EUR";
        private string currency;
    }
}
