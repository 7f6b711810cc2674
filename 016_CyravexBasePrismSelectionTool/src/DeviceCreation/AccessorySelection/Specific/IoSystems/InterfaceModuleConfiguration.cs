/*
 * Builds the accessory choices offered for an interface-module article and turns the user's picks
 * into a list of articles. Init reads the accessory type and the article's MLFB, then creates
 * carrier-module, bus-adapter, tooling and strain-relief options, each only for the accessory
 * types that use it. Every radio group and drop-down reports changes through a callback or
 * PropertyChanged, and each path ends in SetSelectedArticles. That method recomputes all five
 * ArticleOption values from which drop-downs are visible and what they hold. SelectedArticles then
 * reads those values, and FilterSelectionByContext can later shrink the bus-adapter lists by
 * temperature.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection;
using Cyravex.Base.SelectionEngine.Options.Text;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Annotations;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.SelectionEngine.Options;
using Cyravex.Base.SelectionEngine.Options.Article;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionTool.Business.Calculation;
using Article = Cyravex.Business.SelectionTool.Model.Article;
using IArticle = Cyravex.Business.Model.IArticle;
using Device = Cyravex.Business.SelectionTool.Model.Device;
using ArticleOption = Cyravex.Base.SelectionEngine.Options.Article.ArticleOption;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems;

#pragma warning disable CS8618 // Set via Init, TstServiceWrapper will always be set to Singleton Instance after init is called.
/// <summary>
/// Option properties stay null for accessory types that do not use them, so every reader below
/// null-checks them or runs only after its own Init step has created them.
/// </summary>
internal class InterfaceModuleConfiguration : AccessorySelectionConfiguration
{
    private const string AdditionalTooling = "AccessorySelection.Et200Sp.InterfaceModule.AdditionalTooling";
    private const string AdditionalToolingEmptyId = "AccessorySelection.Et200Sp.InterfaceModule.AdditionalTooling.Empty";
    private const string AdditionalToolingStrippingToolsId = "AccessorySelection.Et200Sp.InterfaceModule.AdditionalTooling.StrippingTools";
    private const string AdditionalToolingTerminationKitsId = "AccessorySelection.Et200Sp.InterfaceModule.AdditionalTooling.TerminationKits";
    private const string WithoutStrainReliefId = "AccessorySelection.Et200Sp.InterfaceModule.AdditionalTooling.WithoutStrainRelief";
    private const string WithStrainReliefId = "AccessorySelection.Et200Sp.InterfaceModule.AdditionalTooling.WithStrainRelief";

    private const string Et200SpAccessoryGroupCpuAccessory = "ConfigurationWizard.ModuleAccessories.ET200_SP_AccessoryGroup_CPU";
    private const string AccessoryCpuToolsHeader = "ConfigurationWizard.ModuleAccessories.ET200_SP_AccessoryGroup_CPU.CpuToolsHeader";
    private const string AccessoryCpuToolsHeaderDescription = "ConfigurationWizard.ModuleAccessories.ET200_SP_AccessoryGroup_CPU.CpuToolsHeader.Description";

    private const string SingleCarrierModuleId = "AccessorySelection.Et200SpHa.InterfaceModule.Redundancy.Without";
    private const string RedundantCarrierModuleId = "AccessorySelection.Et200SpHa.InterfaceModule.Redundancy.With";
    private const string StandardConstructionModuleId = "AccessorySelection.Et200SpHa.InterfaceModule.Construction.Standard";
    private const string CompactConstructionModuleId = "AccessorySelection.Et200SpHa.InterfaceModule.Construction.Compact";
    private const string CarrierModuleDescriptionTextId = "AccessorySelection.Et200SpHa.InterfaceModule.Build.Compact";
    private const string CarrierModuleHeaderTextId = "AccessorySelection.Et200SpHa.InterfaceModule.Build.Header";

    private const string CarrierModuleStructureHeaderTextId = "AccessorySelection.Et200SpHa.InterfaceModule.Structure.Header";

    private const string BusAdapter = "AccessorySelection.BusAdapter";
    private const string BusAdapterInfo = "AccessorySelection.BusAdapter.Info";
    private const string BusAdapterOptionHeader = "AccessorySelection.BusAdapter.Header"; 
    private const string AccessorySelectionBusAdapterOne = "AccessorySelection.BusAdapter.One";
    private const string AccessorySelectionBusAdapterTwo = "AccessorySelection.BusAdapter.Two";

    public SingleSelectionListOption<SelectableStringOption> BusAdapterRadioButtonSelection { get; private set; }

    public MlfbSelectionOption BusAdapterDropDownSelection { get; private set; }

    public MlfbSelectionOption SecondBusAdapterDropDownSelection { get; private set; }

    public ArticlePresentationOption ArticlePresenter { get; private set; }

    public SingleSelectionListOption<SelectableStringOption> AdditionalToolingRadioButtonSelection { get; private set; }

    public SingleSelectionListOption<SelectableStringOption> StrainReliefRadioButtonSelection { get; private set; }

    public MlfbSelectionOption StrippingToolsDropdownSelection { get; private set; }

    public MlfbSelectionOption TerminationKitsDropdownSelection { get; private set; }

    public MlfbSelectionOption StrainReliefDropdownSelection { get; private set; }

    public SingleSelectionListOption<SelectableStringOption> CarrierModuleRadioButtonSelection { get; private set; }

    public MlfbSelectionOption RedundantCarrierModuleDropDownSelection { get; private set; }

    public MlfbSelectionOption SingleCarrierModuleDropDownSelection { get; private set; }

    public SingleSelectionListOption<SelectableStringOption> CarrierModuleCompactRadioButtonSelection { get; private set; }

    public MlfbSelectionOption RedundantCarrierModuleCompactDropDownSelection { get; private set; }

    public MlfbSelectionOption SingleCarrierModuleCompactDropDownSelection { get; private set; }

    public SubHeaderOption CarrierStructureHeader { get; private set; }

    public SubHeaderOption CarrierModuleHeader { get; private set; }

    public InfoOption CarrierModuleDescription { get; private set; }

    public SubHeaderOption? BusAdapterHeader { get; private set; }

    public InfoOption BusAdapterDescription { get; private set; }

    /// <summary>
    /// Each ArticleOption holds the MLFB chosen for one accessory slot. Only the Set*Mlfb methods
    /// write them, and a null MLFB means nothing is chosen for that slot.
    /// </summary>
    private ArticleOption SelectedBusAdapter { get; } = new();

    private ArticleOption SecondSelectedBusAdapter { get; } = new();

    private ArticleOption SelectedAdditionalTooling { get; } = new();

    private ArticleOption SelectedStrainRelief { get; } = new();

    private ArticleOption SelectedCarrierModule { get; } = new();

    /// <summary>
    /// When the module cannot take a bus adapter, the page shows the CPU tools texts instead of the
    /// bus-adapter texts; the same check makes InitBusAdapterSelection return early.
    /// </summary>
    public string PageNameTextId => CanNotHaveBusAdapter() 
        ? AccessoryCpuToolsHeader 
        : BusAdapter;

    public string PageDescriptionTextId => CanNotHaveBusAdapter() 
        ? AccessoryCpuToolsHeaderDescription 
        : BusAdapterInfo;

    /// <summary>
    /// Call this once before using any option, because it fills the properties left unset at
    /// construction.
    /// </summary>
    public override void Init(Device device, IArticle forArticle, [CanBeNull] Slot targetSlot, string accessoryType, ITstServiceWrapper tstServiceWrapper)
    {
        base.Init(device, forArticle, targetSlot, accessoryType, tstServiceWrapper);

        // Carrier modules are set up first. Every later Init step calls SetSelectedArticles, so
        // the Set*Mlfb methods must tolerate options that do not exist yet; they do so through
        // null-conditional access and property patterns.
        InitCarrierModuleSelection();
        // The flag is true for only one exact MLFB, and only the Siplus branch of the Hf case in
        // BusAdapterMlfbs reads it.
        InitBusAdapterSelection(withBaSiplusLcRj45: IsSiplusIm1556PnHf(forArticle.Mlfb));
        InitAdditionalToolingSelection();
        InitStrainReliefSelection();
        InitHeadersAndDescriptions();
    }

    /// <summary>
    /// Headers and the carrier description exist only for the _Ha type, so BusAdapterHeader is
    /// declared nullable and the other three stay null for other types.
    /// </summary>
    private void InitHeadersAndDescriptions()
    {
        if (AccessoryType == "ET200SP_InterfaceModule_Ha")
        {
            CarrierStructureHeader = new SubHeaderOption(TstServiceWrapper.ProgramTextProvider.GetText(CarrierModuleStructureHeaderTextId));
            CarrierModuleHeader = new SubHeaderOption(TstServiceWrapper.ProgramTextProvider.GetText(CarrierModuleHeaderTextId));
            CarrierModuleDescription = new InfoOption(TstServiceWrapper.ProgramTextProvider.GetText(CarrierModuleDescriptionTextId));
            BusAdapterHeader = new SubHeaderOption(TstServiceWrapper.ProgramTextProvider.GetText(BusAdapterOptionHeader));
        }
    }

    private static bool IsSiplusIm1556PnHf(string mlfb)
    {
        return mlfb == "6AG1155-6AU01-2CN0";
    }

    private void InitCarrierModuleSelection()
    {
        // For _Ha, four drop-downs cover every pairing of single or redundant with standard or
        // compact. The two radio groups decide which one is visible.
        if (AccessoryType == "ET200SP_InterfaceModule_Ha")
        {
            SetCarrierModuleDropDownSelection("6DL1193-6BH00-0SM0", "6DL1193-6BH00-0RM0");
            SetCarrierModuleCompactDropDownSelection("6DL1193-6BH01-0SM0", "6DL1193-6BH01-0RM0");
            CarrierModuleRadioButtonSelection = CreateRadioButtonSelection(
                [SingleCarrierModuleId, RedundantCarrierModuleId],
                UpdateCarrierModuleSelection);

            CarrierModuleCompactRadioButtonSelection = CreateRadioButtonSelection(
                [StandardConstructionModuleId, CompactConstructionModuleId],
                UpdateCarrierModuleSelection);

            // This runs once so the drop-down visibility matches the radio groups' starting state
            // before the user changes anything.
            UpdateCarrierModuleSelection();
        }
        else
        {
            // Non-_Ha types get no carrier options, so the slot is cleared explicitly.
            SelectedCarrierModule.Mlfb.Value = null;
        }
    }

    /// <summary>
    /// Each drop-down is given one fixed MLFB. Any change to it triggers a full recompute of the
    /// selected articles.
    /// </summary>
    private void SetCarrierModuleDropDownSelection(string singleCarrierModuleMlfb, string redundantCarrierModuleMlfb)
    {
        RedundantCarrierModuleDropDownSelection = new MlfbSelectionOption(TstServiceWrapper, redundantCarrierModuleMlfb);
        RedundantCarrierModuleDropDownSelection.PropertyChanged += (_, _) => SetSelectedArticles();

        SingleCarrierModuleDropDownSelection = new MlfbSelectionOption(TstServiceWrapper, singleCarrierModuleMlfb);
        SingleCarrierModuleDropDownSelection.PropertyChanged += (_, _) => SetSelectedArticles();
    }

    private void SetCarrierModuleCompactDropDownSelection(string singleCarrierModuleMlfb, string redundantCarrierModuleMlfb)
    {
        RedundantCarrierModuleCompactDropDownSelection = new MlfbSelectionOption(TstServiceWrapper, redundantCarrierModuleMlfb);
        RedundantCarrierModuleCompactDropDownSelection.PropertyChanged += (_, _) => SetSelectedArticles();

        SingleCarrierModuleCompactDropDownSelection = new MlfbSelectionOption(TstServiceWrapper, singleCarrierModuleMlfb);
        SingleCarrierModuleCompactDropDownSelection.PropertyChanged += (_, _) => SetSelectedArticles();
    }

    /// <summary>
    /// Only the drop-down matching both radio groups becomes visible, so at most one of the four is
    /// visible at a time. For example, Redundant plus Compact shows only
    /// RedundantCarrierModuleCompactDropDownSelection. If either group has nothing checked, its
    /// name is null and all four are hidden, which leaves the carrier slot null.
    /// </summary>
    private void UpdateCarrierModuleSelection()
    {
        var carrierModuleName = (CarrierModuleRadioButtonSelection?.FirstOrDefault(p => p.IsChecked)?.Target as SelectableStringOption)?.DisplayName; 
        var carrierModuleCompactName = (CarrierModuleCompactRadioButtonSelection?.FirstOrDefault(p => p.IsChecked)?.Target as SelectableStringOption)?.DisplayName;

        SingleCarrierModuleDropDownSelection.IsVisible = carrierModuleName == SingleCarrierModuleId &&
                                                         carrierModuleCompactName == StandardConstructionModuleId;
        RedundantCarrierModuleDropDownSelection.IsVisible = carrierModuleName == RedundantCarrierModuleId &&
                                                            carrierModuleCompactName == StandardConstructionModuleId;
        SingleCarrierModuleCompactDropDownSelection.IsVisible = carrierModuleName == SingleCarrierModuleId &&
                                                                carrierModuleCompactName == CompactConstructionModuleId;
        RedundantCarrierModuleCompactDropDownSelection.IsVisible = carrierModuleName == RedundantCarrierModuleId &&
                                                                   carrierModuleCompactName == CompactConstructionModuleId;

        SetSelectedArticles();
    }

    private void InitBusAdapterSelection(bool withBaSiplusLcRj45)
    {
        // When no bus adapter is possible, every bus-adapter option stays null; SetBusAdapterMlfb
        // then yields null and the filter method returns early.
        if (CanNotHaveBusAdapter())
        {
            return;
        }

        BusAdapterDropDownSelection = new MlfbSelectionOption(TstServiceWrapper, mlfbs: BusAdapterMlfbs(withBaSiplusLcRj45));
        // For _Ha the info text is a separate InfoOption. Other types put the text id on the
        // drop-down itself.
        if (AccessoryType == "ET200SP_InterfaceModule_Ha")
        {
            BusAdapterDescription = new InfoOption(TstServiceWrapper.ProgramTextProvider.GetText(BusAdapterInfo));
        }
        else
        {
            BusAdapterDropDownSelection.DisplayName = BusAdapterInfo;
        }
        BusAdapterDropDownSelection.PropertyChanged += (_, _) => SetSelectedArticles();

        // With this type, a radio group chooses between one and two bus adapters, and a second
        // drop-down holds the second adapter.
        if (AccessoryType == "ET200SP_InterfaceModule_Hf2Ba")
        {
            // "Two" comes first on purpose, because UpdateBusAdapterSelection treats a checked
            // first entry as the two-adapter case.
            var radioButtonOptions = new List<string>
            {
                AccessorySelectionBusAdapterTwo,
                AccessorySelectionBusAdapterOne, 
            };
            BusAdapterRadioButtonSelection = CreateRadioButtonSelection(
                radioButtonOptions,
                UpdateBusAdapterSelection,
                TstServiceWrapper.ProgramTextProvider.GetText(BusAdapterInfo));
            // The info text now sits on the radio group, so the drop-down label set above is
            // cleared.
            BusAdapterDropDownSelection.DisplayName = string.Empty;
            // Passing false here does not change the list, since the Hf2Ba branch of
            // BusAdapterMlfbs ignores the flag.
            SecondBusAdapterDropDownSelection = new MlfbSelectionOption(TstServiceWrapper, BusAdapterMlfbs(withBaSiplusLcRj45: false));
            SecondBusAdapterDropDownSelection.PropertyChanged += (_, _) => SetSelectedArticles();
        }
        else
        {
            // The table presenter is created only for the one-drop-down layout and stays null for
            // the Hf2Ba type.
            ArticlePresenter = SelectedBusAdapter.PresentAs(ImageTypes.Table);
        }

        UpdateBusAdapterSelection();
    }

    /// <summary>
    /// The second drop-down is visible only while the first radio entry ("Two") is checked. Without
    /// the radio group, the expression falls back to false.
    /// </summary>
    private void UpdateBusAdapterSelection()
    {
        if (SecondBusAdapterDropDownSelection != null)
        {
            SecondBusAdapterDropDownSelection.IsVisible = BusAdapterRadioButtonSelection?.FirstOrDefault()?.IsChecked ?? false;
        }

        SetSelectedArticles();
    }

    private void InitAdditionalToolingSelection()
    {
        List<string> additionalToolingOptions;
        // St and StSr offer no tooling or stripping tools, Hs and MfHf also offer termination
        // kits, and all other types clear the slot and create no tooling options.
        switch (AccessoryType)
        {
            case "ET200SP_InterfaceModule_St":
            case "ET200SP_InterfaceModule_StSr":
                additionalToolingOptions =
                [
                    AdditionalToolingEmptyId,
                    AdditionalToolingStrippingToolsId, 
                ];
                break;
            case "ET200SP_InterfaceModule_Hs":
            case "ET200MP_InterfaceModule_MfHf":
                additionalToolingOptions =
                [
                    AdditionalToolingEmptyId,
                    AdditionalToolingStrippingToolsId,
                    AdditionalToolingTerminationKitsId,
                ];
            break;
            default:
                SelectedAdditionalTooling.Mlfb.Value = null;
                return;
        }

        // Both drop-downs are created even when termination kits are not in the radio list. In
        // that case no checked option can match TerminationKitsId, so that drop-down stays hidden
        // and never feeds the slot.
        StrippingToolsDropdownSelection = new MlfbSelectionOption(TstServiceWrapper, mlfbs: "6GK1901-1GA00")
        {
            AutomationId = AdditionalToolingStrippingToolsId,
        };
        StrippingToolsDropdownSelection.PropertyChanged += (_, _) => SetSelectedArticles();

        TerminationKitsDropdownSelection = new MlfbSelectionOption(TstServiceWrapper, mlfbs: ["6GK1900-0ML00-0AA0", "6GK1900-0NL00-0AA0"]);
        TerminationKitsDropdownSelection.PropertyChanged += (_, _) => SetSelectedArticles();

        AdditionalToolingRadioButtonSelection = CreateRadioButtonSelection(
            additionalToolingOptions,
            UpdateAdditionalToolingSelection);
        UpdateAdditionalToolingSelection();
    }

    /// <summary>
    /// The visibility of the two drop-downs follows the checked radio entry, so the empty entry
    /// hides both and clears the tooling slot.
    /// </summary>
    private void UpdateAdditionalToolingSelection()
    {
        var selectedOptionName = (AdditionalToolingRadioButtonSelection?.FirstOrDefault(p => p.IsChecked)?.Target as SelectableStringOption)?.DisplayName;
        StrippingToolsDropdownSelection.IsVisible = selectedOptionName == AdditionalToolingStrippingToolsId;
        TerminationKitsDropdownSelection.IsVisible = selectedOptionName == AdditionalToolingTerminationKitsId;

        SetSelectedArticles();
    }

    private void InitStrainReliefSelection()
    {
        string strainReliefMlfb;
        // The accessory type selects the single strain-relief MLFB offered. Types not listed get
        // no strain-relief options and a null slot.
        switch (AccessoryType)
        {
            case "ET200SP_InterfaceModule_StSr":
            case "ET200SP_InterfaceModule_Hf":
            case "ET200SP_InterfaceModule_HfBa":
            case "ET200SP_InterfaceModule_Hf2Ba":
            case "ET200SP_InterfaceModule_Bundle":
                strainReliefMlfb = "6ES7193-6RA00-1AN0";
                break;
            case "ET200MP_InterfaceModule_MfHf":
                strainReliefMlfb = "6ES7590-5DA00-0AA0";
                break;
            default:
                SelectedStrainRelief.Mlfb.Value = null;
                return;
        }

        StrainReliefDropdownSelection = new MlfbSelectionOption(TstServiceWrapper, mlfbs: strainReliefMlfb);
        StrainReliefDropdownSelection.PropertyChanged += (_, _) => SetSelectedArticles();

        StrainReliefRadioButtonSelection = CreateRadioButtonSelection(
            [WithoutStrainReliefId, WithStrainReliefId],
            UpdateStrainReliefSelection);

        // For MfHf, "with strain relief" (the last entry) is checked before the first update, so
        // the drop-down starts visible and its MLFB is taken at once.
        if (AccessoryType == "ET200MP_InterfaceModule_MfHf")
        {
            StrainReliefRadioButtonSelection.Last().IsChecked = true;
        }

        UpdateStrainReliefSelection();
    }

    /// <summary>
    /// The drop-down is visible only for the "with" entry, and SetStrainReliefMlfb reads only a
    /// visible drop-down.
    /// </summary>
    private void UpdateStrainReliefSelection()
    {
        var selectedOptionName = (StrainReliefRadioButtonSelection?.FirstOrDefault(p => p.IsChecked)?.Target as SelectableStringOption)?.DisplayName;
        StrainReliefDropdownSelection.IsVisible = selectedOptionName == WithStrainReliefId;

        SetSelectedArticles();
    }

    /// <summary>
    /// Recomputes all five slots on every change, rather than only the one that changed, so the
    /// slots never drift from what is shown.
    /// </summary>
    private void SetSelectedArticles()
    {
        SetCarrierModuleMlfb();
        SetBusAdapterMlfb();
        SetSecondBusAdapterMlfb();
        SetAdditionalToolingMlfb();
        SetStrainReliefMlfb();
    }

    private void SetStrainReliefMlfb()
    {
        // A hidden drop-down keeps its last pick, but hiding it still empties the slot because of
        // this visibility check.
        SelectedStrainRelief.Mlfb.Value = StrainReliefDropdownSelection is { IsVisible: true }
            ? StrainReliefDropdownSelection.SelectedMlfb
            : null;
    }

    private void SetAdditionalToolingMlfb()
    {
        // Stripping tools win if both drop-downs were visible. Since both follow one radio group,
        // at most one is visible.
        SelectedAdditionalTooling.Mlfb.Value = StrippingToolsDropdownSelection is { IsVisible: true }
            ? StrippingToolsDropdownSelection.SelectedMlfb
            : TerminationKitsDropdownSelection is { IsVisible: true }
                ? TerminationKitsDropdownSelection.SelectedMlfb
                : null;
    }

    private void SetSecondBusAdapterMlfb()
    {
        SecondSelectedBusAdapter.Mlfb.Value = SecondBusAdapterDropDownSelection is { IsVisible: true }
            ? SecondBusAdapterDropDownSelection.SelectedMlfb
            : null;
    }

    private void SetBusAdapterMlfb()
    {
        // Unlike the other slots, this one has no visibility check. When the drop-down exists, its
        // selection always counts.
        SelectedBusAdapter.Mlfb.Value = BusAdapterDropDownSelection?.SelectedMlfb;
    }

    private void SetCarrierModuleMlfb()
    {
        // The branch order only decides ties. UpdateCarrierModuleSelection makes at most one of
        // these visible, and none visible falls through to null.
        if (SingleCarrierModuleDropDownSelection is { IsVisible: true })
        {
            SelectedCarrierModule.Mlfb.Value = SingleCarrierModuleDropDownSelection.SelectedMlfb;
        }
        else if (RedundantCarrierModuleDropDownSelection is { IsVisible: true })
        {
            SelectedCarrierModule.Mlfb.Value = RedundantCarrierModuleDropDownSelection.SelectedMlfb;
        }
        else if (SingleCarrierModuleCompactDropDownSelection is { IsVisible: true })
        {
            SelectedCarrierModule.Mlfb.Value = SingleCarrierModuleCompactDropDownSelection.SelectedMlfb;
        }
        else if (RedundantCarrierModuleCompactDropDownSelection is { IsVisible: true })
        {
            SelectedCarrierModule.Mlfb.Value = RedundantCarrierModuleCompactDropDownSelection.SelectedMlfb;
        }
        else
        {
            SelectedCarrierModule.Mlfb.Value = null;
        }
    }

    /// <summary>
    /// Returns the five slot articles in a fixed order, whether or not a slot holds an MLFB.
    /// Choosing the "One" bus-adapter entry adds one more fixed article at the end.
    /// </summary>
    public IEnumerable<Article> SelectedArticles()
    {
        yield return SelectedCarrierModule.Article;
        yield return SelectedBusAdapter.Article;
        yield return SecondSelectedBusAdapter.Article;
        yield return SelectedAdditionalTooling.Article;
        yield return SelectedStrainRelief.Article;

        if (BusAdapterRadioButtonSelection?.FirstOrDefault(x => x.DisplayName == AccessorySelectionBusAdapterOne)?.IsChecked ?? false)
        {
            yield return new Article("6ES7591-3AA00-0AA0");
        }
    }

    private IEnumerable<string> BusAdapterMlfbs(bool withBaSiplusLcRj45)
    {
        // The accessory type picks the list, and the Siplus group and the "6AG2" prefix refine it.
        // For example, an St article in the Siplus group whose MLFB starts with "6AG2" gets
        // InterfaceModuleSiplusStTxRail; the same type outside the group gets InterfaceModuleSt.
        // Unknown types get an empty list.
        return AccessoryType switch
        {
            "ET200SP_InterfaceModule_St" => IsSiplusIm()
                ? IsTxRailIm()
                    ? BusAdaptersFor.InterfaceModuleSiplusStTxRail()
                    : BusAdaptersFor.InterfaceModuleSiplusSt()
                : BusAdaptersFor.InterfaceModuleSt(),
            "ET200SP_InterfaceModule_StSr" => BusAdaptersFor.InterfaceModuleSt(),
            "ET200SP_InterfaceModule_Hf" => IsSiplusIm()
                ? BusAdaptersFor.InterfaceModuleSiplusHf(withBaSiplusLcRj45)
                : BusAdaptersFor.InterfaceModuleHf(),
            "ET200SP_InterfaceModule_Hs" => BusAdaptersFor.InterfaceModuleHs(),
            "ET200SP_InterfaceModule_HfBa" => IsSiplusIm()
                ? IsTxRailIm()
                    ? BusAdaptersFor.InterfaceModuleSiplusStTxRail()
                    : BusAdaptersFor.InterfaceModuleHf2BaSiplus()
                : BusAdaptersFor.InterfaceModuleHf2Ba(),
            "ET200SP_InterfaceModule_Hf2Ba" => IsSiplusIm()
                ? IsTxRailIm()
                    ? BusAdaptersFor.InterfaceModuleSiplusStTxRail()
                    : BusAdaptersFor.InterfaceModuleHf2BaSiplus()
                : BusAdaptersFor.InterfaceModuleHf2Ba(),
            "ET200SP_InterfaceModule_Redundancy" => IsSiplusIm() 
                ? BusAdaptersFor.InterfaceModuleSiplusExtreme() 
                : BusAdaptersFor.InterfaceModuleRedundancy(),
            "ET200SP_InterfaceModule_Ha" => BusAdaptersFor.InterfaceModuleHa(),
            "ET200MP_InterfaceModule_MfHf" => BusAdaptersFor.InterfaceModuleMfHf(),
            _ => [],
        };
    }

    /// <summary>
    /// This is a plain string prefix test on the article's MLFB, used only together with
    /// IsSiplusIm.
    /// </summary>
    private const string TxRailImMlfbPrefix = "6AG2";

    /// <summary>
    /// Membership comes from the product service's "Siplus" article group, not from the MLFB text.
    /// </summary>
    private bool IsSiplusIm()
    {
        return TstServiceWrapper.ProductService.IsMemberOfArticleGroup(ForArticle.Mlfb, "Siplus");
    }

    private bool IsTxRailIm()
    {
        return ForArticle.Mlfb.StartsWith(TxRailImMlfbPrefix);
    }

    private bool CanNotHaveBusAdapter()
    {
        return Et200SpHelper.ModuleCanNotHaveBusAdapter(ForArticle.Mlfb, TstServiceWrapper.ProductService);
    }

    internal override void FilterSelectionByContext()
    {
        // The bus adapter for economy shouldn't be available if the temperature extension is used.
        if (!IsSiplusIm())
        {
            return;
        }

        if (BusAdapterDropDownSelection == null)
        {
            return;
        }

        // The entries are collected into a list before any removal, so AvailableValues is not
        // modified while it is being enumerated. An entry is dropped when CheckArticleTemperature
        // fails for its MLFB against the current device.
        var conflictingWrappers = BusAdapterDropDownSelection.AvailableValues
            .Where(busAdapter => !CalculationHelper.CheckArticleTemperature(busAdapter.Value.Mlfb, Device, TstServiceWrapper.ProductService))
            .ToList();

        foreach (var conflictingWrapper in conflictingWrappers)
        {
            BusAdapterDropDownSelection.AvailableValues.Remove(conflictingWrapper);
        }

        // The second drop-down exists only for the Hf2Ba type, so it is filtered the same way only
        // when present.
        if (SecondBusAdapterDropDownSelection != null)
        {
            var secondConflictingWrappers = SecondBusAdapterDropDownSelection.AvailableValues
                .Where(busAdapter => !CalculationHelper.CheckArticleTemperature(busAdapter.Value.Mlfb, Device, TstServiceWrapper.ProductService))
                .ToList();

            foreach (var conflictingWrapper in secondConflictingWrappers)
            {
                SecondBusAdapterDropDownSelection.AvailableValues.Remove(conflictingWrapper);
            }
        }
    }
}
