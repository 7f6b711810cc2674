// Keys of the system configuration that stored properties are tied to (written from their callers in 157).
namespace Shared.Common.DomainModel.Configuration;

public static class ConfigurationKey
{
    public static class SystemConfiguration
    {
        /// <summary>
        /// Whether the DRIVE-CLiQ connections keep separate cables for module end and motor end.
        /// </summary>
        public const string ConnectionsKeepSeparateCables = "ConnectionsKeepSeparateCables";
    }
}
