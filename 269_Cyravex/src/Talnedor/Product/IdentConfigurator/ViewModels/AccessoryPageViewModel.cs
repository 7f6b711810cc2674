/*
 * View model for the accessory page. It passes the core's page named AccessoryPage, a configurator
 * key and an icon folder path to its base class. Each public property is marked with an attribute
 * that names an option or a row list, either for an article list or for a text option with a
 * display type. None of these properties is assigned in this class, and all have public setters.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.ViewModels
{
    public class AccessoryPageViewModel : IdentPageViewModel
    {
        /// <summary>
        /// GetPage is called on core before the base constructor runs, so a null core throws here.
        /// </summary>
        public AccessoryPageViewModel(IUserSelectionConfiguratorCore core)
            : base(core, core.GetPage("AccessoryPage"), "CodeReaderConfigurator", @"/Tst.Product;component/IdentConfigurator/Views/Icons/")
        {
        }

        [IdentArticleListOption("CableRows")]
        public ArticleListViewModel CableList { get; set; }

        [IdentArticleListOption("DiDoCableRows")]
        public ArticleListViewModel DiDoCableList { get; set; }

        /// <summary>
        /// The attribute name and the property name differ in spelling; any lookup by name must use
        /// the attribute's string. The option is shown as a warning label.
        /// </summary>
        [UserSelectionTextOption("FiltersLensCoverConflict", OptionStringDisplayTypes.WarningLabel)]
        public TextOptionViewModel FilteLensCoverConflictOption { get; set; }

        [IdentArticleListOption("GeneralAccessoryRows")]
        public ArticleListViewModel GeneralAccessoryList { get; set; }

        [IdentArticleListOption("LensAccessoryRows")]
        public ArticleListViewModel LensAccessoryList { get; set; }     
        
        /// <summary>
        /// The two lens cover options are drop-down lists that also accept a custom value.
        /// </summary>
        [UserSelectionTextOption("LensCoverExtender", OptionStringDisplayTypes.DropDownListWithCustomValue)]
        public TextOptionViewModel LensCoverExtenderOption { get; set; }

        [UserSelectionTextOption("LensCover", OptionStringDisplayTypes.DropDownListWithCustomValue)]
        public TextOptionViewModel LensCoverOption { get; set; }

        [IdentArticleListOption("MountingRows")]
        public ArticleListViewModel MountingList { get; set; }

        [IdentArticleListOption("PowerSupplyRows")]
        public ArticleListViewModel PowerSupplyList { get; set; }

        [IdentArticleListOption("WebInterfaceCableRows")]
        public ArticleListViewModel WebInterfaceCableList { get; set; }
    }
}
