/*
 * Loads configuration definitions from every .xml file in a directory tree, including
 * subdirectories. Each file is validated against one XSD through ConfigEngineDataParser, and each
 * successful result is appended to Data. Files that fail are skipped unless failOnError is set.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition
{
    public class ConfigEngineDataHandler
    {
        private readonly ISizerLogging _logging;

        /// <summary>
        /// Never cleared, so calling Load again appends a second copy of the same definitions.
        /// </summary>
        public IList<ConfigEngineDataDef> Data { get; } = new List<ConfigEngineDataDef>();

        public ConfigEngineDataHandler(ISizerLogging logging)
        {
            _logging = logging;
        }

        public void Load(string directoryPath, string xsdPath, bool failOnError = false)
        {
            // A missing directory returns silently and leaves Data unchanged.
            if (Directory.Exists(directoryPath))
            {
                var parser = new ConfigEngineDataParser(_logging);

                foreach (var filePath in Directory.EnumerateFiles(directoryPath, "*.xml",
                             SearchOption.AllDirectories))
                {
                    var cfgEngineDataDef = parser.ParseDefinition(filePath, xsdPath);
                    if (cfgEngineDataDef != null)
                    {
                        Data.Add(cfgEngineDataDef);
                    }
                    else if (failOnError)
                    {
                        // Definitions added before the failing file stay in Data.
                        throw new Infrastructure.Exception.DefinitionException("Error parsing definition: " + filePath);
                    }
                }
            }
        }
    }
}
