// JSON converter of a quantity with significant digits (SZDouble), written from its use on stored DRIVE-CLiQ properties (157).
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Siemens.Sizer.Significance;

namespace Shared.Common.DomainModel.Helper;

/// <summary>
/// Writes a quantity (or null) as an object with its value and significant digits and reads it back.
/// </summary>
public sealed class TQtyConverter<T> : JsonConverter where T : struct
{
    public override bool CanConvert(Type objectType) => objectType == typeof(T) || objectType == typeof(T?);

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value is not SZDouble quantity)
        {
            writer.WriteNull();
            return;
        }

        writer.WriteStartObject();
        writer.WritePropertyName(nameof(SZDouble.Value));
        writer.WriteValue(quantity.Value);
        writer.WritePropertyName(nameof(SZDouble.SigDigits));
        writer.WriteValue(quantity.SigDigits);
        writer.WriteEndObject();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        var token = JToken.Load(reader);
        if (token.Type == JTokenType.Null)
        {
            return null;
        }

        var value = token[nameof(SZDouble.Value)]!.Value<double>();
        var sigDigits = token[nameof(SZDouble.SigDigits)];
        return sigDigits == null
            ? new SZDouble(value)
            : new SZDouble(value, Convert.ToByte(sigDigits.Value<long>(), CultureInfo.InvariantCulture));
    }
}
