/*
 * Configures the shared article chooser for accessories. The slot name supplied by the caller goes
 * unchanged to the base class. Filters and selectable article numbers come from the manager's
 * accessory queries. AccessoryGroupViewModel creates it with an empty slot name.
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
    internal class ChooseAccessoryViewModel : ChooseArticleViewModelBase
    {
        public ChooseAccessoryViewModel(
            string slotName,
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
            : base(slotName, popupService, productService, locale, manager, userSelectionService, textProvider, dialogService, commercialService, technicalCompareService)
        { }

        /// <summary>
        /// nameof yields the constant's name, the string AccessorySelectionTitle, not the
        /// constant's value, so the title is identified by that name.
        /// </summary>
        public override string TitleTextId { get; } = nameof(ConfiguratorTextIds.AccessorySelectionTitle);

        protected override IEnumerable<FilterDefinition> GetFilters()
        {
            return Manager.GetAccessoryFilters();
        }

        /// <summary>
        /// The slot name is forwarded as is to the manager, so the list of offered accessories
        /// depends on it.
        /// </summary>
        protected override IEnumerable<string> GetSelectableArticles(string slotName)
        {
            return Manager.GetSelectableAccessories(slotName);
        }
    }
}
