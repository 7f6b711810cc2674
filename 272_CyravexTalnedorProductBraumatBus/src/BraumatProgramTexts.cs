/*
 * Builds a tree of dotted text keys as compile-time string constants, each made by joining the
 * private prefixes of its enclosing structs. The nesting of the structs mirrors the key hierarchy.
 * For example, Configure.ResultPage.Price becomes "Braumat." + "Configure." + "Result." + "Price"
 * = "Braumat.Configure.Result.Price". No state or methods are involved. Because every value is a
 * const, other assemblies compile the final string into their own code, so changing a key means
 * rebuilding everything that reads it.
 */
namespace Cyravex.Talnedor.Product.Braumat.Business
{
    /// <summary>
    /// Used only as a container for constants and nested containers. It holds no instance data, so
    /// creating a value of it has no use.
    /// </summary>
    public struct BraumatProgramTexts
    {
        /// <summary>
        /// The root segment of every key below. Nested structs can read this private constant
        /// because C# lets nested types use the private members of the types that contain them.
        /// </summary>
        const string BraumatPrefix = "Braumat.";

        public struct Configure
        {
            /// <summary>
            /// Shared by the AreaPage and ResultPage keys. It is not joined into the DeviceType,
            /// ResultCreation or Rules keys.
            /// </summary>
            const string ConfigurePrefix = "Configure.";
            public struct AreaPage
            {
                /// <summary>
                /// The page-level keys attach their last segment straight after "Configure." with
                /// no sub-prefix, giving "Braumat.Configure.AreasDescription".
                /// </summary>
                public const string Description = BraumatPrefix + ConfigurePrefix + "AreasDescription";
                public const string Header = BraumatPrefix + ConfigurePrefix + "AreasHeader";
                public const string Title = BraumatPrefix + ConfigurePrefix + "AreasTitle";
                /// <summary>
                /// Sits on the page but uses the popup segment literally, giving
                /// "Braumat.Configure.NewAreaPopup.Name".
                /// </summary>
                public const string NewAreaHeader = BraumatPrefix + ConfigurePrefix + "NewAreaPopup.Name";

                public struct Area
                {
                    /// <summary>
                    /// Declared separately here and in AreaPopup with the same value. Editing one
                    /// copy does not change the keys built from the other.
                    /// </summary>
                    const string AreaPrefix = "Areas.";

                    /// <summary>
                    /// The last segment repeats the prefix, so the full key is
                    /// "Braumat.Configure.Areas.Areas.CreateArea". The three keys after it follow
                    /// the same pattern, while SummaryHeader and MaxAreaCountReachedMessage do not.
                    /// </summary>
                    public const string CreateArea = BraumatPrefix + ConfigurePrefix + AreaPrefix + "Areas.CreateArea";
                    public const string DeleteArea = BraumatPrefix + ConfigurePrefix + AreaPrefix + "Areas.DeleteArea";
                    public const string EditArea = BraumatPrefix + ConfigurePrefix + AreaPrefix + "Areas.EditArea";
                    public const string DefineArea = BraumatPrefix + ConfigurePrefix + AreaPrefix + "Areas.DefineAreasText";
                    public const string SummaryHeader = BraumatPrefix + ConfigurePrefix + AreaPrefix + "SummaryHeader";
                    public const string MaxAreaCountReachedMessage = BraumatPrefix + ConfigurePrefix + AreaPrefix + "MaxAreaCountReachedMessage";

                    public struct AreaSoftware
                    {
                        /// <summary>
                        /// The segment is the singular "Software.", unlike "Softwares." in the
                        /// Software struct further down. Dvd therefore becomes
                        /// "Braumat.Configure.Areas.Software.Dvd".
                        /// </summary>
                        const string SoftwarePrefix = "Software.";
                        public const string Dvd = BraumatPrefix + ConfigurePrefix + AreaPrefix + SoftwarePrefix + "Dvd";
                        public const string Download = BraumatPrefix + ConfigurePrefix + AreaPrefix + SoftwarePrefix + "Download";
                        public const string DeliveryText = BraumatPrefix + ConfigurePrefix + AreaPrefix + SoftwarePrefix + "DeliveryText";
                    }
                }

