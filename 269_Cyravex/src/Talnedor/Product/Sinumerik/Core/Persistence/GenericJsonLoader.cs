// GenericJsonLoader: reads the Sinumerik configurators' JSON structure files (panels, software filters, periphery,
// documentation, basic devices) that ship as embedded resources of this assembly, named by their manifest names.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class GenericJsonLoader : IGenericJsonLoader
    {
        /// <summary>
        /// The shared loader that the static helpers hand to code written against IGenericJsonLoader.
        /// </summary>
        public static IGenericJsonLoader Static { get; } = new GenericJsonLoader();

        public static T LoadItem<T>(string resourceName)
        {
            return JsonConvert.DeserializeObject<T>(ReadResource(resourceName));
        }

        public static List<T> LoadItems<T>(string resourceName)
        {
            return JsonConvert.DeserializeObject<List<T>>(ReadResource(resourceName)) ?? new List<T>();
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
