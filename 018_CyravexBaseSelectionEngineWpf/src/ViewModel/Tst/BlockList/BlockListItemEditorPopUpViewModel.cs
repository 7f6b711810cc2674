// BlockListItemEditorPopUpViewModel: what the block-list item editor popup shows, the view model of the edited item
// (missing from the first commit).
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;

namespace Cyravex.Base.SelectionEngine.Wpf.ViewModel.Tst.BlockList;

public class BlockListItemEditorPopUpViewModel
{
    public BlockListItemEditorPopUpViewModel(IOptionViewModel item)
    {
        Item = item;
    }

    public IOptionViewModel Item { get; }
}
