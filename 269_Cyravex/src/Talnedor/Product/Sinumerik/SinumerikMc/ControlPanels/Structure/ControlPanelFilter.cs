using System.Collections.Generic;
using Cyravex.Annotations;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.Structure
{
    /// <summary>
    /// The following class is meant to represent one object of the array in the doc/ControllPanelFilters.json
    /// </summary>
    
    public class ControlPanelFilter
    {
        /// <summary>
        /// Order number of the machine control panel the filter applies to.
        /// </summary>
        [UsedImplicitly]
        public string MachineControlPanel { get; set; } = string.Empty;

        /// <summary>
        /// Accessory entries for this panel; extension modules are gathered from all of them.
        /// </summary>
        [UsedImplicitly]
        public List<AccessoryFilter> AccessoryFilters { get; set; } = new();
    }
}
