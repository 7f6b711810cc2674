// IAccessorySelector: an accessory chooser shown in a popup (the article chooser's and the user-selection chooser's),
// the members both implement and their wrappers call (missing from the first commit).
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;

public interface IAccessorySelector : IViewModelBase
{
    bool IsUserSelectionSlector { get; }

    bool ApplySelectionCommandCanExecute();

    event Action SelectionChanged;
}
