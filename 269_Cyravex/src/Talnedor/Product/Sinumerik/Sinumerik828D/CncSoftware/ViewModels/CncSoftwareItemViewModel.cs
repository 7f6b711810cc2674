/*
 * Adapts one CNC software article into a list item whose count and selection live on the wrapped
 * CncSoftwareItem, not on the view model. The Count and IsSelected setters write straight through
 * to that item. They then call the update handler's TransactionCompleted with the item's Model,
 * but only when the value actually changes. The icon is rebuilt on every read: it uses the article
 * image for the Mlfb when one exists, or a themed software icon otherwise. The info command opens
 * the article popup for the same Mlfb.
 */
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Ui.Controls;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.CncSoftware.ViewModels;

internal class CncSoftwareItemViewModel : ArticleListItemViewModel
{
    private readonly CncSoftwareItem _software;
    private readonly IUpdateHandler _updateHandler;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;

    /// <summary>
    /// The software item goes both to the base class and to _software, so the base and this class
    /// read the same instance. maxSoftware becomes the inherited Max.
    /// </summary>
    public CncSoftwareItemViewModel(ILocalizationService localizationService, IUpdateHandler updateHandler, CncSoftwareItem software, int maxSoftware, IDialogService dialogService, IPopupService popupService)
        : base(localizationService, software)
    {
        _updateHandler = updateHandler;
        _software = software;
        _dialogService = dialogService;
        _popupService = popupService;
        Max = maxSoftware;
        ShowInfoCommand = new DelegateCommand(ShowArticleDetails);
    }

    public override int Count
    {
        get => _software.Count;
        set
        {
            // Assigning the value already held, for example a binding writing 3 back over 3,
            // returns early so that no TransactionCompleted call is made for a no-op change.
            if (Count == value)
            {
                return;
            }

            _software.Count = value;
            // The handler is called only after the item has been written, so it receives the model
            // with the new count already in place.
            _updateHandler.TransactionCompleted(_software.Model);
        }
    }

    public override IconResource Icon
    {
        get
        {
            // No image is cached, so each read of Icon builds a new ArticleImage. A null Source is
            // the only case that selects the SVG fallback.
            var articleImage = new ArticleImage(Mlfb).Source;
            if (articleImage == null)
            {
                // Fallback to software icon if no article image exists.
                var resource = Application.Current.FindResource("Software_Black");
                // FindResource throws when the key cannot be resolved, so the "Software_Black"
                // resource must be available in the application's resources.
                return new SvgIconResource { SvgIconSource = resource };
            }
            else
            {
                return new BitmapIconResource(){BitmapIconSource = articleImage};
            }

        }
    }

    public override bool IsSelected
    {
        get => _software.IsSelected;
        set
        {
            // As with Count, setting the current selection again returns before the model is
            // touched or the handler is notified.
            if (IsSelected == value)
            {
                return;
            }

            _software.IsSelected = value;
            _updateHandler.TransactionCompleted(_software.Model);
        }
    }

    public ICommand ShowInfoCommand { get; }

    /// <summary>
    /// Opens the article popup for this item's Mlfb through the dialog and popup services passed to
    /// the constructor.
    /// </summary>
    private void ShowArticleDetails() => InformationHelper.ShowArticlePopup(Mlfb, false, _dialogService, _popupService);
}
