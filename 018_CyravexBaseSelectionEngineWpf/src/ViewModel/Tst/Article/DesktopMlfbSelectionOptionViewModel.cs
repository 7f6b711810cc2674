/*
 * Binds an MlfbSelectionOption to the predefined-option base view model with
 * ConflictingMlfbWrapper as the second type argument. It adds no behaviour of its own.
 */
using Cyravex.Base.SelectionEngine.Options.Article;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Predefined;

namespace Cyravex.Base.SelectionEngine.Wpf.ViewModel.Tst.Article;

internal class DesktopMlfbSelectionOptionViewModel :
    PredefinedOptionViewModel<MlfbSelectionOption, ConflictingMlfbWrapper>
{
    public DesktopMlfbSelectionOptionViewModel(MlfbSelectionOption listOption) : base(listOption)
    {
    }
    
    //Needed for decoration
    public DesktopMlfbSelectionOptionViewModel()
    {
    }
}
