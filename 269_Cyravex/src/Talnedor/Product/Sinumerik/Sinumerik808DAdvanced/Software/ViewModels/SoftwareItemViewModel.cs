/*
 * Wraps one SoftwareItem as an article list row. Count and IsSelected read and write the item
 * directly, and each real change tells the update handler that a transaction on the item's model
 * has completed. Max caps the count by both the available space and the per-article maximum. Icon
 * shows the article image, or a shared software icon when there is none.
 */
using System.Windows;
using System.Windows.Media;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.Software.ViewModels;

internal sealed class SoftwareItemViewModel : ArticleListItemViewModel
{
    private readonly SoftwareItem _software;
    private readonly IUpdateHandler _updateHandler;

    public SoftwareItemViewModel(ILocalizationService localizationService, IUpdateHandler updateHandler, SoftwareItem software, int openSpace, int maxSoftware) :
        base(localizationService, software)
    {
        _updateHandler = updateHandler;
        _software = software;
        // Max is min(openSpace + Count, maxSoftware). Example: with openSpace 2 and Count 1, a
        // maximum of 5 gives 3, and a maximum of 2 gives 2.
        Max = openSpace + Count > maxSoftware ? maxSoftware : openSpace + Count;
    }

    public override int Count
    {
        get => _software.Count;
        set
        {
            // Setting the same value returns early, so no transaction is reported for a change
            // that did nothing.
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
            // A new ArticleImage is built on every get. If its Source is not an ImageSource, the
            // application resource is used, and FindResource throws when that key is missing.
            var imageSource = new ArticleImage(Mlfb).Source as ImageSource;

            if (imageSource == null)
            {
                return new SvgIconResource { SvgIconSource = Application.Current.FindResource("Software_Black") };
            }

            return new BitmapIconResource { BitmapIconSource = imageSource };
        }
    }

    public override bool IsSelected
    {
        get => _software.IsSelected;
        set
        {
            if (IsSelected == value)
            {
                return;
            }

            _software.IsSelected = value;
            _updateHandler.TransactionCompleted(_software.Model);
        }
    }
}
