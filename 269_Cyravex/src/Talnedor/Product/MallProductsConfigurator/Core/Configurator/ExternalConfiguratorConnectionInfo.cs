namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator
{
    /// <summary>
    /// Being a record, instances compare by value, so a caller can test against Empty, which builds
    /// a fresh instance on every read. The three urls have no initializer and stay null when left
    /// unset, whereas Empty sets them to empty strings, so such an instance does not equal Empty.
    /// </summary>
    public record ExternalConfiguratorConnectionInfo
    {
        /// <summary>
        /// A default version of this object that can be used when actually no external configurator should be connected.
        /// </summary>
        public static ExternalConfiguratorConnectionInfo Empty => new()
        {
            ConfiguratorBaseUrl = string.Empty,
            HookUrl = string.Empty,
            ErrorHookUrl = string.Empty,
            ConnectWithStage = false
        };

        /// <summary>
        /// The base url of the external configurator. This is the address, the mall products configurator will open in the embedded browser.
        /// Every magic code that should get a valid set, needs to contain this url. Multiple codes can use this url to use the same configurator.
        /// </summary>
        public string ConfiguratorBaseUrl { get; init; }

        /// <summary>
        /// The url used to connect both configurators if they are loaded from external sources during runtime.
        /// The external configurator should open this address in a new browser tab to enable the connection.
        /// </summary>
        public string HookUrl { get; init; }

        /// <summary>
        /// The url used to report runtime errors that occurred in the external component.
        /// Will be null or empty if external errors cannot be received.
        /// </summary>
        public string ErrorHookUrl { get; init; }

        /// <summary>
        /// Indicates whether the configuration should be shown in the stage or not.
        /// </summary>
        public bool ConnectWithStage { get; init; } = false;

    }
}
