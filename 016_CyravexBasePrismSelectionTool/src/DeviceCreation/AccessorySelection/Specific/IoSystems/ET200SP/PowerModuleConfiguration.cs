/*
 * Offers one fixed base-unit article number for a power module and copies the chosen number into
 * SelectedArticle. Init fills the list and attaches the change handler. It then copies the initial
 * selection once, because the handler reacts only to later changes. The presenter is built on
 * SelectedArticle afterwards, and context filtering does nothing.
 */
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Annotations;
using Cyravex.Base.SelectionEngine;
using Cyravex.Base.SelectionEngine.Options;
using Cyravex.Base.SelectionEngine.Options.Article;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;
using ArticleOption = Cyravex.Base.SelectionEngine.Options.Article.ArticleOption;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection.Specific.IoSystems.ET200SP;

class PowerModuleConfiguration : AccessorySelectionConfiguration
{
    public MlfbSelectionOption ExPowerModuleBaseUnitSelection { get; private set; }

    public ArticleOption SelectedArticle { get; } = new ArticleOption();

    public ArticlePresentationOption ArticlePresenter { get; private set; }

    public override void Init(Device device, IArticle forArticle, [CanBeNullAttribute] Slot targetSlot, string accessoryType, ITstServiceWrapper tstServiceWrapper)
    {
        base.Init(device, forArticle, targetSlot, accessoryType, tstServiceWrapper);
        ExPowerModuleBaseUnitSelection = new MlfbSelectionOption(tstServiceWrapper);

        SetBaseUnitSelection();

        ExPowerModuleBaseUnitSelection.PropertyChanged += (_, _) => SetArticleMlfbForPowerModule();

        SetArticleMlfbForPowerModule();
        ArticlePresenter = SelectedArticle.PresentAs(ImageTypes.Picture);
    }

    private void SetBaseUnitSelection()
    {
        ExPowerModuleBaseUnitSelection.ChangeMlfbSelection(ExPowerModuleBaseUnitMlfbs());
        // This text key is the same infeed info key that the other base-unit configuration uses.
        ExPowerModuleBaseUnitSelection.DisplayName = "AccessorySelection.BaseUnitInfeed.Info";
    }

    private IEnumerable<string> ExPowerModuleBaseUnitMlfbs()
    {
        yield return "6DL1193-6BP00-0DW0";
    }

    private void SetArticleMlfbForPowerModule()
    {
        // An empty or missing selection keeps the last article number.
        if (string.IsNullOrEmpty(ExPowerModuleBaseUnitSelection?.SelectedMlfb))
        {
            return;
        }

        SelectedArticle.Mlfb.Value = ExPowerModuleBaseUnitSelection?.SelectedMlfb;
    }

    /// <summary>
    /// Does nothing, so the list stays the same for every slot and device.
    /// </summary>
    internal override void FilterSelectionByContext()
    {
    }
}
