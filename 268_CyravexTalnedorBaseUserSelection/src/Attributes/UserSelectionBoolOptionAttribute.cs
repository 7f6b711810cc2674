/*
 * Marks a property as a yes/no option; when asked, it builds a YesNoOptionViewModel for the given
 * core and parent composition, using the attribute's OptionName as the option's name.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;

public class UserSelectionBoolOptionAttribute : UserSelectionOptionAttribute
{
    public UserSelectionBoolOptionAttribute(string optionName)
        : base(optionName)
    {
    }

    public override CompositionViewModel CreateOption(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition parent)
    {
        return new YesNoOptionViewModel(core, parent, OptionName);
    }
}
