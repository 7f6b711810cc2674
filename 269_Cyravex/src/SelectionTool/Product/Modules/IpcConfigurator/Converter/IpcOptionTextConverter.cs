/*
 * Turns bound values into display text for IPC configurator options, with the converter parameter
 * choosing which kind of text is built. Each branch checks the count and types of the values
 * before using them, and resolves text ids through the ITextAppComponent taken from the service
 * locator. When the second value is a Device, text ids get the prefix "ConfigurationWizard.Ipc."
 * plus its device type id and a dot; otherwise they get no prefix. Input that fits no branch
 * yields null, and ConvertBack throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Base.Text;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Core;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels;

namespace Cyravex.SelectionTool.Product.Modules.IpcConfigurator.Converter;

public class IpcOptionTextConverter : IMultiValueConverter
{
    public object Convert(
        object[] values,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        // The parameter must already be an IpcOptionEnums value; a plain string naming a member
        // returns null here.
        if (!(parameter is IpcOptionEnums))
        {
            return null;
        }

        if (values[0] == null)
        {
            return null;
        }

        var parameterString = parameter.ToString();
        var ipcOptionEnum = (IpcOptionEnums)Enum.Parse(typeof(IpcOptionEnums), parameterString);
        var textService = ServiceLocator.Current.GetInstance<ITextAppComponent>();
        // The prefix is built once for all branches. For example, a Device whose DeviceTypeId is
        // "Box" gives "ConfigurationWizard.Ipc.Box.", and a missing or non-Device second value
        // gives an empty prefix.
        var textPrefix = GetTextPrefixWithDeviceType(values.Length > 1 ? values[1] as Device : null);

        switch (ipcOptionEnum)
        {
            case IpcOptionEnums.IpcTypeHeader:
                if (values[0] is IProductDefinitionGraph ipcTypeStructure
                    && values[1] is Device device)
                {
                    return GetIpcTypeText(device, ipcTypeStructure, textPrefix, textService);
                }

                break;
            case IpcOptionEnums.IpcInvalidOption:
                // A string in the first value is used as a complete text id, without the device
                // prefix.
                if (values[0] is string stringValue)
                {
                    return textService.GetText(stringValue);
                }

                if (values[0] is IList<InformationOption> informationOptions)
                {
                    return GetTextFromInformationOption(informationOptions, textPrefix, textService);
                }

                break;
            case IpcOptionEnums.IpcOptionText:
                if (values[0] is OptionListValue optionValue)
                {
                    return GetTextFromOptionListValue(optionValue, textPrefix, textService);
                }

                break;
            case IpcOptionEnums.IpcParentOptionHeader:
                // This branch expects four values: the option, the device, the product definition
                // graph in the third slot and a boxed bool fixed flag in the fourth.
                if (values.Length == 4 && values[0] is OptionValue option)
                {
                    // Only a boxed true counts as fixed; a null or non-bool fourth value counts as
                    // not fixed.
                    var isFixed = values[3] is bool && (bool)values[3];
                    return GetTextFromOptionListValueForGroupHeader(option, values[2] as IProductDefinitionGraph, "{0}", textPrefix, isFixed, textService);
                }

                break;
            case IpcOptionEnums.IpcSelectedOptionHeader:
                if (values.Length == 3
                    && values[0] is IList<object> nonTypesListValue)
                {
                    // Items that are not IpcOptionViewModel instances are skipped, and the first
                    // selected view model wins.
                    var selectedOptionItem =
                        nonTypesListValue.FirstOrDefault(optionListValue => (optionListValue as IpcOptionViewModel)?.IsSelected == true) as
                            IpcOptionViewModel;
                    var nonTypesListHeaderText = selectedOptionItem?.Option == null
                        ? null
                        : GetTextFromOptionListValue(selectedOptionItem.Option, textPrefix, textService);
                    // Removes CRLF pairs so the header text stays on one line; a lone "\n" is left
                    // in place.
                    return nonTypesListHeaderText?.Replace("\r\n", string.Empty);
                }

                break;
            default:
                return null;
        }

        return null;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }

    private static object GetIpcTypeText(Device device, IProductDefinitionGraph ipcTypeStructure,
        string textIdPrefix, ITextAppComponent textService)
    {
        var productType = ipcTypeStructure.GetSelectedProductType();

        // A null device gives null instead of the product type text.
        return null == device ? null : textService.GetText(textIdPrefix + productType.TextId);
    }

    private string GetTextFromInformationOption(IList<InformationOption> informationOptions,
        string textIdPrefix, ITextAppComponent textAppComponent)
    {
        if (informationOptions == null)
        {
            return null;
        }

        // An empty list gives null rather than an empty string, so no blank text is shown.
        if (!informationOptions.Any())
        {
            return null;
        }

        // Each option's text is looked up separately and the results are joined with "\n".
        return string.Join("\n", informationOptions.Select(informationOption => textAppComponent.GetText(textIdPrefix + informationOption.TextId)));
    }

    private static string GetTextFromOptionListValue(OptionListValue value, string textIdPrefix,
        ITextAppComponent textAppComponent)
    {
        if (null == value)
        {
            return null;
        }

        var valueTextId = value.TextId;
        var unvalidatedTextId = textIdPrefix + valueTextId;
        // With prefix "ConfigurationWizard.Ipc.Box." and TextId "Ram", the lookup uses
        // "ConfigurationWizard.Ipc.Box.Ram"; an empty TextId falls back to the raw Name.
        return !string.IsNullOrEmpty(valueTextId) ? textAppComponent.GetText(unvalidatedTextId) : value.Name;
    }

    private string GetTextFromOptionListValueForGroupHeader(OptionValue value, IProductDefinitionGraph ipcTypeGraph,
        string formatString, string textIdPrefix, bool fixComponent, ITextAppComponent textAppComponent)
    {
        if (fixComponent)
        {
            // Fixed components all share one unprefixed text, whatever group the option belongs
            // to.
            return string.Format(formatString, textAppComponent.GetText("IPC.Option.FixIpcContent"));
        }

        // The graph supplies the option's group; when there is no group, the header falls back to
        // the option's own name.
        var optionListHeader = ipcTypeGraph.GetGroup(value);
        if (null == optionListHeader)
        {
            return string.Format(formatString, value.Name);
        }

        var headerTextId = optionListHeader.TextId;
        var unvalidatedTextId = textIdPrefix + headerTextId;
        return !string.IsNullOrEmpty(headerTextId)
            ? string.Format(formatString, textAppComponent.GetText(unvalidatedTextId))
            : string.Format(formatString, value.Name);
    }

    private static string GetTextPrefix()
    {
        return "ConfigurationWizard.Ipc.";
    }

    private static string GetTextPrefixWithDeviceType(Device device)
    {
        return null == device ? string.Empty : GetTextPrefix() + device.DeviceTypeId + ".";
    }
}
