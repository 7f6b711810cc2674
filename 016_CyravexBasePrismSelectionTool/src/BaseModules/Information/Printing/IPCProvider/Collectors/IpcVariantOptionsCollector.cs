/*
 * Produces one label/value pair per configurable option group for an IPC variant, by matching the
 * variant's MLFB characters against the characters each option sets. The IPC service supplies the
 * option groups. The group named by the localized "Z-Optionen" text is dropped, and the rest are
 * sorted by MLFB position. All text keys share the prefix
 * "ConfigurationWizard.Ipc.{deviceTypeId}.".
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Graph;
using Cyravex.XGraph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Printing.IPCProvider.Collectors;

public class IpcVariantOptionsCollector : IIpcVariantOptionsCollector
{
    private const string ZOptionen = "Z-Optionen";
    private readonly IIpcService _ipcService;
    private readonly ITextAppComponent _textAppComponent;

    public IpcVariantOptionsCollector(IIpcService ipcService, ITextAppComponent textAppComponent)
    {
        _ipcService = ipcService;
        _textAppComponent = textAppComponent;
    }

    /// <summary>
    /// Results come through yield, so nothing runs until the sequence is enumerated. Entries that
    /// are not OptionListValue are filtered out before matching.
    /// </summary>
    public IEnumerable<VariantData> ConfiguredOptions(IProductDefinitionGraphService graphService, string inVariant,
        string deviceTypeId, IProductDefinitionGraph ofIpcType)
    {
        var ipcOptions = OrderedIpcOptions(ofIpcType, deviceTypeId);
        foreach (var (group, options) in ipcOptions)
        {
            yield return GetSelectedOption(graphService, inVariant, ofIpcType, options.OfType<OptionListValue>(), group,
                deviceTypeId);
        }
    }

    private IOrderedEnumerable<KeyValuePair<IBusinessObject, IEnumerable<IBusinessObject>>> OrderedIpcOptions(
        IXGraph ofIpcType, string deviceTypeId)
    {
        return _ipcService.GetIpcOptions(ofIpcType).ToList()
            .Where(o => !IsZOption(o.Key, deviceTypeId)).OrderBy(o =>
                _ipcService.GetMlfbPosition(ofIpcType, o.Key));
    }

    /// <summary>
    /// Example: device type "X1" looks up "ConfigurationWizard.Ipc.X1.Z-Optionen". Only an Option
    /// whose Name equals that text is excluded.
    /// </summary>
    private bool IsZOption(IBusinessObject group, string deviceTypeId)
    {
        var textId = GetTextPrefix(deviceTypeId) + ZOptionen;
        var text = _textAppComponent.GetText(textId);
        return group is Option option && option.Name == text;
    }

    private VariantData GetSelectedOption(IProductDefinitionGraphService graphService, string variantMlfb,
        IProductDefinitionGraph ipcTypeStructure, IEnumerable<OptionListValue> options, IGraphElement group, string deviceTypeId)
    {
        var ipcType = _ipcService.GetIpcType(ipcTypeStructure);
        var componentGroups = IpcHelper.GetConfigurableIpcComponents(ipcTypeStructure, ipcType as Group).OrderBy(component => component.Sorting);

        // This maps the first MLFB character string of each option to the option's Value. Options
        // with no characters are skipped, and two options with the same characters make Add throw.
        var dict = new Dictionary<string, string>();
        foreach (var option in options)
        {
            var optionText = IpcHelper.GetMlfbCharactersSetByConfigurableIpcOption(ipcTypeStructure, option)
                .FirstOrDefault();
            if (!string.IsNullOrEmpty(optionText))
            {
                dict.Add(optionText, option.Value);
            }
        }

        // SingleOrDefault throws if two components share the group's name.
        var mlfbPositon =
            IpcHelper.GetMlfbDigitsChangedByConfigurableIpcComponent(graphService, ipcTypeStructure,
                componentGroups.SingleOrDefault(cC => cC.Name == group.Name));
        // The substring starts at the lowest changed position and takes as many characters as
        // there are positions. For example, positions {7,8} give Substring(7, 2).
        var formattedMlfbCurrent =
            variantMlfb.Substring(mlfbPositon.Min(), mlfbPositon.Count);

        // First throws if no option's characters equal the variant's substring.
        var selectedOption =
            dict.First(option => option.Key == formattedMlfbCurrent);

        var value = selectedOption.Value;

        // The label comes from the group of the first option, so an empty options sequence throws
        // here.
        return new VariantData(GetText(ipcTypeStructure, options.First(), deviceTypeId), value);
    }

    private string GetText(IProductDefinitionGraph ipcTypeGraph, OptionValue optionValue, string deviceTypeId)
    {
        var textId = ipcTypeGraph.GetGroup(optionValue).TextId;
        var textKey = GetTextPrefix(deviceTypeId) + textId;
        // A missing text yields an empty label rather than null.
        return _textAppComponent.GetText(textKey) ?? "";
    }

    private static string GetTextPrefix(string deviceTypeId)
    {
        return "ConfigurationWizard.Ipc." + deviceTypeId + ".";
    }
}
