namespace Shared.Common.Infrastructure.ConfigurationEngine.Infrastructure
{
    internal static class Constants
    {
        /// <summary>
        /// The page name for the logger
        /// </summary>
        public const string LogContextName = "SizerConfigurationEngine";

        /// <summary>
        /// Constant for the default quantity of an OrderNumberDef
        /// </summary>
        public const int DefaultQuantity = -1;
    }
}