                public struct AreaPopup
                {
                    /// <summary>
                    /// Only DefaultName uses this segment. The other popup keys go through
                    /// NewAreaPopupPrefix instead.
                    /// </summary>
                    const string AreaPrefix = "Areas.";
                    const string NewAreaPopupPrefix = "NewAreaPopup.";

                    /// <summary>
                    /// The result is "Braumat.Configure.Areas.DefaultName", with no "NewAreaPopup."
                    /// segment, even though the constant sits in the popup struct.
                    /// </summary>
                    public const string DefaultName = BraumatPrefix + ConfigurePrefix + AreaPrefix + "DefaultName";
                    public const string HeaderHardware = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + "HeaderHardware";
                    public const string HeaderSoftware = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + "HeaderSoftware";
                    /// <summary>
                    /// Built like the other popup keys, for example
                    /// "Braumat.Configure.NewAreaPopup.MaxClientCountReachedMessage".
                    /// </summary>
                    public const string MaxClientCountReachedMessage = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + "MaxClientCountReachedMessage";
                    public const string Accept = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + "Accept";
                    public const string Title = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + "Title";


                    public struct AreaPopupSoftware
                    {
                        const string SoftwarePrefix = "Software.";
                        /// <summary>
                        /// The key does not start with "AreaPopupSoftware". It is built from the
                        /// prefix chain, giving
                        /// "Braumat.Configure.NewAreaPopup.Software.SoftwareComponentsText".
                        /// </summary>
                        public const string SoftwareHeader = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + SoftwarePrefix + "SoftwareComponentsText";
                        public const string OptionalSoftwareHeader = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + SoftwarePrefix + "OptionalSoftwareComponentsText";
                        public const string GlobalSoftwareInfo = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + SoftwarePrefix + "GlobalSoftwareInfo";
                        public const string AdditionalSoftwareComponentsText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + SoftwarePrefix + "AdditionalSoftwareComponentsText";
                    }

                    public struct Hardware
                    {
                        /// <summary>
                        /// Every key in this struct has the form
                        /// "Braumat.Configure.NewAreaPopup.Hardware." plus its member name.
                        /// </summary>
                        const string HardwarePrefix = "Hardware.";

                        public const string UseHardwareText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "UseHardwareText";
                        public const string UseHardwareOptionYes = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "UseHardwareOptionYes";
                        public const string UseHardwareOptionNo = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "UseHardwareOptionNo";
                        public const string AddPcu = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "AddPcu";
                        public const string AddClient = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "AddClient";
                        public const string AddServer = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "AddServer";
                        public const string AutomaticHardwareButton = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "AutomaticHardwareButton";
                        public const string AutomaticHardwareText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "AutomaticHardwareText";
                        public const string ClientText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "ClientText";
                        public const string ClientWarningText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "ClientWarningText";
                        public const string IpcText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "IpcText";
                        public const string PcuText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "PcuText";
                        public const string PcuWarningText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "PcuWarningText";
                        public const string IpcWarningText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "IpcWarningText";
                        public const string QuantityStructureInfoText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "QuantityStructureInfoText";
                        public const string QuantityStructureLinkText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "QuantityStructureLinkText";
                        /// <summary>
                        /// Despite its name, this is a key like the others,
                        /// "Braumat.Configure.NewAreaPopup.Hardware.QuantityStructureLink". The
                        /// text it looks up is a separate value.
                        /// </summary>
                        public const string QuantityStructureLink = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + HardwarePrefix + "QuantityStructureLink";
                    }

                    public struct Infrastructure
                    {
                        /// <summary>
                        /// Infrastructure keys continue the popup chain, for example
                        /// "Braumat.Configure.NewAreaPopup.Infrastructure.ServerText".
                        /// </summary>
                        const string InfrastructurePrefix = "Infrastructure.";

