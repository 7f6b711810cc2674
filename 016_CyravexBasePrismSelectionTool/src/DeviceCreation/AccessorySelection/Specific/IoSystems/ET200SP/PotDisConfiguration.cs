/*
 * Builds the options for choosing a base unit or base carrier accessory for one module. Init
 * creates two radio groups, type (infeed or bridge) and assembly mode (base unit or base carrier).
 * It fills BaseUnitSelection with the article numbers for the current pair and wires handlers. Any
 * change in either group recomputes that list, and any change of the chosen number updates
 * SelectedArticle. FilterSelectionByContext then narrows the choice by target slot and by the
 * device's colour-code setting.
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
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;
using Cyravex.Shared.Units;
using ArticleOption = Cyravex.Base.SelectionEngine.Options.Article.ArticleOption;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP;

class PotDisConfiguration : AccessorySelectionConfiguration
{
    public SelectableStringOption BaseCarrierModeSelection { get; private set; }

    public SelectableStringOption BaseUnitModeSelection { get; private set; }

    public MlfbSelectionOption BaseUnitSelection { get; private set; }

    public MlfbSelectionOption ColorCodeLabelSelection { get; private set; }

    public ArticleOption SelectedArticle { get; } = new();

    private ListOption<SelectableStringOption> _typeOptions;

    public SingleSelectionListOption<SelectableStringOption> AssemblyModeSelection { get; private set; }

    public SingleSelectionListOption<SelectableStringOption> TypeSelection { get; private set; }

    public SelectableStringOption InfeedSelection { get; private set; }

    public SelectableStringOption BridgeSelection { get; private set; }

    public bool CanHaveBaseCarrier { get; private set; }

    public ArticlePresentationOption ArticlePresenter { get; private set; }

    public IEnumerable<string> InfeedMlfbs => new[]
    {
        "6ES7193-6UP00-0DP2",
        "6ES7193-6UP00-0DP1"
    };

    public override void Init(Device device, IArticle forArticle, [CanBeNullAttribute] Slot targetSlot, string accessoryType, ITstServiceWrapper tstServiceWrapper)
    {
        base.Init(device, forArticle, targetSlot, accessoryType, tstServiceWrapper);
        // Infeed starts selected, so the type group has a value before any handler is attached.
        InfeedSelection = new SelectableStringOption(tstServiceWrapper.ProgramTextProvider.GetText("AccessorySelection.BaseUnitInfeed"))
            {
            IsSelected = { Value = true }
        };

        BridgeSelection = new SelectableStringOption(tstServiceWrapper.ProgramTextProvider.GetText("AccessorySelection.BaseUnitNonInfeed"));

        _typeOptions = new ListOption<SelectableStringOption>("")
        {
            InfeedSelection,
            BridgeSelection
        };
        TypeSelection = _typeOptions.AsRadioButtons(x => x.IsSelected);

        BaseUnitModeSelection = new SelectableStringOption(tstServiceWrapper.ProgramTextProvider.GetText("AccessorySelection.BaseUnitMode"));
        BaseCarrierModeSelection = new SelectableStringOption(tstServiceWrapper.ProgramTextProvider.GetText("AccessorySelection.BaseCarrierMode"));
        // Articles in this group cannot take a base carrier. The page then shows base-unit titles
        // instead of assembly-method ones.
        bool isModuleInSiplus = tstServiceWrapper.ProductService.IsMemberOfArticleGroup(forArticle.Mlfb, "Siplus");
        CanHaveBaseCarrier = !isModuleInSiplus;

        var hasBaseCarrierOnPreviousModule = PreviousModuleHasBaseCarrier(device, targetSlot, tstServiceWrapper);

        var assemblyMethodOptions = new ListOption<SelectableStringOption>("");
        // With a carrier allowed and none on an earlier module, both modes are offered and base
        // unit is preselected. With a carrier on an earlier module, only carrier mode is offered
        // and preselected. With no carrier allowed, the list stays empty, but the branch below
        // still marks one mode selected, and BaseUnitMlfbs depends on that.
        if (CanHaveBaseCarrier && !hasBaseCarrierOnPreviousModule)
        {
            assemblyMethodOptions.Add(BaseUnitModeSelection);
        }
        if (CanHaveBaseCarrier)
        {
            assemblyMethodOptions.Add(BaseCarrierModeSelection);
        }
        if (!hasBaseCarrierOnPreviousModule)
        {
            BaseUnitModeSelection.IsSelected.Value = true;
        }
        else
        {
            BaseCarrierModeSelection.IsSelected.Value = true;
        }

        AssemblyModeSelection = assemblyMethodOptions.AsRadioButtons(x => x.IsSelected);

        BaseUnitSelection = new MlfbSelectionOption(tstServiceWrapper);

        // Called once here because the handlers below are attached afterwards and would miss the
        // initial state.
        SetBaseUnitSelection();

        InfeedSelection.IsSelected.PropertyChanged += (_, _) => SetBaseUnitSelection();
        BridgeSelection.IsSelected.PropertyChanged += (_, _) => SetBaseUnitSelection();
        BaseUnitModeSelection.IsSelected.PropertyChanged += (_, _) => SetBaseUnitSelection();
        BaseCarrierModeSelection.IsSelected.PropertyChanged += (_, _) => SetBaseUnitSelection();
        BaseUnitSelection.PropertyChanged += (_, _) => SetArticleMlfb();

        SetArticleMlfb();
        ArticlePresenter = SelectedArticle.PresentAs(ImageTypes.Picture);

        // Created without entries. FilterSelectionByContext fills and shows it only when the
        // device enables colour-code labels.
        ColorCodeLabelSelection = new MlfbSelectionOption(tstServiceWrapper)
        {
            DisplayName = "AccessorySelection.ColorCodeLabel.Info"
        };
    }

    /// <summary>
    /// Refills the base-unit list for the current type and mode. It then sets text keys as display
    /// names: the infeed or bridge info key on the list, and on the type group the carrier info key
    /// in carrier mode, empty otherwise.
    /// </summary>
    private void SetBaseUnitSelection()
    {
        BaseUnitSelection.ChangeMlfbSelection(BaseUnitMlfbs());
        var tooltip = InfeedSelection.IsSelected.Value ? "AccessorySelection.BaseUnitInfeed.Info": "AccessorySelection.BaseUnitNonInfeed.Info";
        BaseUnitSelection.DisplayName = tooltip;
        var typeTooltip = BaseCarrierModeSelection.IsSelected.Value ? "AccessorySelection.BaseCarrierMode.Info" : string.Empty;
        TypeSelection.DisplayName = typeTooltip;
    }

    /// <summary>
    /// Each branch needs one option from each group. Infeed with base unit yields the two
    /// InfeedMlfbs, bridge with base unit yields two numbers, and either type with base carrier
    /// yields one. If a group has nothing selected, nothing is yielded.
    /// </summary>
    private IEnumerable<string> BaseUnitMlfbs()
    {
        if (InfeedSelection.IsSelected && BaseUnitModeSelection.IsSelected)
        {
            foreach (var mlfb in InfeedMlfbs)
            {
                yield return mlfb;
            }
        }

        if (BridgeSelection.IsSelected && BaseUnitModeSelection.IsSelected)
        {
            yield return "6ES7193-6UP00-0BP2";
            yield return "6ES7193-6UP00-0BP1";
        }

        if (InfeedSelection.IsSelected && BaseCarrierModeSelection.IsSelected)
        {
            yield return "6ES7193-6MT15-2DA0";
        }

        if (BridgeSelection.IsSelected && BaseCarrierModeSelection.IsSelected)
        {
            yield return "6ES7193-6MT15-2BA0";
        }
    }

    private void SetArticleMlfb()
    {
        // An empty or missing selection leaves the previous article number in place.
        if (string.IsNullOrEmpty(BaseUnitSelection?.SelectedMlfb))
        {
            return;
        }

        SelectedArticle.Mlfb.Value = BaseUnitSelection?.SelectedMlfb;
    }

    internal override void FilterSelectionByContext()
    {
        // When the helper reports this slot, bridge is hidden and infeed is forced. These value
        // changes reach the handlers wired in Init, so the base-unit list follows.
        if (Et200SpHelper.IsFirstSlotAfterIm(TargetSlot))
        {
            BridgeSelection.IsVisible = false;
            InfeedSelection.IsSelected.Value = true;
            BridgeSelection.IsSelected.Value = false;
        }

        var colorCodeProperty = Device.GetProperty("ColorCodeLabel");

        // The property's string form must equal bool.TrueString exactly. A missing property, or
        // any other text, hides the label choice.
        if (colorCodeProperty != null && colorCodeProperty.ToString() == bool.TrueString)
        {
            ColorCodeLabelSelection.IsVisible = true;
            ColorCodeLabelSelection.ChangeMlfbSelection(GetColorCodeSelection(ForArticle, TstServiceWrapper));
        }
        else
        {
            ColorCodeLabelSelection.IsVisible = false;
        }
    }

    /// <summary>
    /// Tests the article's colour-code value against four codes in turn. A value containing several
    /// codes yields one label number per code in that order, and a value containing none yields
    /// nothing.
    /// </summary>
    private IEnumerable<string> GetColorCodeSelection(IArticle article, ITstServiceWrapper tstServiceWrapper)
    {
        var colorLabelType = tstServiceWrapper.ProductService.GetArticlePropertyValue(article.Mlfb, "ColourCode");

        if (colorLabelType.AsString().Contains("CC10"))
        {
            yield return "6ES7193-6CP10-2MT0";
        }
        if (colorLabelType.AsString().Contains("CC11"))
        {
            yield return "6ES7193-6CP11-2MT0";
        }
        if (colorLabelType.AsString().Contains("CC12"))
        {
            yield return "6ES7193-6CP12-2MT0";
        }
        if (colorLabelType.AsString().Contains("CC13"))
        {
            yield return "6ES7193-6CP13-2MT0";
        }
    }

    /// <summary>
    /// Returns false without a target slot. Otherwise it checks the accessories of each module
    /// listed before the one plugged into the target slot. If no module sits in that slot, all
    /// modules are checked.
    /// </summary>
    private static bool PreviousModuleHasBaseCarrier(Device device, Slot slot, ITstServiceWrapper tstServiceWrapper) => slot == null ? false : device.GetArticlesAllPluggedInRacks<Module>(tstServiceWrapper.SolutionGraph)
        .TakeWhile(m => m.GetSlotIncoming(tstServiceWrapper.SolutionGraph) != slot)
        .SelectMany(m => m.GetAccessories(tstServiceWrapper.SolutionGraph))
        .Any(a => IsBaseCarrier(tstServiceWrapper, a));

    private static bool IsBaseCarrier(ITstServiceWrapper tstServiceWrapper, Accessory a)
    {
        // An accessory counts as a base carrier when its BuType property equals the string value
        // BaseCarrier.
        return tstServiceWrapper.ProductService.GetArticlePropertyValue(a.Mlfb, "BuType") == "BaseCarrier".As(Unit.String);
    }
}
