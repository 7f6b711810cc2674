/*
 * Finds files named log.config in a list of folders, parses each one, and adds their targets and
 * rules to a configurable logger. The entry assembly's folder is the first search path, and more
 * can be added with AddSearchPath before ConfigureLogger or ReadAllTargets runs. The file search
 * is lazy and runs again on every enumeration, so each call rereads the disk.
 */
namespace Cyravex.Logging.Configuration
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Cyravex.Logging.Targets;
    using Cyravex.Reflection;

    public class LogConfigurationProvider : ILogConfigurationProvider
    {
        private readonly ILogTargetFactory _logTargetFactory;

        private readonly List<string> _searchPaths = new List<string>();

        public LogConfigurationProvider(ILogTargetFactory logTargetFactory)
        {
            _logTargetFactory = logTargetFactory;
            this.AddSearchPath(AssemblyHelper.EntryAssemblyFolder);
        }

        private void ApplyConfigFile(LogConfigurationFile configFile, IConfigurableLogger logger)
        {
            // Targets are added before the rules from the same file. A target type the factory
            // cannot build is left out, so rules naming it find no target.
            foreach (var targetData in configFile.Targets)
            {
                var target = this._logTargetFactory.Construct(targetData.Type, targetData.Properties);
                if (target == null)
                {
                    continue;
                }
                logger.AddTarget(target, targetData.Name);
            }

            foreach (var rule in configFile.Rules)
            {
                logger.AddRule(rule);
            }
        }

        private IEnumerable<LogConfigurationFile> FindConfigurations()
        {
            // Missing folders are skipped, and only the top level of each folder is searched; a
            // folder listed twice yields its file twice.
            var filePaths = this._searchPaths
                .Where(Directory.Exists)
                .SelectMany(path => Directory.EnumerateFiles(path, "log.config"));

            foreach (var filePath in filePaths)
            {
                LogConfigurationFile configuration = null;
                // A file that cannot be loaded or parsed is skipped without any report.
                try
                {
                    configuration = new LogConfigurationFile(filePath);
                }
                catch
                {
                    // ignored
                }

                if (configuration == null)
                {
                    continue;
                }

                yield return configuration;
            }
        }

        public void AddSearchPath(string path)
        {
            this._searchPaths.Add(path);
        }

        public IEnumerable<LogTargetData> ReadAllTargets()
        {
            foreach (var configurationFile in this.FindConfigurations())
            {
                foreach (var target in configurationFile.Targets)
                {
                    yield return target;
                }
            }
        }

        public void ConfigureLogger(IConfigurableLogger logger)
        {
            foreach (var configuration in this.FindConfigurations())
            {
                this.ApplyConfigFile(configuration, logger);
            }
        }
    }
}