                        public const string ServerText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + InfrastructurePrefix + "ServerText";
                        public const string MultiAreaClientsText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + InfrastructurePrefix + "MultiAreaClientsText";
                        public const string SingleAreaClientsText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + InfrastructurePrefix + "SingleAreaClientsText";
                        /// <summary>
                        /// The member is named PcuText, but its final segment is "PCUsText".
                        /// Lookups therefore use
                        /// "Braumat.Configure.NewAreaPopup.Infrastructure.PCUsText".
                        /// </summary>
                        public const string PcuText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + InfrastructurePrefix + "PCUsText";
                        public const string PowerPacksPlus12Text = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + InfrastructurePrefix + "PowerPacksPlus12Text";
                        public const string InfoText = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + InfrastructurePrefix + "InfoText";

                        public struct ServerKind
                        {
                            /// <summary>
                            /// This adds a sixth segment, so Lean becomes
                            /// "Braumat.Configure.NewAreaPopup.Infrastructure.ServerKind.Lean".
                            /// </summary>
                            const string ServerKindPrefix = "ServerKind.";

                            public const string Redundant = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + InfrastructurePrefix + ServerKindPrefix + "Redundant";
                            public const string Single = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + InfrastructurePrefix + ServerKindPrefix + "Single";
                            public const string Lean = BraumatPrefix + ConfigurePrefix + NewAreaPopupPrefix + InfrastructurePrefix + ServerKindPrefix + "Lean";
                        }
                    }
                }

                public struct Client
                {
                    /// <summary>
                    /// The struct is nested under AreaPage, but its keys skip any area segment, so
                    /// Header becomes "Braumat.Configure.Clients.Header".
                    /// </summary>
                    const string ClientsPrefix = "Clients.";

                    public const string Header = BraumatPrefix + ConfigurePrefix + ClientsPrefix + "Header";
                    public const string Title = BraumatPrefix + ConfigurePrefix + ClientsPrefix + "Title";
                    public const string SubTitle = BraumatPrefix + ConfigurePrefix + ClientsPrefix + "SubTitle";
                }

                public struct Pcu
                {
                    /// <summary>
                    /// Unlike the other sub-prefixes, this one and the next are public. Callers can
                    /// therefore build further keys under "Braumat.Configure.Pcus.".
                    /// </summary>
                    public const string PcusSubPrefix = "Pcus.";
                    /// <summary>
                    /// The full prefix is assembled once here, so each key below only adds its last
                    /// segment, for example Other becomes "Braumat.Configure.Pcus.Other".
                    /// </summary>
                    public const string PcusPrefix = BraumatPrefix + ConfigurePrefix + PcusSubPrefix;

                    public const string Header = PcusPrefix + "Header";
                    public const string Other = PcusPrefix + "Other";
                    public const string Title = PcusPrefix + "Title";
                }

                public struct Server
                {
                    const string ServersPrefix = "Servers.";

                    public const string Header = BraumatPrefix + ConfigurePrefix + ServersPrefix + "Header";
                    public const string Title = BraumatPrefix + ConfigurePrefix + ServersPrefix + "Title";
                    public const string SubTitle = BraumatPrefix + ConfigurePrefix + ServersPrefix + "SubTitle";
                }

                public struct Software
                {
                    /// <summary>
                    /// The segment here is plural, so Header becomes
                    /// "Braumat.Configure.Softwares.Header".
                    /// </summary>
                    const string SoftwarePrefix = "Softwares.";

                    public const string Header = BraumatPrefix + ConfigurePrefix + SoftwarePrefix + "Header";
                }
            }

            public struct ResultPage
            {
                /// <summary>
                /// The result page keys share "Braumat.Configure.Result.", as in CreateDevices
                /// becoming "Braumat.Configure.Result.CreateDevices".
                /// </summary>
                const string ResultPrefix = "Result.";

