/*
 * Wraps a configurable logger, forwarding every log method unchanged, and each constructor first
 * writes a block of startup information lines. The three constructors take the version from
 * different places: the entry assembly plus a runtime version service, a given assembly, or a
 * version string passed in. Those lines pass this object as the source, so they carry this class's
 * full type name as the logger name. LogPath reads the configuration again through the service
 * locator to find the log file.
 */
namespace Cyravex.Logging
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using Cyravex.Logging.Configuration;
    using Cyravex.Reflection;
    using Cyravex.ServiceLocation;

    public class Logger : ILogger
    {
        private readonly IConfigurableLogger _configurableLogger;

        public Logger(IEnvironmentVersionService environmentVersionService, IConfigurableLogger configurableLogger)
        {
            _configurableLogger = configurableLogger;
            // The entry assembly supplies the name, version and location for the startup lines.
            var mainAssebmly = AssemblyHelper.GetEntryAssembly();
            var assemblyName = mainAssebmly.GetName();

            this.Info($"{assemblyName} Version:\t\t{mainAssebmly.GetAssemblyVersion()}", this);
            this.Info($"Operating-System:\t{Environment.OSVersion}", this);
            this.Info("Runtime Version:\t" + environmentVersionService.RuntimeVersion, this);

            this.Info($"Assembly Location:\t{mainAssebmly.Location}", this);
            this.LogDriveInfo(mainAssebmly.Location);
        }

        public Logger(Assembly assembly, IConfigurableLogger configurableLogger)
        {
            _configurableLogger = configurableLogger;
            var assemblyName = assembly.GetName();

            this.Info($"{assemblyName} Version:\t\t{assembly.GetAssemblyVersion()}", this);
            this.Info($"Operating-System:\t{Environment.OSVersion}", this);
            this.Info($"Assembly Location:\t{assembly.Location}", this);
            this.LogDriveInfo(assembly.Location);
        }

        public Logger(string applicationVersion, IConfigurableLogger configurableLogger)
        {
            _configurableLogger = configurableLogger;
            this.Info($"Version:\t\t{applicationVersion}", this);
            this.Info($"Operating-System:\t{Environment.OSVersion}", this);

            var assemblyLocation = AssemblyHelper.GetEntryAssembly().Location;
            this.Info($"Assembly Location:\t{assemblyLocation}", this);
            this.LogDriveInfo(assemblyLocation);
        }

        /// <summary>
        /// DriveInfo may reject the location. Any exception is caught and an "Unknown Drive Type"
        /// line with the path is logged instead, so construction does not fail here.
        /// </summary>
        private void LogDriveInfo(string location)
        {
            try
            {
                var driveInfo = new DriveInfo(location);
                this.Info($"Drive Type:\t\t{driveInfo.DriveType}", this);
            }
            catch (Exception)
            {
                this.Info("Unknown Drive Type:\t\t" + location, this);
            }
        }

        /// <summary>
        /// Takes the first target across all found files whose type is exactly "file". Returns an
        /// empty string when no such target exists or it has no "Path" property.
        /// </summary>
        public string LogPath
        {
            get
            {
                var configProvider = ServiceLocator.Current.GetInstance<ILogConfigurationProvider>();
                var fileTarget = configProvider.ReadAllTargets()
                    .Where(t => t.Type == "file")
                    .FirstOrDefault();

                if (fileTarget == null)
                {
                    return string.Empty;
                }

                string path;
                if (!fileTarget.Properties.TryGetValue("Path", out path))
                {
                    return string.Empty;
                }

                // GetFullPath resolves a relative path against the process's current directory.
                return Path.GetFullPath(path);
            }
        }

        public void Error(Exception exception, object classInstance)
        {
            _configurableLogger.Error(exception, classInstance);
        }

        public void Error(string exceptionText, object classInstance)
        {
            _configurableLogger.Error(exceptionText, classInstance);
        }

        public void Fatal(Exception exception, object classInstance)
        {
            _configurableLogger.Fatal(exception, classInstance);
        }

        public void Info(string infoText, object classInstance)
        {
            _configurableLogger.Info(infoText, classInstance);
        }

        public void Info(Exception exception, object classInstance)
        {
            _configurableLogger.Info(exception, classInstance);
        }

        public void Security(string infoText, object classInstance)
        {
            _configurableLogger.Security(infoText, classInstance);
        }

        public void Warning(string warningText, object classInstance)
        {
            _configurableLogger.Warning(warningText, classInstance);
        }

        public void Warning(Exception exception, object classInstance)
        {
            _configurableLogger.Warning(exception, classInstance);
        }

        public void Dispose()
        {
        }
    }
}
