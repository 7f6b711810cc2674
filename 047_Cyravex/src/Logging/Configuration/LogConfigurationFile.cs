/*
 * Parses one XML logging configuration into rule and target descriptions. The constructor loads
 * the whole document, so a missing or malformed file throws there. Only the first targets element
 * and the first rules element found anywhere in the tree are read. Both lists are built with
 * ToList, so the lazy readers run once rather than on each enumeration.
 */
namespace Cyravex.Logging.Configuration
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    internal class LogConfigurationFile
    {
        public LogConfigurationFile(string path)
        {
            var xdoc = XDocument.Load(path);

            var targets = xdoc.Descendants("targets").FirstOrDefault();
            this.Targets = targets == null ? Enumerable.Empty<LogTargetData>() : this.ReadTargets(targets).ToList();

            var rules = xdoc.Descendants("rules").FirstOrDefault();
            this.Rules = rules == null ? Enumerable.Empty<LogRule>() : this.ReadRules(rules).ToList();
        }

        public IEnumerable<LogRule> Rules { get; }

        public IEnumerable<LogTargetData> Targets { get; }

        private IEnumerable<LogRule> ReadRules(XElement xml)
        {
            foreach (var ruleXml in xml.Descendants("rule"))
            {
                // A rule without a non-blank target attribute is dropped. A missing logger
                // attribute becomes "*", and missing level attributes stay null, which leaves that
                // level unset in LogRule.
                var targetName = ruleXml.Attribute("target")?.Value;
                if (string.IsNullOrWhiteSpace(targetName))
                {
                    continue;
                }

                var loggerName = ruleXml.Attribute("logger")?.Value ?? "*";
                var levelName = ruleXml.Attribute("level")?.Value;
                var minLevelName = ruleXml.Attribute("minLevel")?.Value;
                var maxLevelName = ruleXml.Attribute("maxLevel")?.Value;

                yield return new LogRule(targetName, loggerName, levelName, minLevelName, maxLevelName);
            }
        }

        private IEnumerable<LogTargetData> ReadTargets(XElement xml)
        {
            foreach (var targetXml in xml.Descendants("target"))
            {
                // Targets lacking a non-blank name or type are skipped entirely.
                var name = targetXml.Attribute("name")?.Value;
                if (string.IsNullOrWhiteSpace(name))
                {
                    continue;
                }

                var type = targetXml.Attribute("type")?.Value;
                if (string.IsNullOrWhiteSpace(type))
                {
                    continue;
                }

                // Each property needs a non-empty key; a repeated key keeps the last value, and a
                // missing value attribute stores null.
                var properties = new Dictionary<string, string>();
                foreach (var propertyXml in targetXml.Descendants("property"))
                {
                    var key = propertyXml.Attribute("key")?.Value;
                    if (string.IsNullOrEmpty(key))
                    {
                        continue;
                    }

                    var value = propertyXml.Attribute("value")?.Value;
                    properties[key] = value;
                }

                yield return new LogTargetData(name, type, properties);
            }
        }
    }
}
