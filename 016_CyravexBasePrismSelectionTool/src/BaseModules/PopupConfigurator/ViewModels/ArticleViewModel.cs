/*
 * Configuration item view model for an ArticleItem. It exposes the Article together with the price
 * and commercial data that PriceLoader fills in later. The setters raise property change so bound
 * views refresh when prices arrive. ShowInformation opens the article popup through the info
 * helper, using the dialog and popup services given at construction.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels;

public class ArticleViewModel : ConfigurationItemViewModel
{
    private string _articlePrice;
    private CommercialData _commercialData;
    /// <summary>
    /// A view model the view can place beside the item header. Callers set it, and it stays null
    /// until they do.
    /// </summary>
    private ViewModelBase _contentRightOfHeader;
    private readonly Base.Windows.Prism.Dialogs.IDialogService _dialogService;
    private readonly Cyravex.Windows.Prism.Popup.IPopupService _popupService;

    public ArticleViewModel(ArticleItem articleItem, IConfigurationItemViewModelFactory vmFactory, InformationHelper infoHelper, Cyravex.Base.Windows.Prism.Dialogs.IDialogService dialogService, Cyravex.Windows.Prism.Popup.IPopupService popupService) : base(articleItem, vmFactory, infoHelper)
    {
        _dialogService = dialogService;
        _popupService = popupService;
        // Kept separately from the base item so that price matching and the information popup can
        // reach the Article directly.
        Article = articleItem.Article;
    }

    public Article Article { get; }

    public string ArticlePrice
    {
        get => _articlePrice;
        set
        {
            _articlePrice = value;
            OnPropertyChanged();
        }
    }

    public CommercialData CommercialData
    {
        get => _commercialData;
        set
        {
            _commercialData = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Read from the Article on every access, and no change notification is raised for it.
    /// </summary>
    public int ProposedOrderQuantity => Article.ProposedOrderQuantity;
    
    public override void ShowInformation()
    {
        InfoHelper.ShowArticlePopup(Article, _dialogService, _popupService);
    }

    public ViewModelBase ContentRightOfHeader
    {
        get => _contentRightOfHeader;
        set
        {
            _contentRightOfHeader = value;
            OnPropertyChanged();
        }
    }
}
