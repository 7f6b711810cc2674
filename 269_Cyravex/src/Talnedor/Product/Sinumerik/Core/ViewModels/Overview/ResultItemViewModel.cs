/*
 * One row of the result tree holds its name, count, Mlfb, type, icon, price and children, and
 * raises a change notification only when a value actually changes. Setting Mlfb starts a
 * fire-and-forget price lookup for that single article, which writes the unit price back on the UI
 * dispatcher. The master view model may later overwrite Price with a total that is multiplied by
 * the count, and whichever write comes last wins. Icon and Price depend on Type, so Type decides
 * what the view shows. The info command opens an article popup for any non-empty Mlfb.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper;
using Cyravex.Base.Ui.Controls;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.Overview;

internal class ResultItemViewModel : ViewModelBase
{
    private readonly IPriceService         _priceService;
    private          string                _price;
    private          ResultItemType        _type;
    private          IconResource          _icon;
    private          ObservableCollection<ResultItemViewModel> _children = [];
    private          string                _count = "";
    private          string                _mlfb  = "";
    private          string                _name  = "";

    private readonly Cyravex.Base.Windows.Prism.Dialogs.IDialogService _dialogService;
    private readonly IPopupService _popupService;


    /// <summary>
    /// Every item starts its own price request once the factory's initializer has set the order
    /// number.
    /// </summary>
    public ResultItemViewModel(IPriceService priceService, Cyravex.Base.Windows.Prism.Dialogs.IDialogService dialogService, IPopupService popupService)
    {
        _priceService  = priceService;
        _dialogService = dialogService;
        _popupService  = popupService;

        ShowInfoCommand = new DelegateCommand(ShowSoftwareInfo);
    }

    public ICommand ShowInfoCommand { get; set; }

    public ObservableCollection<ResultItemViewModel> Children
    {
        get => _children;
        set
        {
            if (_children == value)
            {
                return;
            }

            _children = value;
            OnPropertyChanged(nameof(Children));
        }
    }

    /// <summary>
    /// Count is kept as a string, and the master parses it back with int.TryParse when computing
    /// totals.
    /// </summary>
    public string Count
    {
        get => _count;
        set
        {
            if(_count == value)
            {
                return;
            }

            _count = value;
            OnPropertyChanged(nameof(Count));
        }
    }

    /// <summary>
    /// A new resource is built on every read. Folder and Device use SVG resources, Article uses the
    /// article image for its Mlfb or falls back to the device SVG, and other types return the
    /// stored value. The setter's value is therefore shown only for Custom and unknown types.
    /// </summary>
    public IconResource Icon
    {
        get
        {
            switch(Type)
            {
                case ResultItemType.Folder:
                    return new SvgIconResource {SvgIconSource = Application.Current.FindResource("Folder_Black"),};
                case ResultItemType.Device:
                    return new SvgIconResource {SvgIconSource = Application.Current.FindResource("Device_Black"),};
                case ResultItemType.Article:
                    var bitmapSource = new ArticleImage(Mlfb).Source;
                    if(bitmapSource != null)
                    {
                        return new BitmapIconResource {BitmapIconSource = bitmapSource,};
                    }

                    return new SvgIconResource {SvgIconSource = Application.Current.FindResource("Device_Black"),};
                case ResultItemType.Custom:
                    return _icon;
                default:
                    return _icon;
            }
        }
        set
        {
            _icon = value;
            OnPropertyChanged(nameof(Icon));
        }
    }

    public string Mlfb
    {
        get => _mlfb;
        set
        {
            if(_mlfb == value)
            {
                return;
            }

            _mlfb = value;
            OnPropertyChanged(nameof(Mlfb));
            // The returned task is discarded, so the setter does not observe errors from the
            // lookup. Each distinct non-empty Mlfb starts one request.
            _ = TryReceivePrice();
        }
    }

    public string Name
    {
        get => _name;
        set
        {
            if(_name == value)
            {
                return;
            }

            _name = value;
            OnPropertyChanged(nameof(Name));
        }
    }

    public string Price
    {
        // Rows that are not articles report an empty price even when _price holds a value.
        get => Type == ResultItemType.Article ? _price : "";
        set
        {
            if(_price == value)
            {
                return;
            }

            _price = value;
            OnPropertyChanged(nameof(Price));
        }
    }

    public ResultItemType Type
    {
        get => _type;
        set
        {
            if(_type == value)
            {
                return;
            }

            _type = value;
            OnPropertyChanged(nameof(Type));
        }
    }

    /// <summary>
    /// Uses the same Mlfb check as ShowSoftwareInfo and additionally requires an Article row.
    /// </summary>
    public bool IsInfoButtonVisible => Type == ResultItemType.Article && !string.IsNullOrEmpty(Mlfb);

    private void ShowSoftwareInfo()
    {
        if (!string.IsNullOrEmpty(Mlfb))
        {
            InformationHelper.ShowArticlePopup(Mlfb, false, _dialogService, _popupService);
        }
    }

    private async Task TryReceivePrice()
    {
        // An empty Mlfb, as on folder and custom rows, means no request is made.
        if(string.IsNullOrEmpty(_mlfb))
        {
            return;
        }

        var price = await _priceService.GetPriceInformation(_mlfb);
        // The price is written on the UI thread, and if there is no dispatcher it is not written
        // at all. Without a received price it is cleared. The unit price is formatted with
        // ToString and carries no currency.
        Application.Current.Dispatcher?.Invoke((() => Price = price.PriceDateReceived ? price.Price.ToString() : string.Empty));
    }
}
