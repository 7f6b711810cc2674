/*
 * Groups the services that user-selection setup for this configurator needs into one object, so
 * they can be passed as a single argument. The constructor takes each service once and stores it
 * in a matching get-only property. The set of services therefore cannot change after construction.
 * Callers read the services straight from the properties.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection
{
    internal class UserSelectionInitializationServices
    {
        /// <summary>
        /// Each argument is stored as given with no checks, so a null passed here comes back out of
        /// its property.
        /// </summary>
        public UserSelectionInitializationServices(IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService,
                              ITextAppComponent textAppComponent, ICommercialService commercialService, IInfoWaitingPopUpService infoWaitingPopUpService, ILocaleAppComponent localeAppComponent,
                              IDialogService dialogService, IProductService productService, LoadFeederProvider loadFeederProvider)
        {
            UserSelectionService = userSelectionService;
            ChangeTrackingService = changeTrackingService;
            TextAppComponent = textAppComponent;
            CommercialService = commercialService;
            InfoWaitingPopUpService = infoWaitingPopUpService;
            LocaleAppComponent = localeAppComponent;
            DialogService = dialogService;
            ProductService = productService;
            LoadFeederProvider = loadFeederProvider;
        }

        /// <summary>
        /// Every property is get-only and set only in the constructor.
        /// </summary>
        public IUserSelectionService UserSelectionService { get; }
        public IChangeTrackingService ChangeTrackingService { get; }
        public ITextAppComponent TextAppComponent { get; }
        public ICommercialService CommercialService { get; }
        public IInfoWaitingPopUpService InfoWaitingPopUpService { get; }
        public ILocaleAppComponent LocaleAppComponent { get; }
        public IDialogService DialogService { get; }
        public IProductService ProductService { get; }
        /// <summary>
        /// Unlike the other properties, this one holds a concrete class rather than an interface.
        /// </summary>
        public LoadFeederProvider LoadFeederProvider { get; }
    }
}
