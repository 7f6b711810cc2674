/*
 * Supplies the control panel filters, each pairing a panel with its accessory filters, by loading
 * an embedded JSON resource through the static GenericJsonLoader on each LoadFilter call.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.ControlPanels.Structure
{
    internal class ControlPanelAccessoriesLoader : IControlPanelAccessoriesLoader
    {
        public IEnumerable<MachineControlPanelFilter> LoadFilter()
        {
            return GenericJsonLoader.LoadItems<MachineControlPanelFilter>("Cyravex.Tst.Product.Sinumerik.SinumerikOne.ControlPanels.Structure.ControlPanelAccessories.json");
        }
    }
}
