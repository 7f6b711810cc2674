/*
 * Bundles seven services used by the WLAN distance configurator into one object, so a consumer can
 * receive them all through a single parameter. Each service is assigned once in the constructor
 * and exposed through a get-only property, so the set cannot change after construction.
 * GetIntPropertyValue is the only behavior: it reads an article property through ProductService
 * and converts the result to an int.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Services;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects
{
    public class WlanDistanceConfiguratorMetaInfos
    {
        /// <summary>
        /// No argument is checked for null; a null service is accepted here and fails only when
        /// code later calls through its property.
        /// </summary>
        public WlanDistanceConfiguratorMetaInfos(ISolutionGraph solutionGraph,
                                                 IProductService productService,
                                                 ILocaleAppComponent localeAppComponent,
                                                 IDialogService dialogService,
                                                 IConfiguration configuration,
                                                 IPrintManager printManager,
                                                 IProductSpecificService productSpecificService)
        {
            DialogService = dialogService;
            PrintManager = printManager;
            ProductSpecificService = productSpecificService;
            Configuration = configuration;
            SolutionGraph = solutionGraph;
            ProductService = productService;
            LocaleAppComponent = localeAppComponent;
        }
        public IConfiguration Configuration { get; }
        public IDialogService DialogService { get; }
        public ILocaleAppComponent LocaleAppComponent { get; }
        public IPrintManager PrintManager { get; }
        public IProductSpecificService ProductSpecificService { get; }
        public IProductService ProductService { get; }
        public ISolutionGraph SolutionGraph { get; }
        /// <summary>
        /// Looks up propertyName on the article given by mlfb and converts the returned value with
        /// AsInt. It depends on ProductService, so the constructor must have received a non-null
        /// product service.
        /// </summary>
        public int GetIntPropertyValue(string mlfb, string propertyName) => ProductService.GetArticlePropertyValue(mlfb, propertyName).AsInt();
    }
}
