/*
 * Wraps a catalog presenter as popup content: the title comes from a text lookup on the title id,
 * the presenter's completion event stores its result and closes the popup with it, and refresh and
 * reset reach the presenter too.
 */
using System.Diagnostics.CodeAnalysis;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels;

[SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Necessary to avoid too many interfaces.")]
public class PopupServiceWrapperViewModel : BasePopupViewModel
{
    public PopupServiceWrapperViewModel(string popupTitleId, ICatalogPresenter catalogPresenter, ITextAppComponent textAppComponent)
    {
        PopupTitleId = popupTitleId;
        Content = catalogPresenter;
        // The handler removes itself on the first completion, so later events from the same
        // presenter do not close the popup again.
        Content.CatalogFinished += OnCatalogFinished;
        PopupName = textAppComponent.GetText(popupTitleId);
    }

    /// <summary>
    /// Stays null until the presenter reports completion.
    /// </summary>
    public CatalogResult CatalogResult { get; private set; } = null!;
    public ICatalogPresenter Content { get; }
    public string PopupTitleId { get; }
    public string PopupName { get; }

    private void OnCatalogFinished(CatalogResult catalogResult)
    {
        Content.CatalogFinished -= OnCatalogFinished;
        CatalogResult = catalogResult;

        ClosePopup(PopupCloseStates.Undefined, CatalogResult);
    }

    public override void Refresh()
    {
        base.Refresh();
        Content.Refresh();
    }

    public override void Reset()
    {
        Content.Reset();
        base.Reset();
    }
}
