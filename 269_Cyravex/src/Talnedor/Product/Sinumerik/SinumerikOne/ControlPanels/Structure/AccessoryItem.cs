/*
 * Wraps one accessory filter as an article list entry whose Count can never be raised above the
 * filter's MaxCount.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.Structure
{
    /// <summary>
    /// Stores the count of the given accessory <see cref="ArticleListItem.Mlfb"/>.
    /// </summary>
    public class AccessoryItem : ArticleListItem
    {
        private int _count;

        public AccessoryItem(MachineControlPanelAccessoryFilter machineControlPanelAccessoryFilter)
        {
            Mlfb = machineControlPanelAccessoryFilter.Mlfb;
            // Multiples are allowed only when the filter permits more than one piece, so MaxCount
            // 1 gives false.
            MultiplesAllowed = machineControlPanelAccessoryFilter.MaxCount > 1;
            MachineControlPanelAccessoryFilter = machineControlPanelAccessoryFilter;
        }

        public MachineControlPanelAccessoryFilter MachineControlPanelAccessoryFilter { get; }

        public override int Count
        {
            get => _count;
            set
            {
                // Values above MaxCount are dropped silently and the old count is kept: with
                // MaxCount 2, setting 3 leaves Count unchanged, while 2 or 0 is stored.
                if (value > MachineControlPanelAccessoryFilter.MaxCount)
                {
                    return;
                }

                _count = value;
            }
        }
    }
}
