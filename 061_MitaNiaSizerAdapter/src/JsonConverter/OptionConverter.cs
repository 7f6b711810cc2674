/*
 * Newtonsoft.Json converters that build Option and OptionValue objects from JSON. Each object is
 * loaded into a JObject, and every property is looked up by name without regard to case. The
 * values are handed to the constructors, and the settable lists are assigned afterwards.
 * OptionConverter reads the value list and the selected value through the same serializer, so
 * OptionValueConverter must be registered there for the IOptionValue entries to be built. Both
 * converters report CanWrite false, so the serializer writes these types with its default handling
 * and never calls WriteJson.
 */
using MitaNia.SizerAdapter.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace MitaNia.SizerAdapter.JsonConverter
{
    /// <summary>
    /// Reads an option of the option list files (*_optionlist.DE/EN.json) into a
    /// <see cref="Option"/>: its properties are get-only, so they go through the constructor; the
    /// values are read by <see cref="OptionValueConverter"/>. Writes options as plain objects.
    /// </summary>
    public class OptionConverter : Newtonsoft.Json.JsonConverter
    {
        /// <summary>
        /// Matches both the concrete class and the interface, so members typed as IOption are read
        /// too. A subclass of Option is not matched.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType == typeof(Option) || objectType == typeof(IOption);

        public override bool CanWrite => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null returns null before JObject.Load runs, because Load accepts only an
            // object token.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            JObject o = JObject.Load(reader);
            // A missing property gives null through the ?. operator, so the list and the selected
            // value can reach the constructor as null. Using nameof keeps each JSON name equal to
            // its C# property name.
            var values = o.GetValue(nameof(Option.OptionValueList), StringComparison.OrdinalIgnoreCase)?.ToObject<List<IOptionValue>>(serializer);
            var selected = o.GetValue(nameof(Option.Selected), StringComparison.OrdinalIgnoreCase)?.ToObject<IOptionValue>(serializer);
            // A missing RenderType falls back to default, which is the enum's zero value.
            var renderType = o.GetValue(nameof(Option.RenderType), StringComparison.OrdinalIgnoreCase)?.ToObject<RenderTypes>(serializer) ?? default;
            // Casting a missing token to string or bool? gives null, so absent Visible and
            // ReadOnly become false. For example, {"optionid":"A"} gives OptionId "A", a null
            // GroupName and Visible false.
            var option = new Option(
                (string)o.GetValue(nameof(Option.OptionId), StringComparison.OrdinalIgnoreCase),
                (string)o.GetValue(nameof(Option.GroupName), StringComparison.OrdinalIgnoreCase),
                (string)o.GetValue(nameof(Option.OptionName), StringComparison.OrdinalIgnoreCase),
                values,
                selected,
                renderType,
                o.GetValue(nameof(Option.HelpPageUri), StringComparison.OrdinalIgnoreCase)?.ToObject<Uri>(serializer),
                (bool?)o.GetValue(nameof(Option.Visible), StringComparison.OrdinalIgnoreCase) ?? false,
                (bool?)o.GetValue(nameof(Option.ReadOnly), StringComparison.OrdinalIgnoreCase) ?? false);
            // Set after construction, so Expected stays null when absent rather than becoming an
            // empty list.
            option.Expected = o.GetValue(nameof(Option.Expected), StringComparison.OrdinalIgnoreCase)?.ToObject<List<string>>(serializer);
            return option;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
    }

    /// <summary>
    /// Reads an option value into an <see cref="OptionValue"/> through its constructor, then sets
    /// Expected and ContextDependencies; a secondary order number becomes an
    /// <see cref="Siemens.Sizer.ConfigurationEngineInterface.Implementation.OrderNumberWithQuantity"/>.
    /// </summary>
    public class OptionValueConverter : Newtonsoft.Json.JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(OptionValue) || objectType == typeof(IOptionValue);

        public override bool CanWrite => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            JObject o = JObject.Load(reader);
            // The as JObject cast turns a missing or non-object value into null. Only a JSON
            // object yields an OrderNumberWithQuantity.
            var secondary = o.GetValue(nameof(OptionValue.SecondaryOrderNumberData), StringComparison.OrdinalIgnoreCase) as JObject;
            // The four inner names are literal strings rather than nameof, and they also match
            // without regard to case. A missing Quantity becomes 0.
            var value = new OptionValue(
                (string)o.GetValue(nameof(OptionValue.Id), StringComparison.OrdinalIgnoreCase),
                (string)o.GetValue(nameof(OptionValue.Value), StringComparison.OrdinalIgnoreCase),
                (bool?)o.GetValue(nameof(OptionValue.Visible), StringComparison.OrdinalIgnoreCase) ?? false,
                (bool?)o.GetValue(nameof(OptionValue.Changeable), StringComparison.OrdinalIgnoreCase) ?? false,
                secondary == null ? null : new Siemens.Sizer.ConfigurationEngineInterface.Implementation.OrderNumberWithQuantity(
                    (string)secondary.GetValue("ArticleText", StringComparison.OrdinalIgnoreCase),
                    (string)secondary.GetValue("Manufacturer", StringComparison.OrdinalIgnoreCase),
                    (string)secondary.GetValue("OrderNumber", StringComparison.OrdinalIgnoreCase),
                    (int?)secondary.GetValue("Quantity", StringComparison.OrdinalIgnoreCase) ?? 0),
                o.GetValue(nameof(OptionValue.ImageHelpUri), StringComparison.OrdinalIgnoreCase)?.ToObject<Uri>(serializer));
            value.Expected = o.GetValue(nameof(OptionValue.Expected), StringComparison.OrdinalIgnoreCase)?.ToObject<List<string>>(serializer);
            // Read as a list of string-keyed dictionaries. The values take whatever the serializer
            // makes for object, and the property stays null when absent.
            value.ContextDependencies = o.GetValue(nameof(OptionValue.ContextDependencies), StringComparison.OrdinalIgnoreCase)?.ToObject<List<Dictionary<string, object>>>(serializer);
            return value;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
    }
}
