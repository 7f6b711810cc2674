using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common
{
    /// <summary>
    /// This contains the constants for all properties which are calculated and used by the selections.
    /// </summary>
    public struct CommonStructureNames
    {
        /// <summary>
        /// Constants of the cable group
        /// </summary>
        public struct CableGroup
        {
            /// <summary>
            /// The tool tip for the plug chooser, which should explain the determination of possible plugs. 
            /// </summary>
            public const string PlugToolTip = "PlugToolTip";

            /// <summary>
            /// Flags whether to use preassembled cables or not.
            /// </summary>
            public const string UsePreassembledCable = "UsePreassembledCable";

            /// <summary>
            /// The ordered plugs, for evaluation (purchase list, price).
            /// </summary>
            public const string OrderedPlugRows = "OrderedPlugRows";

            /// <summary>
            /// The foreign plugs.
            /// </summary>
            public const string ForeignPlugRows = "ForeignPlugRows";

            /// <summary>
            /// All unassembled cable. 
            /// </summary>
            public const string UnassembledCables = "UnassembledCables";

            /// <summary>
            /// The available unassembled cable lengths, from which the customer can choose.
            /// </summary>
            public const string ForeignUnassembledCableRows = "ForeignUnassembledCableRows";

            /// <summary>
            /// All preassembled cables. 
            /// </summary>
            public const string PreassembledCables = "PreassembledCables";

            /// <summary>
            /// The module cables. Modules are always delivered with their cables.
            /// </summary>
            public const string AdaptingCables = "AdaptingCables";

            /// <summary>
            /// The adapting cables. These cables are delivered by the devices if needed.
            /// </summary>
            public const string ExtensionCables = "ExtensionCables";

            /// <summary>
            /// The available preassembled cable lengths, from which the customer can choose.
            /// </summary>
            public const string ForeignPreassembledCableRows = "ForeignPreassembledCableRows";

            /// <summary>
            /// The ordered cable accessories, for evaluation (purchase list, price).
            /// </summary>
            public const string OrderedCableAccessoryRows = "CableAccessorys";

            /// <summary>
            /// The foreign cable accessories.
            /// </summary>
            public const string ForeignCableAccessoryRows = "ForeignCableAccessoryRows";

            /// <summary>
            /// The foreign adapting cable lengths, from which the customer can choose.
            /// </summary>
            public const string ForeignExtensionCableRows = "ForeignExtensionCableRows";

            /// <summary>
            /// Cable choosing converter needs an information to know which article should be taken.
            /// </summary>
            public const string CableChooserInformation = "CableChooserInformation";

            /// <summary>
            /// The cables text, which is shown instead of preassembled and unassembled cables on the create ident control.
            /// </summary>
            public const string NoCablesText = "NoCablesText";

            /// <summary>
            /// The information if there are cables for an area, necessary for the display.
            /// </summary>
            public const string NoCablesInformation = "NoCablesInformation";

            /// <summary>
            /// Provides enumerator over all properties.
            /// </summary>
            public static IEnumerable<string> All
            {
                // The getter is lazy, so the sequence is rebuilt on every enumeration. PlugToolTip
                // is declared in this group but is not yielded, so callers iterating All never see
                // it.
                get
                {
                    // The order of the yields follows the declarations, except for PlugToolTip,
                    // which is not yielded. Callers that depend on order see UsePreassembledCable
                    // first.
                    yield return UsePreassembledCable;
                    yield return OrderedPlugRows;
                    yield return ForeignPlugRows;
                    yield return UnassembledCables;
                    yield return ForeignUnassembledCableRows;
                    yield return PreassembledCables;
                    yield return AdaptingCables;
                    yield return ExtensionCables;
                    yield return ForeignPreassembledCableRows;
                    // The constant is named OrderedCableAccessoryRows, but the key it yields is
                    // the string "CableAccessorys". Stored data uses that string, not the member
                    // name.
                    yield return OrderedCableAccessoryRows;
                    yield return ForeignCableAccessoryRows;
                    yield return ForeignExtensionCableRows;
                    yield return CableChooserInformation;
                    yield return NoCablesText;
                    // NoCablesInformation is the last key. A new cable-group constant is not
                    // covered by All until it is added here.
                    yield return NoCablesInformation;
                }
            }
        }

        /// <summary>
        /// Constants for the communication page.
        /// </summary>
        public struct CommunicationPage
        {
            /// <summary>
            /// The name of the page.
            /// </summary>
            public const string Name = "CommunicationPage";

            /// <summary>
            /// The unique identifier of the selected port.
            /// </summary>
            public const string ConnectionType = "ConnectionType";

            /// <summary>
            /// The unique identifier of the selected connection type.
            /// </summary>
            public const string NonModuleConnection = "NonModuleConnection";

            /// <summary>
            /// The unique identifier of the device.
            /// </summary>
            public const string CommunicationModuleMlfb = "CommunicationModuleMlfb";

            /// <summary>
            /// The unique identifier of the selected connection block.
            /// </summary>
            public const string ConnectionBlockMlfb = "ConnectionBlockMlfb";

            /// <summary>
            /// The unique identifier of the selected connection block count.
            /// </summary>
            public const string ConnectionBlockCount = "ConnectionBlockCount";

            /// <summary>
            /// The unique identifier of the selected front connector.
            /// </summary>
            public const string FrontConnectorMlfb = "FrontConnectorMlfb";

            /// <summary>
            /// The unique identifier of the selected count.
            /// </summary>
            public const string CommunicationModuleCount = "CommunicationModuleCount";

            /// <summary>
            /// The unique identifier of the reader count for the selected communication module.
            /// </summary>
            public const string ReaderCountPerCommunicationModule = "ReaderCountPerCommunicationModule";

            /// <summary>
            /// The unique identifier of the communication module count per backplane bus.
            /// </summary>
            public const string CommunicationModuleCountPerBackplaneBus = "CommunicationModuleCountPerBackplaneBus";

            /// <summary>
            /// The unique identifier of the communication module accessory rows.
            /// </summary>
            public const string CommunicationModuleAccessoryRows = "CommunicationModuleAccessoryRows";

            /// <summary>
            /// The unique identifier of the info text.
            /// </summary>
            public const string InfoTexts = "InfoTexts";

            /// <summary>
            /// The unique identifier of the communication cable group.
            /// </summary>
            public const string CommunicationCableGroup = "CommunicationCableGroup";

            /// <summary>
            /// The unique identifier of the profibus cable group.
            /// </summary>
            public const string ProfibusCableGroup = "ProfibusCableGroup";

            /// <summary>
            /// The unique identifier of the power cable group.
            /// </summary>
            public const string PowerCableGroup = "PowerCableGroup";

            /// <summary>
            /// The unique identifier of the hybrid cable group.
            /// </summary>
            public const string HybridCableGroup = "HybridCableGroup";

            /// <summary>
            /// The unique identifier of the sensor cable group.
            /// </summary>
            public const string SensorCableGroup = "SensorCableGroup";

            /// <summary>
            /// The unique identifier of the non module cable group.
            /// </summary>
            public const string NonModuleCableGroup = "NonModuleCableGroup";

            /// <summary>
            /// The quantity of the selected communication module
            /// </summary>
            public const string IdentCommunicationDevice = "IdentCommunicationDevice";

            /// <summary>
            /// The selected IO-Link port
            /// </summary>
            public const string IoLinkPort = "IoLinkPort";

            /// <summary>
            /// The selected reader communication type
            /// </summary>
            public const string ReaderCommunicationType = "ReaderCommunicationType";

            /// <summary>
            /// Provides enumerator over all properties.
            /// </summary>
            public static IEnumerable<string> All
            {
                // ReaderCountPerCommunicationModule and CommunicationModuleCountPerBackplaneBus
                // are declared on this page but are not yielded. Code iterating All never reaches
                // those two keys.
                get
                {
                    yield return ConnectionType;
                    // NonModuleConnection is the key that replaces the old DirectSwitchConnection
                    // key in IdentPlantStructureNames.OldKeys.
                    yield return NonModuleConnection;
                    // CommunicationModuleMlfb replaces the old IoLinkMasterModuleMlfb key.
                    yield return CommunicationModuleMlfb;
                    yield return ConnectionBlockMlfb;
                    yield return ConnectionBlockCount;
                    yield return FrontConnectorMlfb;
                    yield return CommunicationModuleCount;
                    yield return CommunicationModuleAccessoryRows;
                    yield return InfoTexts;
                    yield return CommunicationCableGroup;
                    yield return ProfibusCableGroup;
                    yield return PowerCableGroup;
                    yield return HybridCableGroup;
                    yield return SensorCableGroup;
                    yield return NonModuleCableGroup;
                    yield return IdentCommunicationDevice;
                    yield return IoLinkPort;
                    // ReaderCommunicationType replaces the old CommunicationType key. It is the
                    // last key yielded.
                    yield return ReaderCommunicationType;
                }
            }
        }

        /// <summary>
        /// All constants for the connection page
        /// </summary>
        public struct ConnectionPage
        {
            /// <summary>
            /// The name of the page.
            /// </summary>
            public const string Name = "ConnectionPage";

            /// <summary>
            /// The unique identifier of the cable group.
            /// </summary>
            public const string ConnectionCableGroup = "ConnectionCableGroup";

            /// <summary>
            /// This is the only key on the connection page, so All yields a single element.
            /// </summary>
            public static IEnumerable<string> All
            {
                get 
                {
                    // The page Name is not included, which matches the other All lists.
                    yield return ConnectionCableGroup;
                }
            }
        }

        /// <summary>
        /// Constants for the article row.
        /// </summary>
        public struct ArticleRow
        {
            /// <summary>
            /// The unique identifier of the content Mlfb.
            /// </summary>
            public const string ArticleMlfb = "ArticleMlfb";

            /// <summary>
            /// The unique identifier of the content count.
            /// </summary>
            public const string ArticleCount = "ArticleCount";

            /// <summary>
            /// The name of the article row.
            /// </summary>
            public const string Name = "ArticleRow";
        }

        /// <summary>
        /// Constants for the foreign article row.
        /// </summary>
        public struct ForeignArticleRow
        {
            /// <summary>
            /// The unique identifier of the text Id.
            /// </summary>
            public const string ForeignArticleTextId = "ForeignArticleTextId";

            /// <summary>
            /// The unique identifier of the description Id.
            /// </summary>
            public const string ForeignArticleDescriptionId = "ForeignArticleDescriptionId";

            /// <summary>
            /// The unique identifier of the image Id.
            /// </summary>
            public const string ForeignArticleImageId = "ForeignArticleImageId";

            /// <summary>
            /// The name of the foreign article row.
            /// </summary>
            public const string Name = "ForeignArticleRow";
        }

        /// <summary>
        /// The constants for the ordered article row
        /// </summary>
        public struct OrderedArticleRow
        {
            /// <summary>
            /// The identifier of the existent ArticleMlfb.
            /// </summary>
            public const string ArticleMlfb = "ArticleMlfb";

            /// <summary>
            /// The identifier of the ordered ArticleMlfb.
            /// </summary>
            public const string ArticleOrdered = "ArticleOrdered";

            /// <summary>
            /// The name of the ordered article row.
            /// </summary>
            public const string Name = "OrderedArticleRow";
        }

        /// <summary>
        /// Constants of the ident plant overview page.
        /// </summary>
        public struct OverviewPage
        {
            /// <summary>
            /// The name of the page.
            /// </summary>
            public const string Name = "OverviewPage";
        }
    }
}
