/*
 * Holds the services one assistant run needs. All of them are handed in through the constructor
 * except the group service and the selectivity module manager, which have public setters and stay
 * null until assigned. It also offers a shortcut for reading a boolean article property.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    class ServiceWrapper : ServiceWrapperBase
    {
        /// <summary>
        /// Besides this class's read-only properties, the constructor also sets inherited members:
        /// the text component, popup service and product service.
        /// </summary>
        public ServiceWrapper(Device device, AssistantMode assistantMode, IPopupService popupService,
            IProductService productService, ITextAppComponent textAppComponent,
            IDc24VoltCalculationService dc24VoltCalculationService, ITextProvider<string> textProvider,
            IPsuAssistantHelper psuAssistantHelper, IStructuredContextService structuredContextService, IDialogService dialogService,
            IConfiguration configuration, IPrintManager printManager, IInfoWaitingPopUpService infoWaitingPopUpService, ICommercialService commercialService, IDc48VoltCalculationService dc48VoltCalculationService)
        {
            TextAppComponent = textAppComponent;
            CurrentDevice = device;
            AssistantMode = assistantMode;
            Dc24VoltCalculationService = dc24VoltCalculationService;
            PopupService = popupService;
            ProductService = productService;
            TextProvider = textProvider;
            PsuAssistantHelper = psuAssistantHelper;
            StructuredContextService = structuredContextService;
            DialogService = dialogService;
            Configuration = configuration;
            PrintManager = printManager;
            InfoWaitingPopUpService = infoWaitingPopUpService;
            CommercialService = commercialService;
            Dc48VoltCalculationService = dc48VoltCalculationService;
        }

        /// <summary>
        /// These get-only properties are fixed at construction.
        /// </summary>
        public AssistantMode AssistantMode { get; }
        public Device CurrentDevice { get; }
        public IDc24VoltCalculationService Dc24VoltCalculationService { get; }
        public IDc48VoltCalculationService Dc48VoltCalculationService { get; }
        /// <summary>
        /// Not set by the constructor, so a caller must assign it before use.
        /// </summary>
        public IGroupService GroupService { get; set; }
        public IPsuAssistantHelper PsuAssistantHelper { get; }
        /// <summary>
        /// Not set by the constructor; it stays null until a caller assigns it, so any code that
        /// looks up selectivity modules needs it set first.
        /// </summary>
        public ISelectivityModuleManager SelectivityModuleManager { get; set; }
        public IStructuredContextService StructuredContextService { get; }
        public IDialogService DialogService { get; }
        public IConfiguration Configuration { get; }
        public IPrintManager PrintManager { get; }
        public IInfoWaitingPopUpService InfoWaitingPopUpService { get; }
        public ICommercialService CommercialService { get; }
        public ITextProvider<string> TextProvider { get; }

        /// <summary>
        /// Reads the named property of the article through ProductService and converts it with
        /// AsBool, passing mlfb as the article number.
        /// </summary>
        public bool GetBoolPropertyValue(string mlfb, string propertyName)
        {
            return ProductService.GetArticlePropertyValue(mlfb, propertyName).AsBool();
        }
    }
}
