// Missing class (written from DeviceType1Parameters' [JsonConverter]): writes a Pfhd as its number, None as null.
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values
{
    /// <summary>
    /// Serializes <see cref="Pfhd"/> as a plain number; the missing value (None, NaN) is written as
    /// null and read back from null or an empty string.
    /// </summary>
    public class JsonPfhdConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(Pfhd) || objectType == typeof(Pfhd?);

        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
            if (value is not Pfhd pfhd || pfhd == Pfhd.None)
            {
                writer.WriteNull();
                return;
            }

            writer.WriteValue(pfhd.Value);
        }

        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    return objectType == typeof(Pfhd?) ? null : Pfhd.None;
                case JsonToken.Integer:
                case JsonToken.Float:
                    return new Pfhd(Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture));
                case JsonToken.String:
                    var text = (string?)reader.Value;
                    return string.IsNullOrEmpty(text) ? Pfhd.None : new Pfhd(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture));
                default:
                    throw new JsonSerializationException($"Unexpected token {reader.TokenType} for a PFHd value.");
            }
        }
    }
}
