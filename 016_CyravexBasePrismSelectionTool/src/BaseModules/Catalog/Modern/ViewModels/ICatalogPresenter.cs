// ICatalogPresenter: the interface that MasterViewModel implements and its callers use (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels;

/// <summary>
/// Extends IDisposable, so whoever obtains a presenter must dispose it.
/// </summary>
public interface ICatalogPresenter : IDisposable
{
    DelegateCommand OpenSmartAssistantPopup { get; }
    CatalogItemViewModel SelectedCatalogItem { get; set; }
    DelegateCommand<ICatalogItem> SelectNavigationCommand { get; }
    bool ShowSmartAssistantButton { get; }
    bool IsSmartAssistantActive { get; }
    /// <summary>
    /// Both arguments are optional and default to null. The result of the popup is returned to the
    /// caller.
    /// </summary>
    CatalogResult ShowPopup(string popupTitleId = null, Type catalogPopupViewType = null);
    /// <summary>
    /// The event carries the same CatalogResult type that ShowPopup returns.
    /// </summary>
    event Action<CatalogResult> CatalogFinished;
    void Refresh();
    void Reset();
}
