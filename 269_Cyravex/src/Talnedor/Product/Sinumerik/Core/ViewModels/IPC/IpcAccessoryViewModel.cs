/*
 * Keeps an accessory item's count tied to its selection: selecting sets it to one, deselecting to
 * zero.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.IPC;

internal class IpcAccessoryViewModel : ArticleListItemViewModel
{
    public IpcAccessoryViewModel(ILocalizationService localizationService, Model.ArticleListItem item)
        : base(localizationService, item)
    {
    }

    public override bool IsSelected
    {
        get => ListItem.IsSelected;
        set
        {
            // Skipping unchanged values keeps a repeated set from resetting an existing count.
            if (IsSelected == value)
                return;
            ListItem.IsSelected = value;
            ListItem.Count = value ? 1 : 0;
        }
    }
}
