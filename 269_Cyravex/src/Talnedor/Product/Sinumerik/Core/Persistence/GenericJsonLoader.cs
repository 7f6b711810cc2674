// GenericJsonLoader: reads the Sinumerik configurators' JSON structure files (panels, software filters, periphery,
// documentation, basic devices) that ship as embedded resources of this assembly, named by their manifest names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class GenericJsonLoader : IGenericJsonLoader
    {
        /// <summary>
        /// The shared loader that the static helpers hand to code written against IGenericJsonLoader.
        /// </summary>
        public static IGenericJsonLoader Static { get; } = new GenericJsonLoader();

        /// <summary>
        /// Enums stand in the files by name, and the structure classes name their JSON keys with JsonPropertyName, as
        /// the 808D control panel loader reads its file.
        /// </summary>
        private static readonly JsonSerializerOptions Options = new() { Converters = { new JsonStringEnumConverter() } };

        public static T LoadItem<T>(string resourceName)
        {
            return JsonSerializer.Deserialize<T>(ReadResource(resourceName), Options);
        }

        public static List<T> LoadItems<T>(string resourceName)
        {
            return JsonSerializer.Deserialize<List<T>>(ReadResource(resourceName), Options) ?? new List<T>();
        }

        T IGenericJsonLoader.LoadItem<T>(string resourceName) => LoadItem<T>(resourceName);

        List<T> IGenericJsonLoader.LoadItems<T>(string resourceName) => LoadItems<T>(resourceName);

        private static string ReadResource(string resourceName)
        {
            var assembly = typeof(GenericJsonLoader).Assembly;
            using var stream = assembly.GetManifestResourceStream(resourceName)
                               ?? throw new InvalidOperationException($"Resource '{resourceName}' is not embedded in {assembly.GetName().Name}.");
            using var reader = new StreamReader(stream);
            return reader.ReadToEnd();
        }
    }
}
