/*
 * Wraps a machine control panel filter as an article list entry. The panel's number becomes the
 * Mlfb, and the filter stays reachable so that ControlPanelItemViewModel can later read its
 * accessory filters.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.Structure
{
    /// <summary>
    /// Stores the selected <see cref="MachineControlPanelFilter"/>.
    /// </summary>
    public class ControlPanelItem : ArticleListItem
    {
        public ControlPanelItem(MachineControlPanelFilter machineControlPanelFilter)
        {
            Mlfb = machineControlPanelFilter.MachineControlPanel;
            MachineControlPanelFilter = machineControlPanelFilter;
        }

        public MachineControlPanelFilter MachineControlPanelFilter { get; }
    }
}
