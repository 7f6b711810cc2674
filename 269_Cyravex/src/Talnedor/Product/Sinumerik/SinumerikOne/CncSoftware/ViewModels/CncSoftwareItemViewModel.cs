/*
 * Presents one CNC software article in a selectable list and writes changes straight through to
 * the wrapped CncSoftwareItem. Changing Count or IsSelected updates the item and then reports the
 * item's Model to the update handler through TransactionCompleted. The details popup is opened
 * with the dialog and popup services passed in.
 */
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Ui.Controls;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.CncSoftware.ViewModels;

internal class CncSoftwareItemViewModel : ArticleListItemViewModel
{
    private readonly CncSoftwareItem _software;
    private readonly IUpdateHandler _updateHandler;
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;

    public CncSoftwareItemViewModel(ILocalizationService localizationService, IUpdateHandler updateHandler, CncSoftwareItem software, int maxSoftware,
        IDialogService dialogService, IPopupService popupService)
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
            // A call with the current value returns early, so it raises no transaction.
            if (Count == value)
            {
                return;
            }

            _software.Count = value;
            _updateHandler.TransactionCompleted(_software.Model);
        }
    }

    public override IconResource Icon
    {
        get
        {
            var bitmap = new ArticleImage(Mlfb).Source;
            // Uses the shared Software_Black SVG resource when no article bitmap exists.
            return bitmap is null
                ? new SvgIconResource { SvgIconSource = Application.Current.FindResource("Software_Black") }
                : new BitmapIconResource { BitmapIconSource = bitmap };
        }
    }

    public override bool IsSelected
    {
        get => _software.IsSelected;
        set
        {
            // Only a change from unselected to selected gets past this check; setting false on a
            // selected item is ignored, so this setter never deselects. Before selecting, it
            // clears the model's SelectedCncSoftwareWithCount, so choosing this article replaces
            // whatever was in that collection.
            if (IsSelected == value || IsSelected)
            {
                return;
            }

            _software.Model.SelectedCncSoftwareWithCount.Clear();
            _software.IsSelected = value;
            _updateHandler.TransactionCompleted(_software.Model);
        }
    }

    public ICommand ShowInfoCommand { get; }

    private void ShowArticleDetails()
    {
        InformationHelper.ShowArticlePopup(Mlfb, false, _dialogService, _popupService);
    }
}
