/*
 * Abstract base for items in the overview tree, identified by an Mlfb. Icon and Name are computed
 * from Mlfb on every read. Subclasses supply the children, the count and the display flags.
 */
using System.Collections.ObjectModel;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

internal abstract class OverviewItemViewModel : ViewModelBase, IOverviewItemViewModel
{
    private string _mlfb;

    /// <summary>
    /// Starts with an empty Mlfb, not null, so Icon looks up the empty string and not the fallback
    /// image.
    /// </summary>
    protected OverviewItemViewModel(ILocalizationService localizationService) : this(string.Empty, localizationService)
    {
    }

    protected OverviewItemViewModel(string mlfb, ILocalizationService localizationService)
    {
        _mlfb = mlfb;
        LocalizationService = localizationService;
    }

    protected ILocalizationService LocalizationService { get; }

    public IconResource Icon
    {
        get
        {
            // Only a null Mlfb falls back to the "OtherDevice" image key.
            var imageSource = Mlfb == null
                ? new ArticleImage("OtherDevice").Source
                : new ArticleImage(Mlfb).Source;

            // Returns no icon when the image has no source, so the view can show nothing instead
            // of an empty bitmap.
            return imageSource == null
                ? null
                : new BitmapIconResource { BitmapIconSource = imageSource };
        }
    }

    public string Mlfb
    {
        get => _mlfb;
        set
        {
            // Raises a change only when the value actually differs. Icon and Name get no
            // notification of their own here.
            if (_mlfb == value)
                return;

            _mlfb = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Null is turned into an empty string before the localized text lookup.
    /// </summary>
    public virtual string Name => LocalizationService.GetArticleText(Mlfb ?? string.Empty).Name;

    public abstract ObservableCollection<IOverviewItemViewModel> Children { get; }
    public abstract int Count { get; set; }
    public abstract bool ShowCommands { get; }
    public abstract bool ShowCount { get; }
}
