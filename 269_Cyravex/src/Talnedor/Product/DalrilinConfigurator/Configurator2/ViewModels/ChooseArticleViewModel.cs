/*
 * Configures the shared article chooser for main modules. It always uses the fixed slot name Main,
 * and takes its filters and selectable article numbers from the manager's main-module queries.
 */
using ConfiguratorTextIds = Cyravex.Talnedor.Product.DalrilinConfigurator.Core.TextIds;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.ViewModels
{
    internal class ChooseArticleViewModel : ChooseArticleViewModelBase
    {
        public ChooseArticleViewModel(
            IPopupService popupService,
            IProductService productService,
            ILocaleAppComponent locale,
            IManager manager,
            IUserSelectionService userSelectionService,
            ITextProvider<string> textProvider,
            IDialogService dialogService,
            ICommercialService commercialService,
            ITechnicalCompareService technicalCompareService
        )
            : base("Main", popupService, productService, locale, manager, userSelectionService, textProvider, dialogService, commercialService, technicalCompareService)
        { }

        /// <summary>
        /// As in the accessory chooser, nameof supplies the name MainArticleSelectionTitle as the
        /// title id string.
        /// </summary>
        public override string TitleTextId { get; } = nameof(ConfiguratorTextIds.MainArticleSelectionTitle);

        protected override IEnumerable<FilterDefinition> GetFilters()
        {
            return Manager.GetMainModuleFilters();
        }

        /// <summary>
        /// The slot name parameter is ignored. Main modules come from GetSelectableMainModules
        /// without a slot, whatever slot the base class passes in.
        /// </summary>
        protected override IEnumerable<string> GetSelectableArticles(string slotName)
        {
            return Manager.GetSelectableMainModules();
        }
    }
}
