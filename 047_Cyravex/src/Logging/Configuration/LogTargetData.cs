/*
 * Immutable description of one configured target: its name, the type key the factory looks up, and
 * its raw string properties.
 */
namespace Cyravex.Logging.Configuration
{
    using System.Collections.Generic;

    public class LogTargetData
    {
        public LogTargetData(string name, string type, IReadOnlyDictionary<string, string> properties)
        {
            this.Name = name;
            this.Type = type;
            this.Properties = properties;
        }

        public string Name { get; }
        public IReadOnlyDictionary<string, string> Properties { get; }
        public string Type { get; }
    }
}
