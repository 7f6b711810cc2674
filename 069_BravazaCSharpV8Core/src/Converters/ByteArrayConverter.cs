/*
 * Reads a byte array from either a JSON array of numbers or a base64 string, and throws on any
 * other token. It writes arrays as a number array, because AsEnumerable makes the serializer treat
 * the value as a sequence rather than base64.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Bravaza.CSharpV8.Core.Converters;

public class ByteArrayConverter : JsonConverter<byte[]>
{
    public override byte[]? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => reader.TokenType switch
    {
        JsonTokenType.StartArray => JsonSerializer.Deserialize<List<byte>>(ref reader, options)!.ToArray(),
        JsonTokenType.String => reader.GetBytesFromBase64(),
        _ => throw new JsonException()
    };

    public override void Write(Utf8JsonWriter writer, byte[] value, JsonSerializerOptions options) => JsonSerializer.Serialize(writer, value.AsEnumerable(), options);
}
