using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentPlantConfigurator
{
    /// <summary>
    /// Provides the constants for the configuration tree nodes and properties of the ident plant configurator.
    /// </summary>
    public struct IdentPlantStructureNames
    {
        /// <summary>
        /// The unique identifier of the root of the product.
        /// </summary>
        public const string RootName = "IdentPlant";

        /// <summary>
        /// The unique identifiers of the old keys, so keys, which are no longer used, but are still used by old selections.
        /// </summary>
        public struct OldKeys
        {
            /// <summary>
            /// The unique identifier of the old selected communication module type.
            /// </summary>
            /// <remarks>
            /// This key was replaced by <see cref="CommonStructureNames.CommunicationPage.ReaderCommunicationType"/>.
            /// </remarks>
            public const string CommunicationType = "CommunicationType";

            /// <summary>
            /// The unique identifier of the selected IO-Link master module Mlfb (old key).
            /// </summary>
            /// <remarks>
            /// This key was replaced by <see cref="CommonStructureNames.CommunicationPage.CommunicationModuleMlfb"/>.
            /// </remarks>
            public const string IoLinkMasterModuleMlfb = "IoLinkMasterModuleMlfb";

            /// <summary>
            /// The unique identifier of the switch connection type (old key).
            /// </summary>
            /// <remarks>
            /// This key was replaced by <see cref="CommonStructureNames.CommunicationPage.NonModuleConnection"/>.
            /// </remarks>
            public const string DirectSwitchConnection = "DirectSwitchConnection";

            /// <summary>
            /// Provides enumerator over all properties.
            /// </summary>
            public static IEnumerable<string> All
            {
                // These keys are still read from stored selections, so All lets callers reach
                // every legacy key without listing them one by one. Each key is replaced by a
                // CommunicationPage constant, as the remarks on each constant state.
                get
                {
                    // Because the key string is the same as the constant name, a stored selection
                    // keyed "CommunicationType" matches this entry.
                    yield return CommunicationType;
                    yield return IoLinkMasterModuleMlfb;
                    // Keep the key strings unchanged, because stored selections are matched by
                    // their exact text.
                    yield return DirectSwitchConnection;
                }
            }
        }

        /// <summary>
        /// All properties available on the result page.
        /// </summary>
        public struct ResultPage
        {
            /// <summary>
            /// The name of the page.
            /// </summary>
            public const string Name = "ResultPage";
        }

        /// <summary>
        /// All properties available on the start page.
        /// </summary>
        public struct StartPage
        {
            /// <summary>
            /// The name of the page.
            /// </summary>
            public const string Name = "StartPage";

            /// <summary>
            /// Identification type, e.g. Rfid (standard RFID) or FullMemory (id-ident full memory mode).
            /// </summary>
            public const string IdentificationType = "IdentificationType";
        }
    }
}
