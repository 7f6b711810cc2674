/*
 * Reads the plugin settings from configurator.json, which sits beside the plugin assembly, and
 * binds them onto an AppSettings instance. LoadConfiguration finds the folder through
 * GetBaseDirectory, builds a configuration root from that one JSON file and binds it onto a fresh
 * object, so keys that are absent keep the property initializers below. CreateSeriesToCfgObjectMap
 * then turns the bound mapping list into a lookup from series id to configuration object name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Extensions.Configuration;
using Bravaza.ProductConfigurator.Core.Configure;

namespace Bravaza.ECS.ConfigurationPlugin.Helpers
{
    // Filepath: <ConfigurationEngine Name>/configurator.json

    class CfgObjectMapping
    {
        /// <summary>
        /// The -1 default stays in place when a mapping entry in the JSON has no SeriesId key.
        /// </summary>
        public int SeriesId { get; set; } = -1;
        public string Comment { get; set; } = "";
        public string CfgObject { get; set; } = "";
    }

    class SizerAdapterOptions
    {
        public bool EnableLogging { get; set; } = false;
        public bool EnableDebugging { get; set; } = false;
        public bool EnableCache { get; set; } = true;
    }

    class ConfigConsequences
    {
        public string Consequence { get; set; }
        public string Datatype { get; set; }
    }

    class AppSettings
    {
        public SizerAdapterOptions SizerAdapterOptions { get; set; }
        public ConfiguratorOptions ConfiguratorOptions { get; set; }
        public List<CfgObjectMapping> CfgObjectMappings { get; set; } = new List<CfgObjectMapping>();

        public List<ConfigConsequences> ConfigConsequencesMappings { get; set; } = new List<ConfigConsequences>();

        /// <summary>
        /// Transforms the list of <c>CfgObjectMapping</c> into a <c>Dictionary&lt;int, string&gt;</c> where the key
        /// is the Series id of a device and the value is the corresponding configuration object in the configurator.json.
        /// </summary>
        public Dictionary<int, string> CreateSeriesToCfgObjectMap()
        {
            var dict = new Dictionary<int, string>();

            foreach (var mapping in CfgObjectMappings)
            {
                // Entries with a null, empty or whitespace-only CfgObject are skipped, so their
                // series ids are missing from the map instead of mapping to blank text.
                if (!String.IsNullOrWhiteSpace(mapping.CfgObject))
                {
                    // The indexer overwrites, so for duplicate series ids the last entry wins:
                    // mappings (3,"A") then (3,"B") give 3 → "B".
                    dict[mapping.SeriesId] = mapping.CfgObject;
                }
            }

            return dict;
        }

        public static string GetBaseDirectory()
        {
            string assemblyPath = Assembly.GetAssembly(typeof(AppSettings)).Location;

            string directory;
            // Assembly.Location is an empty string when the assembly was not loaded from a file on
            // disk, for example from a byte array or a single-file bundle, so the application base
            // directory is used instead.
            if (String.IsNullOrEmpty(assemblyPath))
            {
                directory = AppContext.BaseDirectory;
            }
            else
            {
                directory = Path.GetDirectoryName(assemblyPath);
            }

            return directory;
        }

        public static AppSettings LoadConfiguration()
        {
            string baseDirectory = GetBaseDirectory();
            IConfigurationRoot configuration = new Microsoft.Extensions.Configuration.ConfigurationBuilder()
                .SetBasePath(baseDirectory)
                .AddJsonFile("configurator.json")
                .Build();

            var settings = new AppSettings();
            // Bind matches JSON keys to property names without regard to case; a nested options
            // object whose section is absent can stay null.
            configuration.Bind(settings);
            return settings;
        }
    }
}
