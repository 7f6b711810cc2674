/*
 * Serves machine control panel data from a fixed list of filters supplied at construction. The
 * device, ppuMlfb and controllerMlfb arguments are ignored, so every query answers from the whole
 * list. Accessories are flattened across all panels, and an accessory with no listed limit falls
 * back to 999.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels
{
    internal class CatalogDataProvider : CatalogDataProviderBase
    {
        private const    int                                  MaximumIfNotLimitedFromData = 999;
        private readonly IEnumerable<MachineControlPanelFilter> _controlPanelFilters;

        public CatalogDataProvider(IEnumerable<MachineControlPanelFilter> filters)
        {
            _controlPanelFilters = filters;
        }

        public override IEnumerable<string> GetMachineControlPanelAccessories(Business.SelectionTool.Model.Device device)
        {
            // An accessory listed under several panels appears once per panel, so the result can
            // contain duplicates.
            return _controlPanelFilters.SelectMany(cpf => cpf.AccessoryFilters).Select(ac => ac.Mlfb);
        }

        public override IEnumerable<string> GetMachineControlPanels(string ppuMlfb)
        {
            return GetMachineControlPanels().Select(cpf => cpf.MachineControlPanel);
        }

        public override IEnumerable<MachineControlPanelFilter> GetMachineControlPanelFilters(string controllerMlfb = null)
        {
            return GetMachineControlPanels();
        }

        public IEnumerable<MachineControlPanelFilter> GetMachineControlPanels()
        {
            return _controlPanelFilters;
        }

        public override int MaximumAccessoryAmount(string accessoryMlfb)
        {
            // Takes the first accessory with a matching Mlfb across all panels; for example, an
            // Mlfb listed under two panels with MaxCount 2 and then 5 gives 2, and an unlisted
            // Mlfb gives 999.
            return _controlPanelFilters.SelectMany(cpf => cpf.AccessoryFilters).FirstOrDefault(ac => ac.Mlfb == accessoryMlfb)?.MaxCount ?? MaximumIfNotLimitedFromData;
        }
    }
}
