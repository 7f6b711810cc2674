namespace Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure.Exception
{
    /// <summary>
    /// Thrown when a configuration request cannot be answered (e.g. no configuration found for the order numbers).
    /// </summary>
    public class ConfigErrorException : System.Exception
    {
        public ConfigErrorException(string message) : base(message)
        {
        }
    }
}
