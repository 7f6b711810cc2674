/*
 * Marks a property as an article option; when asked, it builds an ArticleOptionViewModel for the
 * given core and parent composition, using the attribute's OptionName as the option's name.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;

public class UserSelectionArticleOptionAttribute : UserSelectionOptionAttribute
{
    public UserSelectionArticleOptionAttribute(string optionName)
        : base(optionName)
    {
    }

    public override CompositionViewModel CreateOption(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition parent)
    {
        return new ArticleOptionViewModel(core, parent, OptionName);
    }
}
