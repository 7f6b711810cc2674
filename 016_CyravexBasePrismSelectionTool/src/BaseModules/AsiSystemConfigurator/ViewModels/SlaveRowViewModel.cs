// SlaveRowViewModel and SlaveAccessoryRowViewModel: the rows of the AS-i system's "Slaves" list and of a slave's
// "SlaveAccessoryList" (missing from the first commit; the option names are those the AS-i factory adds).
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.ViewModels;

public class SlaveRowViewModel : ListElementViewModel
{
    public SlaveRowViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
        : base(core, listElementModel)
    {
    }

    [UserSelectionTextOption("SlaveMlfb", OptionStringDisplayTypes.Name | OptionStringDisplayTypes.Code, isEditable: false)]
    public TextOptionViewModel MlfbOption { get; set; }

    [UserSelectionIntegerOption("SlaveCount", NumberOptionDisplayTypes.Default)]
    public NumberOptionViewModel CountOption { get; set; }

    [UserSelectionList("SlaveAccessoryList")]
    public ObservableUserSelectionList Accessories { get; set; }

    /// <summary>
    /// Writes the chosen slave into the row: its article, its count and one accessory row per chosen accessory
    /// (the previous accessory rows are removed).
    /// </summary>
    public void UpdateSlaves(ArticleChooserResult result)
    {
        if (result == null) return;

        MlfbOption.SelectedValue = result.MainArticleMlfb;
        CountOption.SelectedValue = result.Multiplier;

        foreach (var row in Accessories.ToList())
        {
            Core.RemoveListElement(row.ListElementModel);
        }

        foreach (var accessoryMlfb in result.AccessoryMlfbs ?? Enumerable.Empty<string>())
        {
            var accessoryRow = new SlaveAccessoryRowViewModel(Core, Accessories.CreateNewElement());
            accessoryRow.Refresh();
            accessoryRow.AccessoryMlfbOption.SelectedValue = accessoryMlfb;
        }

        Refresh();
    }
}

public class SlaveAccessoryRowViewModel : ListElementViewModel
{
    public SlaveAccessoryRowViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
        : base(core, listElementModel)
    {
    }

    [UserSelectionTextOption("SlaveAccessoryMlfb", OptionStringDisplayTypes.Name | OptionStringDisplayTypes.Code, isEditable: false)]
    public TextOptionViewModel AccessoryMlfbOption { get; set; }
}
