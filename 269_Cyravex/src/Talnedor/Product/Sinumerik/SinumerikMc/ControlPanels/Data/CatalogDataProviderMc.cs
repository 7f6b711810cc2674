/*
 * Supplies the control panel catalog data for SinumerikMc from two loaded filter sets. The
 * constructor keeps the first ControlPanelFilter and the accessory filter whose
 * MachineControlPanel matches it. If no accessory filter matches, it falls back to a new
 * MachineControlPanelFilter. After that, every query answers from these two objects and ignores
 * its arguments, giving one machine control panel, its accessories, and an amount limit per
 * accessory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.Structure;


namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.ControlPanels.Data
{
    internal class CatalogDataProviderMc : CatalogDataProviderBase
    {
        private readonly ControlPanelFilter _controlPanelFilter;
        private readonly MachineControlPanelFilter _machineControlPanelFilter;

        public CatalogDataProviderMc(IControlPanelFiltersLoader controlPanelFiltersLoader,
            IControlPanelAccessoriesLoader controlPanelAccessoriesLoader)
        {
            // First throws if the filters loader yields no items, so at least one
            // ControlPanelFilter must be present.
            _controlPanelFilter = controlPanelFiltersLoader.LoadFilter().First();
            _machineControlPanelFilter = controlPanelAccessoriesLoader.LoadFilter()
                                             .FirstOrDefault(c =>
                                                 c.MachineControlPanel ==
                                                 _controlPanelFilter.MachineControlPanel) ??
                                         new MachineControlPanelFilter();
        }

        public override IEnumerable<MachineControlPanelFilter> GetMachineControlPanelFilters(
            string controllerMlfb = null)
        {
            // No machine control panel filters are offered, whatever controllerMlfb is.
            return Array.Empty<MachineControlPanelFilter>();
        }

        public override IEnumerable<string> GetMachineControlPanelAccessories(Business.SelectionTool.Model.Device device)
        {
            return _machineControlPanelFilter.AccessoryFilters.Select(a => a.Mlfb).ToList();
        }

        public override IEnumerable<string> GetMachineControlPanels(string ppuMlfb)
        {
            yield return _controlPanelFilter.MachineControlPanel;
        }

        private bool IsExtensionModule(string mlfb)
        {
            return _controlPanelFilter.AccessoryFilters
                .SelectMany(af => af.AllowedExtensionModules).Contains(mlfb);
        }

        public override int MaximumAccessoryAmount(string accessoryMlfb)
        {
            // An Mlfb listed under AllowedExtensionModules of any accessory filter may be added
            // once; every other accessory is capped at 999.
            if (IsExtensionModule(accessoryMlfb))
            {
                return 1;
            }

            return 999;
        }
    }
}
