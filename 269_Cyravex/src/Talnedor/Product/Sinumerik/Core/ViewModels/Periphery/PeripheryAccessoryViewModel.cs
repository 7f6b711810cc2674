/*
 * Binds a periphery accessory item to a list row. Count and selection are read and written
 * straight on the item. Selecting sets the count to 1 and deselecting sets it to 0. The upper
 * limit comes from the item's MaxCount.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.Periphery;

internal sealed class PeripheryAccessoryViewModel : ArticleListItemViewModel
{
    private readonly PeripheryAccessoryItem _accessoryItem;

    public override int Count
    {
        get => _accessoryItem.Count;
        set
        {
            // Writes the item only on a real change. No change notification is raised here.
            if (Count == value)
                return;

            _accessoryItem.Count = value;
        }
    }

    public override bool IsSelected
    {
        get => _accessoryItem.IsSelected;
        set
        {
            if (IsSelected == value)
                return;

            _accessoryItem.IsSelected = value;
            // Example: ticking the row sets Count to 1 and unticking sets it to 0. Setting Count
            // alone leaves IsSelected unchanged.
            _accessoryItem.Count = value ? 1 : 0;
        }
    }

    public PeripheryAccessoryViewModel(ILocalizationService localizationService, PeripheryAccessoryItem accessoryItem)
        : base(localizationService, accessoryItem)
    {
        _accessoryItem = accessoryItem;
        Max = accessoryItem.Data.MaxCount;
    }
}
