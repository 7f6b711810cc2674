/*
 * Builds the accessory choices for a motor starter article: a base unit, an optional fan, an
 * optional extra DI module and optional additional mounting. Init creates the radio groups and
 * dropdowns in a fixed order. Each radio group gets a callback that either rebuilds the base unit
 * list or refreshes the optional accessories. The base unit list depends on four things: the
 * infeed or non-infeed choice, the fail-safe shutdown choice, the slot position and the device
 * type. FilterSelectionByContext then applies defaults from the context, and SelectedArticles
 * hands back the four chosen articles.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection;
using Cyravex.Base.SelectionEngine.Options.Text;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionEngine.Options;
using Cyravex.Base.SelectionEngine.Options.Article;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.Annotations;
using Cyravex.Base.SelectionEngine;
using ArticleOption = Cyravex.Base.SelectionEngine.Options.Article.ArticleOption;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP;

internal class MotorStarterConfiguration : AccessorySelectionConfiguration
{
    /// <summary>
    /// A fan is preselected when the article's "SumCurrent500V" value reaches this threshold, so
    /// 9.0 counts as needing a fan and 8.5 does not.
    /// </summary>
    private const double MaxSumCurrent500VWithoutFan = 9;

    public SingleSelectionListOption<SelectableStringOption>? FailSafeShutDownRadioButtonSelection { get; private set; }
    public SingleSelectionListOption<SelectableStringOption>? BaseUnitTypeRadioButtonSelection { get; private set; }
    public MlfbSelectionOption? BaseUnitDropdownSelection { get; private set; }
    public ArticleOption SelectedBaseUnit { get; } = new();
    public ArticlePresentationOption? ArticlePresenter { get; private set; }
    public SingleSelectionListOption<SelectableStringOption>? FanRadioButtonSelection { get; private set; }
    public StringOption? FanText { get; private set; }
    public MlfbSelectionOption? FanDropdownSelection { get; private set; }
    public ArticleOption SelectedFan { get; } = new();
    public SingleSelectionListOption<SelectableStringOption>? AdditionalDiModuleRadioButtonSelection { get; private set; }
    public MlfbSelectionOption? AdditionalDiModuleDropdownSelection { get; private set; }
    public ArticleOption SelectedAdditionalDiModule { get; } = new();
    public SingleSelectionListOption<SelectableStringOption>? AdditionalMountingRadioButtonSelection { get; private set; }
    public MlfbSelectionOption? AdditionalMountingDropdownSelection { get; private set; }
    public ArticleOption SelectedAdditionalMounting { get; } = new();


    /// <summary>
    /// Only this exact accessory type string marks the fail-safe variant; every other type gets the
    /// standard labels and defaults.
    /// </summary>
    private bool IsFailsafeMotorStarter => AccessoryType == "ET200SP_MotorStarter_FailSafe";
    private bool IsFirstSlotAfterIm => Et200SpHelper.IsFirstSlotAfterIm(TargetSlot!);
    private bool FanIsAlreadyIncluded => Et200SpHelper.IsFanAlreadyIncludedForArticle(TstServiceWrapper.ProductService, ForArticle.Mlfb);
    /// <summary>
    /// Compares the article's "SumCurrent500V" property with the threshold. It is read only by
    /// FilterSelectionByContext to preselect the fan.
    /// </summary>
    private bool FanIsNeeded => TstServiceWrapper.ProductService.GetArticlePropertyValue(ForArticle.Mlfb, "SumCurrent500V").AsDouble() >= MaxSumCurrent500VWithoutFan;
    /// <summary>
    /// The first radio button is the infeed choice. If it is checked, the infeed list is used; if
    /// it is unchecked or the group is not created yet, the non-infeed (bridge) list is used.
    /// </summary>
    private IEnumerable<string> BaseUnitMlfbs() => BaseUnitTypeRadioButtonSelection?.FirstOrDefault()?.IsChecked ?? false ? InfeedMlfbs() : BridgeMlfbs();

    private IEnumerable<string> InfeedMlfbs()
    {
        // In the first slot after IM, each known device type is offered exactly one infeed unit.
        // The fail-safe choice plays no part here because that group is never created for this
        // slot.
        if (IsFirstSlotAfterIm)
        {
            return DeviceType switch
            {
                "ET200_SP" => new List<string> { "3RK1908-0AP00-0AP0" },
                "ET200_SP_HA" => new List<string> { "3RK1908-0AP00-0AH0" },
                _ => Enumerable.Empty<string>()
            };
        }

        // A checked first shutdown button selects the fail-safe list for every device type. For
        // example, a fail-safe starter in a later slot with that button checked gets the two
        // entries of failsafeFdi.
        if (FailSafeShutDownRadioButtonSelection?.FirstOrDefault()?.IsChecked ?? false)
        {
            return failsafeFdi();
        }

        // An unknown device type yields an empty list, so the dropdown gets no entries.
        return DeviceType switch
        {
            "ET200_SP" => normalFdi(),
            "ET200_SP_HA" => haFdi(),
            _ => Enumerable.Empty<string>()

        };
    }

    /// <summary>
    /// Follows the same logic as InfeedMlfbs for non-infeed units, but without a first-slot case,
    /// because FilterSelectionByContext forces infeed in that slot.
    /// </summary>
    private IEnumerable<string> BridgeMlfbs()
    {
        if (FailSafeShutDownRadioButtonSelection?.FirstOrDefault()?.IsChecked ?? false)
        {
            return failsafeTerminal();
        }

        return DeviceType switch
        {
            "ET200_SP" => normalTerminal(),
            "ET200_SP_HA" => haTerminal(),
            _ => Enumerable.Empty<string>()
        };
    }

    /// <summary>
    /// The order of these calls matters. The fail-safe group must exist before
    /// InitBaseUnitSelection, because BaseUnitMlfbs reads it. The fan, DI and mounting dropdowns
    /// must exist before UpdateAdditionalToolingSelection sets their visibility and selected
    /// articles.
    /// </summary>
    public override void Init(Device device, IArticle forArticle, [CanBeNull] Slot targetSlot, string accessoryType, ITstServiceWrapper tstServiceWrapper)
    {
        base.Init(device, forArticle, targetSlot, accessoryType, tstServiceWrapper);

        // The fail-safe shutdown group is created only for the fail-safe type outside the first
        // slot after IM. Everywhere else it stays null, and the base unit lists treat it as
        // unchecked.
        if (IsFailsafeMotorStarter && !IsFirstSlotAfterIm)
        {
            InitFailSafeShutDownSelection();
        }

        InitBaseUnitSelection();
        InitFanSelection();
        InitAdditionalDiModuleSelection();
        InitAdditionalMountingSelection();

        UpdateAdditionalToolingSelection();
    }

    private void InitFailSafeShutDownSelection()
    {
        // Changing the shutdown mode rebuilds the base unit list with preserveIndex true, whereas
        // switching the base unit type rebuilds it with false.
        FailSafeShutDownRadioButtonSelection = CreateRadioButtonSelection(new List<string> { "AccessorySelection.Et200Sp.MotorStarter.FailSafeShutDown.FDI", "AccessorySelection.Et200Sp.MotorStarter.FailSafeShutDown.24V" }, UpdateBaseUnitSelectionWithPreservedIndex);
    }

    private void InitBaseUnitSelection()
    {
        // Fail-safe starters get separate labels for the two base unit types. The order, infeed
        // first and non-infeed second, is what every First/Last check on this group relies on.
        var baseUnitRadioButtonDisplayName = IsFailsafeMotorStarter
            ? "AccessorySelection.BaseUnitInfeed.Failsafe"
            : "AccessorySelection.BaseUnitInfeed";
        var otherBaseUnitRadioButtonDisplayName = IsFailsafeMotorStarter
            ? "AccessorySelection.BaseUnitNonInfeed.Failsafe"
            : "AccessorySelection.BaseUnitNonInfeed";

        BaseUnitTypeRadioButtonSelection = CreateRadioButtonSelection(new List<string> { baseUnitRadioButtonDisplayName, otherBaseUnitRadioButtonDisplayName },
                                                                      UpdateBaseUnitSelectionWithoutPreservedIndex);

        // The dropdown is filled before the PropertyChanged handler is attached. SetBaseUnitMlfb
        // is then called once directly, so SelectedBaseUnit takes the initial entry.
        BaseUnitDropdownSelection = new MlfbSelectionOption(TstServiceWrapper);
        UpdateBaseUnitSelection();
        BaseUnitDropdownSelection.PropertyChanged += (_, _) => SetBaseUnitMlfb();
        SetBaseUnitMlfb();

        // SelectedBaseUnit is a get-only instance, so the presenter built here keeps referring to
        // the same option while its Mlfb changes.
        ArticlePresenter = SelectedBaseUnit.PresentAs(ImageTypes.ConnectionDiagram);
    }

    private void InitFanSelection()
    {
        // When the article already includes a fan, only an info text is offered and the fan radio
        // group and dropdown stay null. UpdateAdditionalToolingSelection then clears SelectedFan.
        if (Et200SpHelper.IsFanAlreadyIncludedForArticle(TstServiceWrapper.ProductService, ForArticle.Mlfb))
        {
            FanText = new StringOption(TstServiceWrapper.ProgramTextProvider.GetText("AccessorySelection.Et200Sp.MotorStarter.Fan.Info"));
            return;
        }

        FanRadioButtonSelection = CreateRadioButtonSelection(new List<string> { "AccessorySelection.Et200Sp.MotorStarter.Fan.Without", "AccessorySelection.Et200Sp.MotorStarter.Fan.With" }, UpdateAdditionalToolingSelection);

        FanDropdownSelection = new MlfbSelectionOption(TstServiceWrapper) { DisplayName = "AccessorySelection.Et200Sp.MotorStarter.Fan.Info" };
        // Each optional accessory dropdown holds a single fixed entry; the second ("With") button
        // of its radio group decides whether that entry is shown and used.
        FanDropdownSelection.ChangeMlfbSelection(new[] { "3RW4928-8VB00" }, false);
    }

    private void InitAdditionalDiModuleSelection()
    {
        AdditionalDiModuleRadioButtonSelection = CreateRadioButtonSelection(new List<string> { "AccessorySelection.Et200Sp.MotorStarter.DI.Without", "AccessorySelection.Et200Sp.MotorStarter.DI.With" }, UpdateAdditionalToolingSelection);

        AdditionalDiModuleDropdownSelection = new MlfbSelectionOption(TstServiceWrapper) { DisplayName = "AccessorySelection.Et200Sp.MotorStarter.DI.Info" };
        AdditionalDiModuleDropdownSelection.ChangeMlfbSelection(new[] { "3RK1908-1AA00-0BP0" }, false);
    }

    private void InitAdditionalMountingSelection()
    {
        AdditionalMountingRadioButtonSelection = CreateRadioButtonSelection(new List<string> { "AccessorySelection.Et200Sp.MotorStarter.AdditionalMounting.Without", "AccessorySelection.Et200Sp.MotorStarter.AdditionalMounting.With" }, UpdateAdditionalToolingSelection);

        const string description = "AccessorySelection.Et200Sp.MotorStarter.AdditionalMounting.Info";
        AdditionalMountingDropdownSelection = new MlfbSelectionOption(TstServiceWrapper) { DisplayName = description };
        AdditionalMountingDropdownSelection.ChangeMlfbSelection(new[] { "3RK1908-1EA00-1BP0" }, false);
    }

    /// <summary>
    /// Returns early while the dropdown does not exist yet, so a radio callback that fires before
    /// InitBaseUnitSelection does nothing.
    /// </summary>
    private void UpdateBaseUnitSelection(bool preserveIndex = false)
    {
        if (null == BaseUnitDropdownSelection)
            return;

        BaseUnitDropdownSelection.ChangeMlfbSelection(BaseUnitMlfbs(), preserveIndex);

        // The label follows the same first-button check that chose the list in BaseUnitMlfbs.
        var description = BaseUnitTypeRadioButtonSelection?.FirstOrDefault()?.IsChecked == true
            ? "AccessorySelection.BaseUnitInfeed.Info"
            : "AccessorySelection.BaseUnitNonInfeed.Info";

        BaseUnitDropdownSelection.DisplayName = description;
    }

    private void UpdateBaseUnitSelectionWithPreservedIndex() => UpdateBaseUnitSelection(true);
    private void UpdateBaseUnitSelectionWithoutPreservedIndex() => UpdateBaseUnitSelection();

    /// <summary>
    /// For each optional accessory, the dropdown is visible only when the last radio button is
    /// checked, and its entry then becomes the selected article's Mlfb. Otherwise the Mlfb is set
    /// to null.
    /// </summary>
    private void UpdateAdditionalToolingSelection()
    {
        if (null != FanDropdownSelection)
        {
            if (FanIsAlreadyIncluded)
            {
                FanDropdownSelection.IsVisible = false;
                SelectedFan.Mlfb.Value = null;
            }
            else
            {
                FanDropdownSelection.IsVisible = FanRadioButtonSelection?.LastOrDefault()?.IsChecked == true;
                SelectedFan.Mlfb.Value = FanDropdownSelection.IsVisible == true ? FanDropdownSelection.SelectedMlfb : null;
            }
        }
        else
        {
            // There is no fan dropdown when the article already includes a fan.
            SelectedFan.Mlfb.Value = null;
        }

        if (null != AdditionalDiModuleDropdownSelection)
        {
            AdditionalDiModuleDropdownSelection.IsVisible = AdditionalDiModuleRadioButtonSelection?.LastOrDefault()?.IsChecked == true;
            SelectedAdditionalDiModule.Mlfb.Value = AdditionalDiModuleDropdownSelection.IsVisible == true ? AdditionalDiModuleDropdownSelection.SelectedMlfb : null;
        }

        if (null != AdditionalMountingDropdownSelection)
        {
            AdditionalMountingDropdownSelection.IsVisible = AdditionalMountingRadioButtonSelection?.LastOrDefault()?.IsChecked == true;
            SelectedAdditionalMounting.Mlfb.Value = AdditionalMountingDropdownSelection.IsVisible == true ? AdditionalMountingDropdownSelection.SelectedMlfb : null;
        }
    }

    private void SetBaseUnitMlfb()
    {
        // A null or empty selection is ignored, so SelectedBaseUnit keeps its previous Mlfb
        // instead of being cleared.
        if (string.IsNullOrEmpty(BaseUnitDropdownSelection?.SelectedMlfb))
            return;

        SelectedBaseUnit.Mlfb.Value = BaseUnitDropdownSelection?.SelectedMlfb;
    }

    /// <summary>
    /// Applies context defaults after the base filtering. It dereferences the radio groups and the
    /// base unit dropdown with !, so Init must have run first.
    /// </summary>
    internal override void FilterSelectionByContext()
    {
        base.FilterSelectionByContext();

        // Checks the "With" fan button when the threshold is reached and the article has no fan
        // built in.
        if (!FanIsAlreadyIncluded && FanIsNeeded)
        {
            FanRadioButtonSelection!.Last().IsChecked = true;
        }

        // In the first slot after IM, infeed is forced and the group is hidden. The method returns
        // before the dropdown default below.
        if (IsFirstSlotAfterIm)
        {
            BaseUnitTypeRadioButtonSelection!.IsVisible = false;
            BaseUnitTypeRadioButtonSelection.First().IsChecked = true;
            return;
        }

        // Standard starters default to the non-infeed type; fail-safe starters keep whichever type
        // is checked.
        if (!IsFailsafeMotorStarter)
        {
            BaseUnitTypeRadioButtonSelection!.Last().IsChecked = true;
        }

        // Takes the last entry of the current list, for example the second of the two entries
        // offered for the chosen type.
        BaseUnitDropdownSelection!.Value = BaseUnitDropdownSelection.AvailableValues.Last();
    }

    /// <summary>
    /// Always yields four entries in a fixed order, including accessories whose Mlfb was set to
    /// null, so callers must handle unselected ones.
    /// </summary>
    public IEnumerable<Article> SelectedArticles()
    {
        yield return SelectedBaseUnit.Article;
        yield return SelectedFan.Article;
        yield return SelectedAdditionalDiModule.Article;
        yield return SelectedAdditionalMounting.Article;
    }

    /// <summary>
    /// Each of these helpers yields two base unit numbers for one combination of base unit type,
    /// shutdown mode and device type.
    /// </summary>
    private static IEnumerable<string> failsafeFdi()
    {
        yield return "3RK1908-0AP00-0GP0";
        yield return "3RK1908-0AP00-0KP0";
    }

    private static IEnumerable<string> normalFdi()
    {
        yield return "3RK1908-0AP00-0AP0";
        yield return "3RK1908-0AP00-0BP0";
    }

    private static IEnumerable<string> haFdi()
    {
        yield return "3RK1908-0AP00-0AH0";
        yield return "3RK1908-0AP00-0BH0";
    }

    private static IEnumerable<string> failsafeTerminal()
    {
        yield return "3RK1908-0AP00-0HP0";
        yield return "3RK1908-0AP00-0JP0";
    }

    private static IEnumerable<string> normalTerminal()
    {
        yield return "3RK1908-0AP00-0CP0";
        yield return "3RK1908-0AP00-0DP0";
    }

    private static IEnumerable<string> haTerminal()
    {
        yield return "3RK1908-0AP00-0CH0";
        yield return "3RK1908-0AP00-0DH0";
    }
}
