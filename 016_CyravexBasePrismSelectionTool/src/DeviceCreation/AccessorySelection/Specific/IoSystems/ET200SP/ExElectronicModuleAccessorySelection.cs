/*
 * Offers a fixed base unit choice for Ex electronic modules. The configuration fills an MLFB
 * dropdown with one article, and each dropdown change copies the chosen MLFB into SelectedArticle,
 * which Result returns as the only article. Only the dropdown is persisted. A cached selection
 * without catalog MLFBs reopens the configurator.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection;
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Annotations;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.SelectionEngine.Options.Article;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Collections;
using ArticleOption = Cyravex.Base.SelectionEngine.Options.Article.ArticleOption;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP
{
    /// <summary>
    /// Wires the Ex electronic module configuration and its page into the generic accessory flow.
    /// </summary>
    internal class ExElectronicModuleAccessorySelection : AccessorySelectionMaster<ExElectronicModuleConfiguration, ExElectronicModulePageReferer>
    {
        public ExElectronicModuleAccessorySelection(ITstServiceWrapper tstServiceWrapper, IArticle forArticle, Device device, Slot targetSlot, string accessoryType) : base(tstServiceWrapper, forArticle, device, targetSlot, accessoryType)
        {
        }

        protected override void ConfigureOptionsToPersist(ExElectronicModuleConfiguration configuration)
        {
            Persist(configuration.ExElectronicModuleBaseUnitSelection, 1);
        }

        public override IEnumerable<Article> Result()
        {
            return Configuration.SelectedArticle.Article.Yield();
        }

        public override AccessorySelectionContextAction ResolveActionForCachedSelection(AccessoriesSelectionItem cachedSelection)
        {
            // An empty cached selection is not reused and the configurator opens instead; any
            // non-empty one is handled by the base class.
            var isEmptySelection = !cachedSelection.CatalogMlfbs.Any();

            if (isEmptySelection) // valid no ex el module set up
            {
                return AccessorySelectionContextAction.OpenConfigurator();
            }

            return base.ResolveActionForCachedSelection(cachedSelection);
        }
    }

    /// <summary>
    /// Holds the single base unit dropdown and the article it selects.
    /// </summary>
    internal class ExElectronicModuleConfiguration : AccessorySelectionConfiguration
    {
        public MlfbSelectionOption ExElectronicModuleBaseUnitSelection { get; private set; }
        public ArticleOption SelectedArticle { get; } = new ArticleOption();
        public ArticlePresentationOption ArticlePresenter { get; private set; }

        public override void Init(Device device, IArticle forArticle, [CanBeNull] Slot targetSlot, string accessoryType, ITstServiceWrapper tstServiceWrapper)
        {
            base.Init(device, forArticle, targetSlot, accessoryType, tstServiceWrapper);

            ExElectronicModuleBaseUnitSelection = new MlfbSelectionOption(tstServiceWrapper);

            // The dropdown is filled before its change handler is attached, so
            // SetArticleMlfbForElModule is called once explicitly to seed the article.
            SetBaseUnitSelection();

            ExElectronicModuleBaseUnitSelection.PropertyChanged += (_, _) => SetArticleMlfbForElModule();

            SetArticleMlfbForElModule();

            ArticlePresenter = SelectedArticle.PresentAs();
        }

        private void SetBaseUnitSelection()
        {
            ExElectronicModuleBaseUnitSelection.ChangeMlfbSelection(ElModuleBaseUnitMlfbs(), false);
            // The display name uses the same text key as the bridge variant of the base unit
            // cover.
            ExElectronicModuleBaseUnitSelection.DisplayName = "AccessorySelection.BaseUnitNonInfeed.Info";
        }

        private IEnumerable<string> ElModuleBaseUnitMlfbs()
        {
            yield return "6DL1193-6BP00-0BX1";
        }


        private void SetArticleMlfbForElModule()
        {
            // A null or empty selection keeps the previous MLFB in SelectedArticle.
            if (string.IsNullOrEmpty(ExElectronicModuleBaseUnitSelection?.SelectedMlfb))
            {
                return;
            }

            SelectedArticle.Mlfb.Value = ExElectronicModuleBaseUnitSelection?.SelectedMlfb;
        }

        /// <summary>
        /// Overrides without calling the base, so no context filtering is applied to this
        /// configuration.
        /// </summary>
        internal override void FilterSelectionByContext()
        {
            // no extra filter
        }
    }
}
