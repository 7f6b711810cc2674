/*
 * Turns property-grid items into printable device-property sections. Items are grouped by Topic,
 * in order of each topic's first appearance. Each group becomes one section titled with the
 * topic's text, and each item adds a row pairing its description text with a value from
 * GetPropertyValueText.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionTool.Printing.ValueObjects;
using Cyravex.Base.Text;
using Cyravex.PropertyGrid;

namespace Cyravex.Base.SelectionTool.Printing;

public static class PrintHelper
{
    public static IEnumerable<DevicePropertiesPrintObject> ConvertDeviceProperties(IList<PropertyGridItem> deviceProperties, ITextAppComponent textAppComponent)
    {
        var printObjects = new List<DevicePropertiesPrintObject>();
        foreach (var topic in deviceProperties.GroupBy(item => item.Topic))
        {
            var printObject = new DevicePropertiesPrintObject();
            var title = GetText(topic.Key, textAppComponent);
            printObject.Title = title;
            foreach (var propertyGridItem in topic)
            {
                var description = GetText(propertyGridItem.TextId, textAppComponent);
                var value = GetPropertyValueText(propertyGridItem, textAppComponent);
                printObject.AddPrintObject(description, value);
            }

            printObjects.Add(printObject);
        }

        return printObjects;
    }
    
    /// <summary>
    /// Uses the first rule that applies, in this order: a null value gives empty text, then the
    /// combo-box key lookup, then a print format, then a topic-qualified text.
    /// </summary>
    private static string GetPropertyValueText(PropertyGridItem propertyGridItem, ITextAppComponent textAppComponent)
    {
        if (propertyGridItem.CurrentValue == null)
        {
            return string.Empty;
        }

        // A non-combo item, or one still at its default value, falls through to the format and
        // text rules.
        if (propertyGridItem.SettingName == "EquipmentUnit" || propertyGridItem.SettingName == "EquipmentLocation")
        {
            // Returns the Key of the first possible value whose Value equals the current value as
            // a string, or null if none matches.
            if (propertyGridItem is PropertyGridComboBoxItem comboBoxItem && (comboBoxItem.CurrentValue != comboBoxItem.DefaultValue))
            {
                // search for useful key-value-pair in possible values
                return comboBoxItem.PossibleValues.FirstOrDefault(v => v.Value as string == comboBoxItem.CurrentValue)?.Key;
            }

        }

        if (propertyGridItem.PrintingStringFormatTextId != null)
        {
            var calculationResult = "";
            // The third format argument is the integer sum, e.g. "3" and "4" give "7"; if either
            // value fails to parse, it stays empty.
            if (int.TryParse(propertyGridItem.CurrentValue, out var currentValue) && int.TryParse(propertyGridItem.AdditionalValue, out var possibleValue))
            {
                calculationResult = (currentValue + possibleValue).ToString();
            }            
            return string.Format(textAppComponent.GetText(propertyGridItem.PrintingStringFormatTextId), propertyGridItem.CurrentValue, propertyGridItem.AdditionalValue, calculationResult);
        }

        // E.g. Topic "Mode" and value "Auto" look up "Mode.Auto". A result equal to that id counts
        // as not found, and the bare value is looked up instead.
        var textId = propertyGridItem.Topic + "." + propertyGridItem.CurrentValue;
        var result = textAppComponent.GetText(textId);
        return result == textId ? textAppComponent.GetText(propertyGridItem.CurrentValue) : result;
    }

    /// <summary>
    /// A null or empty id gives empty text without calling the text component.
    /// </summary>
    private static string GetText(string id, ITextAppComponent textAppComponent)
    {
        return string.IsNullOrEmpty(id) ? string.Empty : textAppComponent.GetText(id);
    }
}
