/*
 * Backs the management page. It holds a set of text options, set from outside, plus two values
 * derived from them: the selected Article and whether the fixed node count upgrade info is shown.
 * Whenever an option changes, OnOptionChanged raises change notifications for both derived values
 * so bound views re-read them.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using TextOptionViewModel = Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels.TextOptionViewModel;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.ViewModels
{
    public class ManagementPageViewModel : PageViewModelBase
    {
        /// <summary>
        /// The page name Management is what the base uses to look this page up in the core.
        /// </summary>
        public ManagementPageViewModel(IUserSelectionConfiguratorCore core) : base(core, "Management")
        { }

        /// <summary>
        /// Returns null while no Mlfb is selected. Otherwise each read builds a new Article from
        /// the selected value.
        /// </summary>
        public Cyravex.Business.SelectionTool.Model.Article Article
        {
            get
            {
                if (!this.ManagementMlfbOption.HasValue)
                    return null;

                return new Cyravex.Business.SelectionTool.Model.Article(this.ManagementMlfbOption.SelectedValue);
            }
        }

        /// <summary>
        /// This page has no description, so the getter always returns null.
        /// </summary>
        public override string Description => null;

        [UserSelectionTextOptionAttribute("ManagementDeliveryType", OptionStringDisplayTypes.AlwaysVisible, false)]
        public TextOptionViewModel ManagementDeliveryTypeOption { get; set; }

        [UserSelectionTextOptionAttribute("ManagementMlfb", OptionStringDisplayTypes.OnlyVisibleIfTapSelectionEnabled, false)]
        public TextOptionViewModel ManagementMlfbOption { get; set; }

        [UserSelectionTextOptionAttribute("ManagementNodeCount", OptionStringDisplayTypes.OnlyVisibleIfManuallyAllowed, false)]
        public TextOptionViewModel ManagementNodeCountOption { get; set; }

        [UserSelectionTextOptionAttribute("ManagementUpgrade", OptionStringDisplayTypes.AlwaysVisible, false)]
        public TextOptionViewModel ManagementUpgradeOption { get; set; }

        [UserSelectionTextOptionAttribute("ManagementUpdateArticles", OptionStringDisplayTypes.NoValue, false)]
        public TextOptionViewModel ManagementUpdateArticlesOption { get; set; }

        [UserSelectionTextOptionAttribute("ManagementNetworkOption", OptionStringDisplayTypes.AlwaysVisible, false)]
        public TextOptionViewModel ManagementNetworkOption { get; set; }

        [UserSelectionTextOptionAttribute("OperatingSystemInfo", OptionStringDisplayTypes.AlwaysVisibleWrapTextReadOnly, false)]
        public TextOptionViewModel OperatingSystemInfoOption { get; set; }

        /// <summary>
        /// True only when an upgrade value is chosen and it equals the text id of the Update entry
        /// in ConstantLists.VersionTypes. No selection or any other version type gives false.
        /// </summary>
        public bool ShowNodeCountFixedForUpgradeInfo
        {
            get
            {
                if (!this.ManagementUpgradeOption.HasValue)
                    return false;

                var updateTextId = ConstantLists.VersionTypes["Update"].TextId;
                return this.ManagementUpgradeOption.SelectedValue == updateTextId;
            }
        }

        protected override void OnOptionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            this.RaisePropertyChanged(nameof(this.Article));
            this.RaisePropertyChanged(nameof(this.ShowNodeCountFixedForUpgradeInfo));
        }
    }
}
