/*
 * Answers control panel and accessory catalog queries for the 828D from the
 * MachineControlPanelFilter list passed to the constructor. Panel and accessory lookups flatten
 * that list directly and ignore their device or PPU arguments. Filter lookup by controller Mlfb
 * loads the basic device list, finds the device with that Mlfb, and keeps only filters whose
 * BasicDeviceTypes contain that device's Model. Accessory maxima come from the first accessory
 * entry with the given Mlfb, or a fixed default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data.ControlPanels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.BasicDevice;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.ControlPanels.Data;

internal class CatalogDataProvider828D : CatalogDataProviderBase
{
    /// <summary>
    /// This is the result of MaximumAccessoryAmount when no accessory filter lists the requested
    /// Mlfb.
    /// </summary>
    private const int MAXIMUM_IF_NOT_LIMITED_FROM_DATA = 999;
    private readonly IEnumerable<MachineControlPanelFilter> _controlPanelFilters;

    public CatalogDataProvider828D(IEnumerable<MachineControlPanelFilter> filters)
    {
        _controlPanelFilters = filters;
    }

    public override IEnumerable<string> GetMachineControlPanelAccessories(Device device)
    {
        // Flattens the AccessoryFilters of every panel filter in list order, and the device
        // argument plays no part. An Mlfb listed under two panels appears twice.
        return _controlPanelFilters.SelectMany(cpf => cpf.AccessoryFilters).Select(ac => ac.Mlfb);
    }

    public override IEnumerable<string> GetMachineControlPanels(string ppuMlfb)
    {
        // ppuMlfb is not used here: every panel filter contributes its MachineControlPanel,
        // whatever the PPU.
        return GetMachineControlPanels().Select(cpf => cpf.MachineControlPanel);
    }

    public IEnumerable<MachineControlPanelFilter> GetMachineControlPanels()
    {
        return _controlPanelFilters;
    }

    public override IEnumerable<MachineControlPanelFilter> GetMachineControlPanelFilters(string? controllerMlfb = null)
    {
        if (controllerMlfb == null)
        {
            // If there is no selected PPU Nc, return all filters without filtering.
            return GetMachineControlPanels();
        }

        var items = _controlPanelFilters;

        // Returned filters with matching DEVICE TYPES 
        var basicDevices = BasicDeviceTypeHelper.GetBasicDevices(new GenericJsonLoader());
        var matchingBasicDevice = basicDevices.FirstOrDefault(x => x.Mlfb == controllerMlfb);


        if (matchingBasicDevice == null)
        {
            // A controller Mlfb that matches no basic device gives an empty result rather than the
            // full list that a null argument gives.
            return Array.Empty<MachineControlPanelFilter>();
        }

        var filteredControlPanels = items.Where(x => { return x.BasicDeviceTypes.Contains(matchingBasicDevice.Model); });

        // ToList evaluates the filter at once, so callers get a snapshot rather than a query that
        // re-runs on each enumeration.
        return filteredControlPanels.ToList();
    }

    public override int MaximumAccessoryAmount(string accessoryMlfb)
    {
        // The first matching accessory across all panels wins. An accessory found in none of them,
        // or with no MaxCount, yields 999.
        return _controlPanelFilters.SelectMany(cpf => cpf.AccessoryFilters).FirstOrDefault(ac => ac.Mlfb == accessoryMlfb)?.MaxCount
               ?? MAXIMUM_IF_NOT_LIMITED_FROM_DATA;
    }
}
