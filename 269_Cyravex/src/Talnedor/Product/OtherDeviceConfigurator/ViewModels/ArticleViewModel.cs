/*
 * Wraps one Article as a bindable item for editing its identifier, maker, name, order quantity and
 * safety flag. Reads try the plugin repository first and fall back to the properties logic or the
 * product service. Writes go through the properties logic, which can reject a value. Setters also
 * notify the properties that derive from the changed value, because derived getters raise nothing
 * themselves.
 */
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Windows.Prism;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.OtherDeviceConfigurator.ViewModels
{
    public class ArticleViewModel : ViewModelBase
    {
        private readonly ILocaleAppComponent _localeAppComponent;
        private readonly IProductService _productService;
        private bool _isSafetyArticle;
        private readonly PropertiesLogic _propertiesLogic;
        private readonly IPluginRepository _pluginRepository;
        /// <summary>
        /// Read once from the article's "ReadOnlyInModuleList" key, so later changes to that key
        /// are not picked up; when set, it makes both enabled flags false.
        /// </summary>
        private readonly bool _disabled;

        public ArticleViewModel(ILocaleAppComponent localeAppComponent, IProductService productService, Article article, 
            PropertiesLogic propertiesLogic, IPluginRepository pluginRepository)
        {
            _localeAppComponent = localeAppComponent;
            _productService = productService;
            Article = article;
            _propertiesLogic = propertiesLogic;
            _pluginRepository = pluginRepository;
            _disabled = article.GetKeyValueAsBool("ReadOnlyInModuleList");
        }

        public Article Article { get; }

        public bool IsSafetyArticle
        {
            get => _isSafetyArticle;
            set
            {
                // An unchanged value returns early, so no notifications are raised.
                if (_isSafetyArticle == value)
                    return;
                _isSafetyArticle = value;
                OnPropertyChanged(nameof(IsSafetyArticle));
                // Both enabled flags are computed from this flag, so they are notified here.
                OnPropertyChanged(nameof(IsSafetyEnabled));
                OnPropertyChanged(nameof(IsKnownEnabled));
            }
        }

        public bool IsSafetyEnabled => !IsSafetyArticle && !_disabled;

        /// <summary>
        /// Example: an article the product service knows is never editable here, even when it is
        /// neither a safety article nor disabled.
        /// </summary>
        public bool IsKnownEnabled => !IsKnownArticle && !IsSafetyArticle && !_disabled;

        /// <summary>
        /// Asks the product service on every read, so it follows the current Mlfb.
        /// </summary>
        public bool IsKnownArticle => _productService.IdIsArticle(Mlfb);

        public string Maker
        {
            get
            {
                var makerInfo = _pluginRepository.GetMakerInfo(Article);
                if (makerInfo != null)
                    return makerInfo.Name;
                return _propertiesLogic.GetMaker(Article.Mlfb);
            }
            set
            {
                // Known articles keep their maker, and the new value is dropped without
                // notification.
                if (IsKnownArticle)
                    return;
                // Compares against the resolved maker, which may come from the plugin.
                if (value == Maker)
                    return;
                _propertiesLogic.ChangeMaker(Article, value);
                RaisePropertyChanged(nameof(Maker));
            }
        }

        public string Mlfb
        {
            get => Article.Mlfb;
            set
            {
                // A rejected change leaves the article as it is and notifies nothing.
                if (!_propertiesLogic.TryChangeMlfb(Article, value))
                    return;
                RaisePropertyChanged(nameof(Mlfb));
                // Name, maker and known state all derive from the identifier, so they are
                // refreshed together.
                RaisePropertyChanged(nameof(Name));
                RaisePropertyChanged(nameof(Maker));
                RaisePropertyChanged(nameof(IsKnownArticle));
                RaisePropertyChanged(nameof(IsKnownEnabled));
            }
        }

        public string Name
        {
            get
            {
                var namePartFromPlugin = _pluginRepository.GetName(Article);
                if (namePartFromPlugin != null)
                {
                    return namePartFromPlugin;
                }

                // Without a plugin name, the product service's text for the current culture is
                // used.
                return _productService.GetArticleText(Mlfb, _localeAppComponent.CurrentCulture, "OtherDevice");
            }
            set
            {
                if (!_propertiesLogic.TryChangeArticleName(Article, value))
                    return;
                RaisePropertyChanged(nameof(Name));
            }
        }

        public int ProposedOrderQuantity
        {
            get => Article.ProposedOrderQuantity;
            set
            {
                if (value == Article.ProposedOrderQuantity)
                    return;
                Article.ProposedOrderQuantity = value;
                RaisePropertyChanged(nameof(ProposedOrderQuantity));
                // Name is notified too, so bindings re-read it after a quantity change.
                RaisePropertyChanged(nameof(Name));
            }
        }
    }
}
