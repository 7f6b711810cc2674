namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Defines the constants for the catalog properties.
    /// </summary>
    public struct CatalogProperties
    {
        /// <summary>
        /// Defines the available keys for the catalog properties.
        /// </summary>
        public struct Keys
        {
            /// <summary>
            /// Defines the app mode key
            /// </summary>
            public const string AppMode = "AppMode";

            /// <summary>
            /// Defines the command name key
            /// </summary>
            public const string CommandName = "CommandName";

            /// <summary>
            /// Defines the filter initial active key
            /// </summary>
            public const string IsFilterInitialActive = "IsFilterInitialActive";
        }
    }
}
