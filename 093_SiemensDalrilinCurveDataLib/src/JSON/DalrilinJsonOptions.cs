/*
 * Holds one shared JsonSerializerOptions, built once, that adds the byte-array converter so the
 * reader, the writer and key parsing accept number-array or Base64 bytes.
 */
using System.Text.Json;
using Siemens.Dalrilin.CurveDataLib.JSON;

namespace Siemens.Dalrilin.CurveDataLib.JSON
{
	internal static class DalrilinJsonOptions
	{
		public static JsonSerializerOptions Options { get; } = CreateOptions();

		private static JsonSerializerOptions CreateOptions()
		{
			JsonSerializerOptions jsonSerializerOptions = new JsonSerializerOptions
			{
				Converters =
				{
					new ByteArrayCompatibilityJsonConverter()
				}
			};

			return jsonSerializerOptions;
		}
	}
}
