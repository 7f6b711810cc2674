using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common
{
    /// <summary>
    ///     Constants for CodeReaderConfigurator
    /// </summary>
    internal struct CommonConstants
    {
        /// <summary>
        ///     The maximum of allowed articles for one article
        /// </summary>
        public const int DefaultMaxArticleCount = 10000;
        /// <summary>
        /// Upper limit for communication module counts, lower than DefaultMaxArticleCount.
        /// </summary>
        public const int DefaultMaxCommunicationModuleCount = 100;
        /// <summary>
        /// Upper limit for label counts, higher than DefaultMaxArticleCount.
        /// </summary>
        public const int LabelMaxArticleCount = 10000000;
        /// <summary>
        ///		Max number of a dummy article
        /// </summary>
        public const int DummyMaxCount = 999999;

        /// <summary>
        ///		Prefix for determining the connection texts and pictures
        /// </summary>
        public const string ConnectionGraphicPrefix = "CodeReaderConfigurator.ConnectionGraphic.";

        // Article groups of the catalog (the names the other triggered actions pass as literals) and the
        // article property that marks a cable as preassembled, as the cable and communication actions take them.
        public const string AdaptingCableArticleGroup = "AdaptingCable";
        public const string CableArticleGroup = "Cable";
        public const string CommunicationModuleArticleGroup = "CommunicationModule";
        public const string ExtensionCableArticleGroup = "ExtensionCable";
        public const string IdentAccessoryArticleGroup = "IdentAccessory";
        public const string IoLinkMasterArticleGroup = "IoLinkMaster";
        public const string PlugArticleGroup = "Plug";
        public const string PreconfiguredIdentAccessoryArticleGroup = "PreconfiguredIdentAccessory";
        public const string ReaderSwitchUnassembledCableArticleGroup = "ReaderSwitchUnassembledCable";
        public const string PreassembledKey = "Preassambled";
        /// <summary>
        ///		Full name of the IO-Link port question
        /// </summary>
        public static readonly string IoLinkPortOptionFullName = CommunicationPage.CommunicationPagePrefix + "." 
            + CommonStructureNames.CommunicationPage.IoLinkPort;
        /// <summary>
        /// The first argument is a text key and the second a description key or null. Only the
        /// first two entries pass a third value.
        /// </summary>
        public struct ForeignArticleDatas
        {
            /// <summary>
            ///     Data for foreign article InterfaceConverterRs232Rs422
            /// </summary>
            public static readonly ForeignArticleData InterfaceConverterRs232Rs422 = new ForeignArticleData(
                "RfidConfigurator.InterfaceConverterRs232Rs422", null, "InterfaceConverterRs232Rs422");

            /// <summary>
            ///     Data for foreign article TerminalBoxSwitchingCabinet
            /// </summary>
            public static readonly ForeignArticleData TerminalBoxSwitchingCabinet = new ForeignArticleData(
                "RfidConfigurator.TerminalBoxSwitchingCabinet", null,
                "TerminalBoxSwitchingCabinet");

            /// <summary>
            ///     Data for foreign article Plug12PinM16Female
            /// </summary>
            public static readonly ForeignArticleData Plug12PinM16Female = new ForeignArticleData(
                "RfidConfigurator.Plug12PinM16Female.Text",
                "RfidConfigurator.Plug12PinM16Female.Description");

            /// <summary>
            ///     Data for foreign article Plug9PinSubminDm
            /// </summary>
            public static readonly ForeignArticleData Plug9PinSubminDm = new ForeignArticleData(
                "RfidConfigurator.Plug9PinSubminDm.Text",
                "RfidConfigurator.Plug9PinSubminDm.Description");

            /// <summary>
            ///     Data for foreign article 4PinPowerPlug
            /// </summary>
            public static readonly ForeignArticleData PowerPlug4Pin = new ForeignArticleData(
                "RfidConfigurator.4PinPowerPlug.Text",
                "RfidConfigurator.4PinPowerPlug.Description");

            /// <summary>
            ///     Data for foreign article UnassembledCableIoLinkMaster
            /// </summary>
            public static readonly ForeignArticleData UnassembledCableIoLinkMaster = new ForeignArticleData(
                "RfidConfigurator.UnassembledCableIoLinkMaster.Text",
                "RfidConfigurator.UnassembledCableIoLinkMaster.Description");

            /// <summary>
            ///     Data for foreign article PreassembledPowerCable
            /// </summary>
            public static readonly ForeignArticleData PreassembledPowerCable = new ForeignArticleData(
                "RfidConfigurator.PreassembledPowerCable.Text",
                "RfidConfigurator.PreassembledPowerCable.Description");

            /// <summary>
            ///     Data for foreign article Unassembled24VCable
            /// </summary>
            public static readonly ForeignArticleData Unassembled24VCable = new ForeignArticleData(
                "RfidConfigurator.Unassembled24VCable.Text",
                "RfidConfigurator.Unassembled24VCable.Description");
        }

        /// <summary>
        ///     Identifier of questions
        /// </summary>
        public struct CommunicationPage
        {
            /// <summary>
            ///     Prefix of question identifiers on CommunicationPage
            /// </summary>
            public const string CommunicationPagePrefix = "RfidConfigurator.CommunicationPage";

            /// <summary>
            ///     Prefix for answers on CommunicationPage - ReaderCommunicationType
            /// </summary>
            public struct ReaderCommunicationType
            {
                /// <summary>
                /// The prefix ends with a dot, so the appended names form full keys such as
                /// "RfidConfigurator.CommunicationPage.ReaderCommunicationType.Other".
                /// </summary>
                private const string ReaderCommunicationTypePrefix =
                    "RfidConfigurator.CommunicationPage.ReaderCommunicationType.";

                public const string CommunicationModule = ReaderCommunicationTypePrefix + "CommunicationModule";
                public const string Other = ReaderCommunicationTypePrefix + "Other";

                /// <summary>
                /// Holds only the bare property name, not the prefixed key.
                /// IoLinkPortOptionFullName shows the form that joins prefix and name with a dot.
                /// </summary>
                public static readonly string Name = CommonStructureNames.CommunicationPage.ReaderCommunicationType;
            }

            /// <summary>
            ///     Prefix for answers on CommunicationPage - ConnectionType
            /// </summary>
            public struct ConnectionType
            {
                /// <summary>
                /// Answer keys are the prefix plus the answer name and must match the keys used by
                /// the questions.
                /// </summary>
                private const string ConnectionTypePrefix =
                    "RfidConfigurator.CommunicationPage.ConnectionType.";

                public const string NonIoLinkModule = ConnectionTypePrefix + "NonIoLinkModule";
                public const string SiemensIoLinkMaster = ConnectionTypePrefix + "SiemensIoLinkMaster";
                /// <summary>
                /// Differs from NonModuleConnection.ForeignIoLinkMaster only by prefix, so the two
                /// are distinct keys.
                /// </summary>
                public const string ForeignIoLinkMaster = ConnectionTypePrefix + "ForeignIoLinkMaster";
                public const string Other = ConnectionTypePrefix + "Other";
            }

            /// <summary>
            ///     Prefix for answers on CommunicationPage - NonModuleConnection
            /// </summary>
            public struct NonModuleConnection
            {

                /// <summary>
                /// Answer keys are the prefix plus the answer name and must match the keys used by
                /// the questions.
                /// </summary>
                private const string NonModuleConnectionPrefix =
                    "RfidConfigurator.CommunicationPage.NonModuleConnection.";

                public const string Rs232Ascii = NonModuleConnectionPrefix + "Rs232Ascii";
                public const string Rs232 = NonModuleConnectionPrefix + "Rs232";
                public const string Rs232Rs422 = NonModuleConnectionPrefix + "Rs232Rs422";
                public const string Ethernet = NonModuleConnectionPrefix + "Ethernet";
                /// <summary>
                /// Differs from ConnectionType.ForeignIoLinkMaster only by prefix, so the two are
                /// distinct keys.
                /// </summary>
                public const string ForeignIoLinkMaster = NonModuleConnectionPrefix + "ForeignIoLinkMaster";
                public const string DirectOrSwitch = NonModuleConnectionPrefix + "DirectOrSwitch";
                public const string Serial = NonModuleConnectionPrefix + "Serial";
                public const string Usb = NonModuleConnectionPrefix + "Usb";
            }
        }

        public struct CableGroup
        {
            /// <summary>
            /// Text ids of cable group notes, each one a full resource key.
            /// </summary>
            public const string Rf310MCableIncludedTextId = "RfidConfigurator.CableGroup.Rf310MCableIncluded";
            public const string Rf310MCableIncludedRf120CTextId = "RfidConfigurator.CableGroup.Rf310MCableIncludedRf120C";
            public const string Rf310MCableIncludedAsm475TextId = "RfidConfigurator.CableGroup.Rf310MCableIncludedAsm475";
        }

        /// <summary>
        /// Row identifiers compared as exact strings.
        /// </summary>
        public struct RowIdentifiers
        {
            public const string Group = "Group";
            /// <summary>
            /// GroupsToGroups and GroupToGroups differ by one letter and are distinct identifiers,
            /// so they must not be swapped.
            /// </summary>
            public const string GroupsToGroups = "GroupsToGroups";
            public const string ArticleToTexts = "ArticleToTexts";
            public const string GroupsToTexts = "GroupsToTexts";
            public const string ArticleToArticles = "ArticleToArticles";
            public const string GroupToGroups = "GroupToGroups";
            public const string GroupsToAccessoryGroups = "GroupsToAccessoryGroups";
        }
    }
}
