/*
 * Popup wrapper around a technical compare area. The constructor and each Refresh dispose any
 * previous area and create a new one through TechnicalCompareFactory, then Refresh loads the given
 * order numbers into it. Selecting an article in the area closes the popup with OkSelected and
 * passes the chosen order number as the result.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.AppComponents;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels.Popups;

internal class TechnicalCompareWrapperViewModel : BasePopupViewModel
{
  private ITechnicalCompareArea _compareArea;
  private readonly IDialogService _dialogService;
  public TechnicalCompareWrapperViewModel(IDialogService dialogService)
  {
    _dialogService = dialogService;
    DefineCompareArea();
  }

  public ITechnicalCompareArea CompareArea
  {
    get => _compareArea;
    set
    {
      _compareArea = value;
      RaisePropertyChanged(nameof(CompareArea));
    }
  }

  /// <summary>
  /// Both the constructor and Refresh call this, so every refresh starts from a freshly created
  /// area.
  /// </summary>
  private void DefineCompareArea()
  {
    ResetCompareArea();
        
    // FromCurrentSynchronizationContext throws InvalidOperationException when the calling thread
    // has no synchronization context, so construction and Refresh must run on such a thread, such
    // as the UI thread.
    CompareArea = TechnicalCompareFactory.GetTechnicalCompareArea(shouldArticleCompare: true, new object[]
                                                                                  {
                                                                                    TaskScheduler.FromCurrentSynchronizationContext(),
                                                                                    TechnicalCompareOptions.Scopes, 
                                                                                    TechnicalCompareOptions.DataCompletion 
                                                                                  },
                                                                  SelectArticle, _dialogService);
  }

  public void Refresh(IEnumerable<string> mlfbsToCompare, bool ignoreProductGroups = false)
  {
    base.Refresh();
    DefineCompareArea();
    // mlfbsToCompare must be non-null because it is copied with ToList. The null check covers a
    // factory that returns no area, and an empty second list is passed.
    CompareArea?.Refresh(mlfbsToCompare.ToList(), new List<string>(), false, ignoreProductGroups);
  }

  public override void Reset()
  {
    ResetCompareArea();
    base.Reset();
  }

  private void ResetCompareArea()
  {
    // The old area is disposed and then cleared, so a later Reset or redefine does not dispose it
    // again.
    CompareArea?.Dispose();
    CompareArea = null;
  }

  private void SelectArticle(string selectedMlfb)
  {
    ClosePopup(PopupCloseStates.OkSelected, selectedMlfb);
  }
}
