using System.Collections.Generic;
using Cyravex.Annotations;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.Structure
{
    /// <summary>
    /// The following class is meant to represent one object of the array in the doc/ControlPanelAccessoryFilter.json
    /// </summary>
    
    public class AccessoryFilter
    {
        /// <summary>
        /// Order numbers of extension modules allowed with the panel; CatalogDataProviderMc limits
        /// each of these to one.
        /// </summary>
        [UsedImplicitly]
        public List<string> AllowedExtensionModules { get; set; } = new();

        /// <summary>
        /// Order number of the panel this entry applies to.
        /// </summary>
        [UsedImplicitly]
        public string Panel { get; set; } = string.Empty;
    }
}
