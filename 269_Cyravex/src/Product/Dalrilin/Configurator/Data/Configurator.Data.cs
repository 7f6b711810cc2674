/*
 * Holds configurator data: FilterOption reads one XML option element, its attributes and nested
 * item elements, within a named group; ModuleInfo pairs an Mlfb string with bit sets of accessory
 * indices and slots; and a translator formats a value with unit as display text.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Cyravex.Product.Dalrilin.Configurator.Data
{
    public class FilterOption
    {
        public FilterOption(XElement optionElement, string groupName)
        {
            // Name, Type, TextId and Sorting are required, so a missing one throws
            // NullReferenceException; the optional attributes use ?. and stay null.
            Name = optionElement.Attribute("name").Value;
            // For example, group "Speed" and name "Max" give "Speed.Max".
            FullName = groupName + "." + Name;
            DefaultValue = optionElement.Attribute("default")?.Value;
            UserValue = optionElement.Attribute("userValue")?.Value;
            Value = optionElement.Attribute("value")?.Value;
            Type = optionElement.Attribute("type").Value;
            TextId = optionElement.Attribute("textId").Value;

            // A missing or unparseable value means visible; TryParse ignores case, so "False"
            // gives false.
            if (!bool.TryParse(optionElement.Attribute("defaultVisible")?.Value, out var defaultVisible))
                defaultVisible = true;

            DefaultVisible = defaultVisible;

            // Descendants finds item elements at any depth, in document order.
            Values = optionElement
                .Descendants("item")
                .Select(it => new OptionValue(it))
                .ToList();

            // The invariant culture keeps parsing independent of the machine's locale; non-numeric
            // text throws FormatException.
            Sorting = Convert.ToInt32(optionElement.Attribute("sorting").Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public string DefaultValue { get; }

        public bool DefaultVisible { get; }

        public string FullName { get; }

        public string Name { get; }

        public int Sorting { get; }

        public string TextId { get; }

        public string Type { get; }

        public string UserValue { get; }

        public string Value { get; }

        public List<OptionValue> Values { get; }
    }

    internal class ModuleInfo
    {
        public ModuleInfo(string mlfb, System.Collections.BitArray compatibleAccessoryIndices, System.Collections.BitArray slots, int slotPositionsGroupIndex)
        {
            Mlfb = mlfb;
            CompatibleAccessoryIndices = compatibleAccessoryIndices;
            Slots = slots;
            SlotPositionsGroupIndex = slotPositionsGroupIndex;
        }

        public System.Collections.BitArray CompatibleAccessoryIndices { get; }

        public string Mlfb { get; }

        public int SlotPositionsGroupIndex { get; set; }

        public System.Collections.BitArray Slots { get; }
    }

    internal class NiceUnitAndSymbolTranslator : ITranslator
    {
        public string Translate(Cyravex.Shared.Units.ValueWithUnit value, System.Globalization.CultureInfo culture)
        {
            // Converts to a nice unit first, then formats for the given culture.
            return value.ConvertToNiceUnit().AsDisplayValue(culture, true);
        }
    }
}
