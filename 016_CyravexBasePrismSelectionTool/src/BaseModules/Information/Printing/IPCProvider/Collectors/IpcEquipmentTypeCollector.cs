/*
 * Turns the option groups of an IPC type structure into equipment types, each with a display name
 * and its option values. Collect loads the structure once and orders the option groups by the MLFB
 * position reported for each group key. Within each group it sorts the OptionListValue entries by
 * Sorting. The name comes from the text of the group that holds the first sorted value, looked up
 * under a prefix built from the device type id. One equipment type is yielded lazily per option
 * group.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.XGraph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Collectors;

public class IpcEquipmentTypeCollector : IIpcEquipmentTypeCollector
{
    private readonly IIpcService _ipcService;
    private readonly ITextAppComponent _textAppComponent;

    public IpcEquipmentTypeCollector(IIpcService ipcService, ITextAppComponent textAppComponent)
    {
        _ipcService = ipcService;
        _textAppComponent = textAppComponent;
    }

    public IEnumerable<EquipmentType> Collect(string forIpcDeviceType)
    {
        IXGraph ipcTypeStructure = _ipcService.GetIpcTypeStructure(forIpcDeviceType);
        IEnumerable<IEnumerable<IBusinessObject>> optionsList = OrderedIpcOptions(ipcTypeStructure)
            .Select(o => o.Value);

        foreach (IEnumerable<IBusinessObject> options in optionsList)
        {
            // Entries that are not OptionListValue are dropped. Each group needs at least one such
            // entry, because First() below throws on an empty list.
            List<OptionListValue> optionValue = options.OfType<OptionListValue>().OrderBy(o => o.Sorting).ToList();

            // The cast with ! requires the structure to be an IProductDefinitionGraph. Otherwise a
            // null graph reaches GetText and GetGroup is called on null.
            yield return new EquipmentType
            {
                Name = GetText((ipcTypeStructure as IProductDefinitionGraph)!, optionValue.First(), forIpcDeviceType),
                EquipmentOptions = optionValue.Select(a => new EquipmentOption
                {
                    OptionName = a.Value,
                }).ToList(),
            };
        }
    }

    /// <summary>
    /// Sorts ascending by GetMlfbPosition for each group key, which fixes the order in which
    /// equipment types are printed.
    /// </summary>
    private IOrderedEnumerable<KeyValuePair<IBusinessObject, IEnumerable<IBusinessObject>>> OrderedIpcOptions(IXGraph ipcTypeStructure)
    {
        return _ipcService.GetIpcOptions(ipcTypeStructure)
            .OrderBy(o => _ipcService.GetMlfbPosition(ipcTypeStructure, o.Key));
    }

    /// <summary>
    /// Finds the group that holds the option value and prefixes its TextId. For example, device
    /// type "D1" with group TextId "G1" gives "ConfigurationWizard.Ipc.D1.G1". A missing text
    /// becomes "" rather than null.
    /// </summary>
    private string GetText(IProductDefinitionGraph ipcTypeGraph, OptionValue optionValue, string deviceTypeId)
    {
        Group group = ipcTypeGraph.GetGroup(optionValue)!;
        string textIdWithoutPrefix = group.TextId;
        string textId = GetTextPrefix(deviceTypeId) + textIdWithoutPrefix;
        return _textAppComponent.GetText(textId) ?? "";
    }

    private static string GetTextPrefix(string deviceTypeId)
    {
        return "ConfigurationWizard.Ipc." + deviceTypeId + ".";
    }
}
