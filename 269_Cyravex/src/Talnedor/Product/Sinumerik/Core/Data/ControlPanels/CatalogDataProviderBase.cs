/*
 * Abstract contract for control panel catalog data: panel filters, panel lists, accessory lists
 * and a per-accessory maximum count, which the accessories configurator reads to build its items.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels
{
	internal abstract class CatalogDataProviderBase
	{
        public abstract IEnumerable<MachineControlPanelFilter> GetMachineControlPanelFilters(string controllerMlfb = null);

        public abstract IEnumerable<string> GetMachineControlPanelAccessories(Device device);

        public abstract IEnumerable<string> GetMachineControlPanels(string ppuMlfb);

        public abstract int MaximumAccessoryAmount(string accessoryMlfb);
    }
}
