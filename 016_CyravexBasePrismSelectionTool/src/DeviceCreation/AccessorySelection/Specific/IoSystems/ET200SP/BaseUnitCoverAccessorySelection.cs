/*
 * Builds the accessory dialog for ET200SP base unit covers. The configuration offers an infeed or
 * bridge type and, for 15mm covers, an assembly mode of base unit or base carrier. It fills one
 * MLFB dropdown from fixed article lists chosen by accessory type, device type, type and mode. A
 * change to any of the four selectable flags re-runs SetBaseUnitSelection, which refills the
 * dropdown, and a dropdown change runs SetArticleMlfb to copy the chosen number into
 * SelectedArticle, which Result returns. FilterSelectionByContext uses options that Init creates,
 * so it can only run after Init.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Annotations;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.SelectionEngine.Options;
using Cyravex.Base.SelectionEngine.Options.Article;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.ExGroup;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Collections;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;
using Cyravex.Shared.Units;
using ArticleOption = Cyravex.Base.SelectionEngine.Options.Article.ArticleOption;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP
{
    /// <summary>
    /// Ties the base unit cover configuration and its page referer into the generic accessory
    /// selection flow; the overrides decide what is persisted, what is returned and how a cached
    /// choice is handled.
    /// </summary>
    internal class BaseUnitCoverAccessorySelection : AccessorySelectionMaster<BaseUnitCoverConfiguration, BaseUnitCoverPageReferer>
    {
        public BaseUnitCoverAccessorySelection(ITstServiceWrapper tstServiceWrapper, IArticle forArticle, Device device, Slot targetSlot, string accessoryType) : base(tstServiceWrapper, forArticle, device, targetSlot, accessoryType)
        {
        }

        /// <summary>
        /// The numbers 1 to 3 give each persisted option a fixed position: type first, then the
        /// base unit dropdown, then the assembly mode.
        /// </summary>
        protected override void ConfigureOptionsToPersist(BaseUnitCoverConfiguration configuration)
        {
            Persist(configuration.TypeSelection, 1);
            Persist(configuration.BaseUnitSelection, 2);
            Persist(configuration.AssemblyModeSelection, 3);
        }

        public override IEnumerable<Article> Result()
        {
            // Wraps the one article whose MLFB SetArticleMlfb last copied in as the result
            // sequence.
            return Configuration.SelectedArticle.Article.Yield();
        }

        public override AccessorySelectionContextAction ResolveActionForCachedSelection(AccessoriesSelectionItem cachedSelection)
        {
            // When Et200SpHelper judges a cached accessory set implausible for the target slot,
            // that set is not reused and the configurator opens instead; otherwise the base class
            // decides.
            if (Et200SpHelper.IsImplausibleAccessorySelection(TstServiceWrapper.ProductService, TargetSlot, cachedSelection.AccessoryMlfbs))
            {
                return AccessorySelectionContextAction.OpenConfigurator();
            }

            return base.ResolveActionForCachedSelection(cachedSelection);
        }
    }

    /// <summary>
    /// Holds the options shown on the base unit cover page and keeps the MLFB dropdown and the
    /// selected article in step with them.
    /// </summary>
    internal class BaseUnitCoverConfiguration : AccessorySelectionConfiguration
    {
        private ListOption<SelectableStringOption> _typeOptions;
        /// <summary>
        /// Computed only for the 20mm cover and false otherwise, which has no effect on other types
        /// because only BridgeMlfbs20mm reads it.
        /// </summary>
        private bool                                _hasPrecedingExLoadGroup;

        public SingleSelectionListOption<SelectableStringOption> TypeSelection { get; private set; }
        public SingleSelectionListOption<SelectableStringOption> AssemblyModeSelection { get; set; }
        public MlfbSelectionOption BaseUnitSelection { get; private set; }

        public SelectableStringOption InfeedSelection { get; private set; }
        public SelectableStringOption BridgeSelection { get; private set; }

        public SelectableStringOption BaseUnitModeSelection { get; set; }
        public SelectableStringOption BaseCarrierModeSelection { get; set; }

        public ArticleOption SelectedArticle { get; } = new ArticleOption();
        public ArticlePresentationOption ArticlePresenter { get; private set; }

        public bool CanHaveBaseCarrier { get; private set; }

        public override void Init(Device device, IArticle forArticle, [CanBeNull] Slot targetSlot, string accessoryType, ITstServiceWrapper tstServiceWrapper)
        {
            base.Init(device, forArticle, targetSlot, accessoryType, tstServiceWrapper);

            InfeedSelection = new SelectableStringOption(tstServiceWrapper.ProgramTextProvider.GetText("AccessorySelection.BaseUnitInfeed"));
            // Infeed starts selected, so the first dropdown fill uses an infeed list unless
            // FilterSelectionByContext later changes the flags.
            InfeedSelection.IsSelected.Value = true;
            BridgeSelection = new SelectableStringOption(tstServiceWrapper.ProgramTextProvider.GetText("AccessorySelection.BaseUnitNonInfeed"));

            _typeOptions = new ListOption<SelectableStringOption>
                           {
                               InfeedSelection,
                               BridgeSelection
                           };
            // The two type options become radio buttons bound to their IsSelected flags.
            TypeSelection = _typeOptions.AsRadioButtons(x => x.IsSelected);

            BaseUnitModeSelection = new SelectableStringOption(tstServiceWrapper.ProgramTextProvider.GetText("AccessorySelection.BaseUnitMode"));
            BaseCarrierModeSelection = new SelectableStringOption(tstServiceWrapper.ProgramTextProvider.GetText("AccessorySelection.BaseCarrierMode"));

            // A base carrier is possible only for the 15mm cover on device type id ET200_SP and
            // only when the article is not in the Siplus group.
            var isUnitCover15 = Device.DeviceTypeId == "ET200_SP" && accessoryType == "ET200SP_BaseUnitCover_15mm";
            var isSiPlus = tstServiceWrapper.ProductService.IsMemberOfArticleGroup(forArticle.Mlfb, "Siplus");
            var hasPreviousBaseCarrier = PreviousModuleHasBaseCarrier(device, targetSlot, tstServiceWrapper);

            CanHaveBaseCarrier = isUnitCover15 && !isSiPlus;

            ListOption<SelectableStringOption> options = new ListOption<SelectableStringOption>();

            // Base unit mode is offered only when no earlier module has a base carrier, and base
            // carrier mode whenever carriers are allowed. Example: a 15mm non-Siplus cover behind
            // a module with a base carrier gets the single option base carrier mode.
            if (CanHaveBaseCarrier & !hasPreviousBaseCarrier)
            {
                options.Add(BaseUnitModeSelection);
            }

            if (CanHaveBaseCarrier)
            {
                options.Add(BaseCarrierModeSelection);
            }

            // The mode flags are set even when no mode option is offered, because the MLFB lists
            // read them for every 15mm cover. For a Siplus 15mm cover after a base carrier,
            // BaseCarrierMode is selected without being shown, so the dropdown gets the single
            // empty entry.
            if (!hasPreviousBaseCarrier)
            {
                BaseUnitModeSelection.IsSelected.Value = true;
            }
            else
            {
                BaseCarrierModeSelection.IsSelected.Value = true;
            }

            AssemblyModeSelection = options.AsRadioButtons(x => x.IsSelected, string.Empty);

            if (targetSlot != null)
            {
                var previousModuleSlot = targetSlot.GetPredecessorSlot(tstServiceWrapper.SolutionGraph, true);
                // Only the slot directly before the target is inspected, and SingleOrDefault
                // throws if that slot holds more than one Module.
                var moduleBeforeCurrentTarget = previousModuleSlot.GetArticlesAll(tstServiceWrapper.SolutionGraph).OfType<Module>().SingleOrDefault();

                // Behind a module in the ValveTerminal group the infeed/bridge choice is hidden,
                // but its current value still decides which list fills the dropdown.
                if (moduleBeforeCurrentTarget != null && tstServiceWrapper.ProductService.GetArticleGroupNames(moduleBeforeCurrentTarget.Mlfb).Contains("ValveTerminal"))
                {
                    TypeSelection.IsVisible = false;
                }
            }

            BaseUnitSelection = new MlfbSelectionOption(tstServiceWrapper);

            if (accessoryType == "ET200SP_BaseUnitCover_20mm")
            {
                _hasPrecedingExLoadGroup = ExGroupHelper.HasPrecedingExLoadGroup(targetSlot, tstServiceWrapper.ProductService, tstServiceWrapper.SolutionGraph);
            }


            // The first fill happens before the handlers below are attached, so none of them runs
            // during it.
            SetBaseUnitSelection();

            // Each of the four flags refills the dropdown when it changes, including when
            // FilterSelectionByContext sets them.
            InfeedSelection.IsSelected.PropertyChanged += (sender, args) => SetBaseUnitSelection();
            BridgeSelection.IsSelected.PropertyChanged += (sender, args) => SetBaseUnitSelection();
            BaseUnitModeSelection.IsSelected.PropertyChanged += (sender, args) => SetBaseUnitSelection();
            BaseCarrierModeSelection.IsSelected.PropertyChanged += (sender, args) => SetBaseUnitSelection();

            BaseUnitSelection.PropertyChanged += (s, e) => SetArticleMlfb();

            // The dropdown handler is attached after the first fill, so the article is seeded
            // explicitly here.
            SetArticleMlfb();

            // Created last, once SelectedArticle holds its first MLFB if one was selected.
            ArticlePresenter = SelectedArticle.PresentAs();
        }

        private void SetBaseUnitSelection()
        {
            // Replaces the dropdown's candidates with the list for the current type, mode,
            // accessory type and device type.
            BaseUnitSelection.ChangeMlfbSelection(BaseUnitMlfbs(), false);

            // Both DisplayName values are text keys. The dropdown gets the infeed or bridge info,
            // and TypeSelection shows the base carrier info only in base carrier mode and an empty
            // key otherwise.
            var baseUnitInfo = InfeedSelection.IsSelected.Value ? "AccessorySelection.BaseUnitInfeed.Info" : "AccessorySelection.BaseUnitNonInfeed.Info";
            BaseUnitSelection.DisplayName = baseUnitInfo;

            var infoKey = BaseCarrierModeSelection.IsSelected.Value ? "AccessorySelection.BaseCarrierMode.Info" : string.Empty;
            TypeSelection.DisplayName = infoKey;
        }

        private IEnumerable<string> BaseUnitMlfbs()
        {
            // Infeed not selected counts as bridge, which also covers the case where both flags
            // are false.
            if (!InfeedSelection.IsSelected)
            {
                return BridgeMlfbs();
            }

            return InfeedMlfbs();
        }

        private IEnumerable<string> InfeedMlfbs()
        {
            // For a 15mm cover, base unit mode gives the real list and base carrier mode gives one
            // empty entry rather than none. If neither mode is selected, the 30mm checks below do
            // not match and the result is empty.
            if (AccessoryType == "ET200SP_BaseUnitCover_15mm")
            {

                if (BaseUnitModeSelection.IsSelected)
                {
                    return InfeedMlfbs15mm();
                }

                if (BaseCarrierModeSelection.IsSelected)
                {
                    return new[] { "" };
                }
            }
            // The 30mm lists differ by DeviceType, and any other device type falls through to the
            // empty result.
            if (AccessoryType == "ET200SP_BaseUnitCover_30mm" && DeviceType == "ET200_SP")
            {
                return InfeedMlfbs30mmEt200Sp();
            }

            if (AccessoryType == "ET200SP_BaseUnitCover_30mm" && DeviceType == "ET200_SP_HA")
            {
                return InfeedMlfbs30mmEt200SpHa();
            }

            // No infeed list exists for 20mm covers, so a 20mm cover left on infeed gets an empty
            // dropdown.
            return [];
        }

        private IEnumerable<string> BridgeMlfbs()
        {
            if (AccessoryType == "ET200SP_BaseUnitCover_15mm")
            {
                if (BaseUnitModeSelection.IsSelected)
                {
                    return BridgeMlfbs15mm();
                }

                if (BaseCarrierModeSelection.IsSelected)
                {
                    return new[] { "" };
                }
            }

            // Which 20mm list is returned depends on _hasPrecedingExLoadGroup, which is set in
            // Init.
            if (AccessoryType == "ET200SP_BaseUnitCover_20mm")
            {
                return BridgeMlfbs20mm();
            }

            if (AccessoryType == "ET200SP_BaseUnitCover_30mm" && DeviceType == "ET200_SP")
            {
                return BridgeMlfbs30mmEt200Sp();
            }

            if (AccessoryType == "ET200SP_BaseUnitCover_30mm" && DeviceType == "ET200_SP_HA")
            {
                return BridgeMlfbs30mmEt200SpHa();
            }

            return [];
        }

        private void SetArticleMlfb()
        {
            // A null or empty selection leaves SelectedArticle at its previous MLFB, and Result
            // still returns that article.
            if (string.IsNullOrEmpty(BaseUnitSelection.SelectedMlfb))
            {
                return;
            }

            SelectedArticle.Mlfb.Value = BaseUnitSelection.SelectedMlfb;
        }

        internal override void FilterSelectionByContext()
        {
            base.FilterSelectionByContext();

            // Directly after the interface module only infeed is allowed: bridge is hidden and
            // both flags are set explicitly, and each setting refills the dropdown. The early
            // return means the 20mm rule below is not applied to that slot.
            if (Et200SpHelper.IsFirstSlotAfterIm(TargetSlot))
            {
                BridgeSelection.IsVisible = false;
                InfeedSelection.IsSelected.Value = true;
                BridgeSelection.IsSelected.Value = false;
                return;
            }

            // Anywhere else a 20mm cover is bridge only, which matches BaseUnitMlfbs having no
            // 20mm infeed list.
            if (AccessoryType == "ET200SP_BaseUnitCover_20mm")
            {
                InfeedSelection.IsVisible = false;
                InfeedSelection.IsSelected.Value = false;
                BridgeSelection.IsSelected.Value = true;
            }
        }

        private static bool PreviousModuleHasBaseCarrier(Device device, Slot slot, ITstServiceWrapper tstServiceWrapper)
        {
            // Without a slot there is nothing to compare against, so no base carrier is assumed.
            if (slot == null)
            {
                return false;
            }

            // Walks all plugged articles in the order the solution graph returns them and stops at
            // the first one whose incoming slot is the target slot, so every module before it
            // counts and not only the neighbour. If no article sits in that slot, all plugged
            // articles are checked.
            var accessoriesOfPreviousModule = device.GetArticlesAllPluggedInRacks(tstServiceWrapper.SolutionGraph)
                                                    .TakeWhile(m => m.GetSlotIncoming(tstServiceWrapper.SolutionGraph) != slot)
                                                    .SelectMany(m => m.GetAccessories(tstServiceWrapper.SolutionGraph));

            var hasPreviousBaseCarrier = accessoriesOfPreviousModule.Any(a => IsBaseCarrier(tstServiceWrapper, a));
            return hasPreviousBaseCarrier;
        }

        private static bool IsBaseCarrier(ITstServiceWrapper tstServiceWrapper, Accessory a)
        {
            // An accessory counts as a base carrier when its BuType property equals the string
            // value BaseCarrier.
            return tstServiceWrapper.ProductService.GetArticlePropertyValue(a.Mlfb, "BuType") == "BaseCarrier".As(Unit.String);
        }

        /// <summary>
        /// Fixed candidate lists, each a lazy iterator passed to ChangeMlfbSelection in this order.
        /// </summary>
        private static IEnumerable<string> InfeedMlfbs15mm()
        {
            yield return "6ES7193-6BP00-0DA0";
            yield return "6ES7193-6BP00-0DA1";
            yield return "6ES7193-6BP20-0DA0";
            yield return "6ES7193-6BP40-0DA1";
            yield return "6ES7193-6UP00-0DP1";
            yield return "6ES7193-6UP00-0DP2";
        }

        private IEnumerable<string> InfeedMlfbs30mmEt200Sp()
        {
            yield return "3RK1908-0AP00-0AP0";
            yield return "3RK1908-0AP00-0BP0";
            yield return "3RK1908-0AP00-0GP0";
            yield return "3RK1908-0AP00-0KP0";
        }

        private IEnumerable<string> InfeedMlfbs30mmEt200SpHa()
        {
            yield return "3RK1908-0AP00-0AH0";
            yield return "3RK1908-0AP00-0BH0";
        }

        private IEnumerable<string> BridgeMlfbs15mm()
        {
            yield return "6ES7193-6BP00-0BA0";
            yield return "6ES7193-6BP00-0BA1";
            yield return "6ES7193-6BP20-0BA0";
            yield return "6ES7193-6BP40-0BA1";
            yield return "6ES7193-6UP00-0BP1";
            yield return "6ES7193-6UP00-0BP2";
        }

        private IEnumerable<string> BridgeMlfbs20mm()
        {
            // After an Ex load group the bridge choice narrows to one article, the same one that
            // ExElectronicModuleConfiguration offers.
            if (_hasPrecedingExLoadGroup)
            {
                yield return "6DL1193-6BP00-0BX1";
            }
            else
            {
                yield return "6ES7193-6BP20-0BB0";
                yield return "6ES7193-6BP20-0BB1";
                yield return "6ES7193-6BP00-0BD0";
                yield return "6ES7193-6BP20-0BF0";
                yield return "6ES7193-6BN00-0NE0";
            }
        }

        private IEnumerable<string> BridgeMlfbs30mmEt200Sp()
        {
            yield return "3RK1908-0AP00-0CP0";
            yield return "3RK1908-0AP00-0DP0";
            yield return "3RK1908-0AP00-0HP0";
            yield return "3RK1908-0AP00-0JP0";
        }

        /// <summary>
        /// The HA variants, used when DeviceType is ET200_SP_HA.
        /// </summary>
        private IEnumerable<string> BridgeMlfbs30mmEt200SpHa()
        {
            yield return "3RK1908-0AP00-0CH0";
            yield return "3RK1908-0AP00-0DH0";
        }
    }
}