                public const string Description = BraumatPrefix + ConfigurePrefix + ResultPrefix + "Description";
                public const string Header = BraumatPrefix + ConfigurePrefix + ResultPrefix + "Header";
                public const string Title = BraumatPrefix + ConfigurePrefix + ResultPrefix + "Title";
                public const string Price = BraumatPrefix + ConfigurePrefix + ResultPrefix + "Price";
                public const string Article = BraumatPrefix + ConfigurePrefix + ResultPrefix + "Article";
                public const string Count = BraumatPrefix + ConfigurePrefix + ResultPrefix + "Count";
                public const string CreateDevices = BraumatPrefix + ConfigurePrefix + ResultPrefix + "CreateDevices";
            }
        }

        public struct DeviceType
        {
            /// <summary>
            /// Device type keys skip "Configure.", so Hardware Count becomes
            /// "Braumat.DeviceType.Hardware.Count".
            /// </summary>
            const string DeviceTypePrefix = "DeviceType.";
            public struct HardwareDeviceType
            {
                const string HardwarePrefix = "Hardware.";

                public const string Count = BraumatPrefix + DeviceTypePrefix + HardwarePrefix + "Count";
                /// <summary>
                /// This is a public prefix rather than a complete key. It skips both "DeviceType."
                /// and "Hardware.", giving "Braumat.Bundle.".
                /// </summary>
                public const string BraumatBundlePrefix = BraumatPrefix + "Bundle.";
            }

            public struct SoftwareDeviceType
            {
                const string SoftwarePrefix = "Software.";
                const string CatalogPrefix = "Catalog.";
                const string CatalogGroupPrefix = "Group.";

                /// <summary>
                /// This key has five segments before the leaf:
                /// "Braumat.DeviceType.Software.Catalog.Group.Dvd".
                /// </summary>
                public const string CatalogGroupDvd = BraumatPrefix + DeviceTypePrefix + SoftwarePrefix + CatalogPrefix + CatalogGroupPrefix + "Dvd";
                public const string CatalogGroupDownload = BraumatPrefix + DeviceTypePrefix + SoftwarePrefix + CatalogPrefix + CatalogGroupPrefix + "Download";
                public const string Title = BraumatPrefix + DeviceTypePrefix + SoftwarePrefix + "Title";
                public const string Text = BraumatPrefix + DeviceTypePrefix + SoftwarePrefix + "Text";
                public const string Description = BraumatPrefix + DeviceTypePrefix + SoftwarePrefix + "Description";
                public const string Header = BraumatPrefix + DeviceTypePrefix + SoftwarePrefix + "Header";
                public const string SoftwareHeader = BraumatPrefix + DeviceTypePrefix + SoftwarePrefix + "SoftwareHeader";
                /// <summary>
                /// Unlike its neighbours, this key leaves out "DeviceType.", so it becomes
                /// "Braumat.Software.ShortText".
                /// </summary>
                public const string ShortText = BraumatPrefix + SoftwarePrefix + "ShortText";
                public const string Count = BraumatPrefix + DeviceTypePrefix + SoftwarePrefix + "Count";
            }
        }

        public struct ResultCreation
        {
            /// <summary>
            /// The two keys here become "Braumat.ResultCreation.Server" and
            /// "Braumat.ResultCreation.Client".
            /// </summary>
            const string ResultCreationPrefix = "ResultCreation.";

            public const string ServerDeviceNamePart = BraumatPrefix + ResultCreationPrefix + "Server";
            public const string ClientDeviceNamePart = BraumatPrefix + ResultCreationPrefix + "Client";
        }

        public struct Rules
        {
            /// <summary>
            /// The rule segment is singular, and the rule name is nested under it.
            /// </summary>
            const string RulePrefix = "Rule.";
            const string RuleTooManyPcusPrefix = "TooManyPcus.";

            /// <summary>
            /// This joins to "Braumat.Rule.TooManyPcus.Description". The name key below differs
            /// only in its last segment.
            /// </summary>
            public const string TooManyPcusDescription = BraumatPrefix + RulePrefix + RuleTooManyPcusPrefix + "Description";
            public const string TooManyPcusName = BraumatPrefix + RulePrefix + RuleTooManyPcusPrefix + "Name";
        }
    }
}
