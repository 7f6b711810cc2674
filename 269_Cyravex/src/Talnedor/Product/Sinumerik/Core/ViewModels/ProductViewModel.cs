/*
 * List row for one product. It wraps a new ProductItem built from the Mlfb and offers a command
 * that opens the article information popup. It exposes selection, which raises change
 * notifications, and a flag for showing the axis-exceeded error. Equality and hashing depend only
 * on Mlfb, so two rows for the same product count as equal in collections and hash sets.
 */
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Base.Windows.Prism.Dialogs;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

internal class ProductViewModel : ArticleListItemViewModel
{
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private bool _showAxisExceededError;

    public ICommand ShowInfoCommand { get; }

    public ProductViewModel(string mlfb, ILocalizationService localizationService, IDialogService dialogService, IPopupService popupService)
        : base(localizationService, new ProductItem(mlfb))
    {
        _dialogService = dialogService;
        _popupService = popupService;
        ShowInfoCommand = new DelegateCommand(ShowArticleInfo);
    }

    /// <summary>
    /// Opens the article popup for this row's Mlfb through the dialog and popup services.
    /// </summary>
    private void ShowArticleInfo()
    {
        InformationHelper.ShowArticlePopup(Mlfb, false, _dialogService, _popupService);
    }
    public override bool IsSelected
    {
        get => ListItem.IsSelected;
        set
        {
            // The selection is stored on the wrapped ProductItem. A notification is raised only
            // when the value changes.
            if (IsSelected == value)
                return;

            ListItem.IsSelected = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Set from outside. A change is raised only when the value differs.
    /// </summary>
    public bool ShowAxisExceededError
    {
        get => _showAxisExceededError;
        set
        {
            if (_showAxisExceededError == value)
                return;

            _showAxisExceededError = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Compares Mlfb with ordinal, case-sensitive string equality. Any other type, including null,
    /// is unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is not ProductViewModel productViewModel)
            return false;

        return Mlfb.Equals(productViewModel.Mlfb);
    }

    /// <summary>
    /// The hash comes from Mlfb, matching Equals, so rows that are equal also hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return Mlfb.GetHashCode();
    }
}
