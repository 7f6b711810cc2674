/*
 * View model for one accessory row that reads and writes straight through to its AccessoryItem,
 * with Max taken from the accessory filter's MaxCount.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.ViewModels
{
    internal sealed class ControlPanelAccessoryViewModel : ArticleListItemViewModel
    {
        private readonly AccessoryItem _accessoryItem;

        public ControlPanelAccessoryViewModel(ILocalizationService localizationService, AccessoryItem accessoryItem)
            : base(localizationService, accessoryItem)
        {
            _accessoryItem = accessoryItem;
            Max = accessoryItem.MachineControlPanelAccessoryFilter.MaxCount;
        }

        public override int Count
        {
            get => _accessoryItem.Count;
            set
            {
                // Unchanged values are ignored; any other value goes to AccessoryItem, which drops
                // anything above MaxCount.
                if (Count == value)
                {
                    return;
                }

                _accessoryItem.Count = value;
            }
        }

        public override bool IsSelected
        {
            get => _accessoryItem.IsSelected;
            set
            {
                if (IsSelected == value)
                {
                    return;
                }

                _accessoryItem.IsSelected = value;
                // Selecting sets the count to 1 and deselecting sets it to 0; if MaxCount is 0,
                // AccessoryItem rejects the 1, leaving the item selected with Count 0.
                _accessoryItem.Count = value ? 1 : 0;
            }
        }
    }
}
