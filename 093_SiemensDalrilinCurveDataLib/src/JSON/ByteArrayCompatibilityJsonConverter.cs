/*
 * Reads byte arrays from either a JSON number array or a Base64 string, and always writes Base64,
 * so data stored in array form still loads.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Siemens.Dalrilin.CurveDataLib.JSON
{
	public class ByteArrayCompatibilityJsonConverter : JsonConverter<byte[]>
	{
		public override byte[]? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
		{
			if (reader.TokenType == JsonTokenType.StartArray)
			{
				short[]? numbers = JsonSerializer.Deserialize<short[]>(ref reader);
				byte[] bytes = new byte[numbers.Length];
				for (int i = 0; i < numbers.Length; i++)
				{
					// The unchecked cast keeps the low byte: 300 becomes 44, and -1 becomes 255.
					bytes[i] = (byte)numbers[i];
				}

				return bytes;
			}

			return reader.GetBytesFromBase64();
		}

		public override void Write(Utf8JsonWriter? writer, byte[]? value, JsonSerializerOptions? options)
		{
			writer?.WriteBase64StringValue(value);
		}
	}
}
