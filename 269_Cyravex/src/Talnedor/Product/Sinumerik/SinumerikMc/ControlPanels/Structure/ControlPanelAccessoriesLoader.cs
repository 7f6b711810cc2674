/*
 * Each call reads the resource again through GenericJsonLoader and returns the resulting
 * MachineControlPanelFilter items; CatalogDataProviderMc, given this loader, keeps only the entry
 * whose panel matches its control panel.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.Structure
{
    /// <summary>
    /// The following class is meant to load the doc/ControlPanelAccessories.json
    /// </summary>
    internal class ControlPanelAccessoriesLoader : IControlPanelAccessoriesLoader
    {
        public IEnumerable<MachineControlPanelFilter> LoadFilter()
        {
            return GenericJsonLoader.LoadItems<MachineControlPanelFilter>(
                "Cyravex.Tst.Product.Sinumerik.SinumerikMc.ControlPanels.Structure.ControlPanelAccessories.json");
        }
    }
}
