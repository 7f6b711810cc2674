namespace Cyravex.Talnedor.Product.ProductsConfigurator.Core
{
    /// <summary>
    /// A struct to provide the names of the structure elements used in the configurator as constants.
    /// </summary>
    public static class StructureNames
    {
        /// <summary>
        /// Constants used for the SoftwareController configurator.
        /// </summary>
        public struct SoftwareController
        {
            /// <summary>
            /// The name of the root element of this configurator.
            /// </summary>
            public const string RootName = "SoftwareControllerConfigurator";

            /// <summary>
            /// Struct that contains the names of the user selection items on the MainPage
            /// </summary>
            public struct MainPage
            {
                /// <summary>
                /// The name of this page
                /// </summary>
                public const string Name = "MainPage";

                /// <summary>
                /// The type of the Software Controller which was selected ("Add-on", "Controller")
                /// </summary>
                public const string Type = "Type";

                /// <summary>
                /// The selected delivery type ("Download", "DVD")
                /// </summary>
                public const string DeliveryType = "DeliveryType";

                /// <summary>
                /// The legacy algorithm: selects an IPC for the user
                /// </summary>
                public const string ExistingIpc = "ExistingIpc";

                /// <summary>
                /// Algorithm: Should the Software Controller getting added to an already existing IPC in the solution?
                /// </summary>
                public const string AssociateWithIpc = "AssociateWithIpc";

                /// <summary>
                /// Algorithm: The IPC which should be used to host the Software Controller
                /// </summary>
                public const string CompatibleIpc = "CompatibleIpc";

                /// <summary>
                /// Algorithm: Is the selection for hosting of the Software Controller valid?
                /// </summary>
                public const string IsIpcConfigurationValid = "IsIpcConfigurationValid";

                /// <summary>
                /// Algorithm: Should a completely new IPC be used to host the Software Controller?
                /// </summary>
                public const string NewIpc = "NewIpc";

                /// <summary>
                /// Information Disclaimer shown in the panel on the right side.
                /// </summary>
                public const string InformationDisclaimer = "InformationDisclaimer";

                /// <summary>
                /// Safe Kinematics User selection
                /// </summary>
                public const string SafeKinematics = "SafeKinematics";

                /// <summary>
                /// Latest version %24
                /// </summary>
                public const string SafeKinematicsVersion = "SafeKinematicsVersion";

                /// <summary>
                /// The selected Safe Kinematics license as Mlfb (x1/x4/x16)
                /// </summary>
                public const string SafeKinematicsMlfb = "SafeKinematicsMlfb";

                /// <summary>
                /// OPC UA User selection
                /// </summary>
                public const string OpcUa = "OpcUa";

                /// <summary>
                /// OPC UA Mlfb
                /// </summary>
                public const string OpcUaMlfb = "OpcUaMlfb";

                /// <summary>
                /// PRODIAG User selection
                /// </summary>
                public const string ProDiag = "ProDiag";

                /// <summary>
                /// The selected PRODIAG license as Mlfb (x1/x4/x16)
                /// </summary>
                public const string ProDiagMlfb = "ProDiagMlfb";

                /// <summary>
                /// 24/128 --> PRODIAG is not available
                /// 24/1024 --> PRODIAG is available --> the amount of available licenses ("1024")
                /// </summary>
                public const string ProDiagCount = "ProDiagCount";

                /// <summary>
                /// The selection for the "# of Tags 8/64" in the Safe Kinematics Compose Page
                /// </summary>
                public const string NumberTags = "NumberTags";
            }
        }

        /// <summary>
        /// Constants used for the OpenDevelopmentKit configurator.
        /// </summary>
        public struct OpenDevelopmentKit
        {
            /// <summary>
            /// The name of the root element of this configurator.
            /// </summary>
            public const string RootName = "OpenDevelopmentKitConfigurator";

            /// <summary>
            /// Struct that contains the names of the user selection items on the MainPage
            /// </summary>
            public struct MainPage
            {
                /// <summary>
                /// The name of this page
                /// </summary>
                public const string Name = "MainPage";

                /// <summary>
                /// Delivery type (Download, DVD)
                /// </summary>
                public const string DownloadOrDvd = "DownloadOrDvd";
            }
        }
    }
}
