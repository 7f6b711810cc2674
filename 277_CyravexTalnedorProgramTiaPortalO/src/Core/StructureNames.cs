namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core;

/// <summary>
/// Structural names for access and analysis of an xml file.
/// </summary>
public struct StructureNames
{
    /// <summary>
    /// Constants of the import step to configure the PLC
    /// </summary>
    public struct ImportConfigurator
    {
        /// <summary>
        /// This is the root of the structural names. The accessory names below do not include it,
        /// they start at the page name.
        /// </summary>
        public const string RootName = "ImportConfigurator";

        /// <summary>
        /// Constants of the page to calculate the #Accessory
        /// </summary>
        public struct AccessoryPage
        {
            /// <summary>
            /// Name is used as the first segment of every accessory Prefix below, so renaming the
            /// page renames every option constant in it.
            /// </summary>
            public const string Name = "AccessoryPage";

            /// <summary>
            /// Constants for the structural names for the ET200ISP.
            /// </summary>
            public struct Et200IspAccessory
            {
                /// <summary>
                /// Const initializers are resolved by the compiler regardless of the order of
                /// declaration, so using SectionName before it is declared is allowed. Example:
                /// TerminalModuleOption becomes
                /// "AccessoryPage_ET200ISPAccessory_TerminalModuleOption".
                /// </summary>
                private const string Prefix = Name + "_" + SectionName + "Accessory_";
                public const string SectionName = "ET200ISP";
                public const string PowerSupplyOption = Prefix + "PowerSupplyOption";
                public const string TerminalModuleOption = Prefix + "TerminalModuleOption";
            }

            /// <summary>
            /// Constants for the structural names for the ET200M.
            /// </summary>
            public struct Et200MAccessory
            {
                /// <summary>
                /// The section name sits inside the prefix. For example, FrontPlugOption becomes
                /// "AccessoryPage_ET200MAccessory_FrontPlugOption".
                /// </summary>
                public const string SectionName = "ET200M";
                private const string Prefix = Name + "_" + SectionName + "Accessory_";
                public const string FrontPlugOption = Prefix + "FrontPlugOption";
            }

            /// <summary>
            /// Constants for the structural names for the ET200MP.
            /// </summary>
            public struct Et200MpAccessory
            {
                /// <summary>
                /// ET200MP keeps a separate section name, so its front plug option differs from the
                /// ET200M one only by this segment.
                /// </summary>
                public const string SectionName = "ET200MP";
                private const string Prefix = Name + "_" + SectionName + "Accessory_";
                public const string FrontPlugOption = Prefix + "FrontPlugOption";
            }

            /// <summary>
            /// Constants for the structural names for the ET200S.
            /// </summary>
            public struct Et200SAccessory
            {
                /// <summary>
                /// For example, TerminalModuleOption becomes
                /// "AccessoryPage_ET200SAccessory_TerminalModuleOption".
                /// </summary>
                public const string SectionName = "ET200S";
                private const string Prefix = Name + "_" + SectionName + "Accessory_";
                public const string TerminalModuleOption = Prefix + "TerminalModuleOption";
            }

            /// <summary>
            /// Constants for the structural names for the ET200SP.
            /// </summary>
            public struct Et200SpAccessory
            {
                /// <summary>
                /// The ET200SP section also holds the base unit sub-options, which extend this
                /// prefix a second time.
                /// </summary>
                public const string SectionName = "ET200SP";
                private const string Prefix = Name + "_" + SectionName + "Accessory_";
                public const string MemoryCardMlfbOption = Prefix + "MemoryCardMlfbOption";
                public const string BusAdapterOption = Prefix + "BusAdapterOption";
                public const string BaseUnitsOptions = Prefix + "BaseUnitsOption";
                /// <summary>
                /// The visibility name differs from BaseUnitsOptions only by its suffix. Both share
                /// the ET200SP prefix.
                /// </summary>
                public const string BaseUnitsOptionsVisibility = Prefix + "BaseUnitsOptionsVisibility";

                /// <summary>
                /// This nested struct can read the private Prefix of the struct that contains it,
                /// because nested types have access to the private members of their enclosing type.
                /// </summary>
                public struct BaseUnitsOption
                {
                    /// <summary>
                    /// Example: DiConnectionOption becomes
                    /// "AccessoryPage_ET200SPAccessory_BaseUnitsOption_DIConnectionOption".
                    /// </summary>
                    private const string Praefix = Prefix + "BaseUnitsOption_";
                    public const string DiConnectionOption = Praefix + "DIConnectionOption";
                    public const string DqConnectionOption = Praefix + "DQConnectionOption";
                    public const string AiConnectionOption = Praefix + "AIConnectionOption";
                    public const string AqConnectionOption = Praefix + "AQConnectionOption";
                    public const string TemperatureCompensation = Praefix + "TemperatureCompensation";
                }
            }

            /// <summary>
            /// Constants for the structural names for the S71500.
            /// </summary>
            public struct S71500Accessory
            {
                /// <summary>
                /// For example, FrontPlugOption becomes
                /// "AccessoryPage_S71500Accessory_FrontPlugOption". The digits are part of the
                /// section name.
                /// </summary>
                public const string SectionName = "S71500";
                private const string Prefix = Name + "_" + SectionName + "Accessory_";
                public const string MemoryCardMlfbOption = Prefix + "MemoryCardMlfbOption";
                public const string FrontPlugOption = Prefix + "FrontPlugOption";
            }

            /// <summary>
            /// Constants for the structural names for the S7300.
            /// </summary>
            public struct S7300Accessory
            {
                /// <summary>
                /// For example, MemoryCardMlfbOption becomes
                /// "AccessoryPage_S7300Accessory_MemoryCardMlfbOption".
                /// </summary>
                public const string SectionName = "S7300";
                private const string Prefix = Name + "_" + SectionName + "Accessory_";
                public const string MemoryCardMlfbOption = Prefix + "MemoryCardMlfbOption";
                public const string FrontPlugOption = Prefix + "FrontPlugOption";
            }

            /// <summary>
            /// Constants for the structural names for the S7400.
            /// </summary>
            public struct S7400Accessory
            {
                /// <summary>
                /// For example, FrontPlugOption becomes
                /// "AccessoryPage_S7400Accessory_FrontPlugOption".
                /// </summary>
                public const string SectionName = "S7400";
                private const string Prefix = Name + "_" + SectionName + "Accessory_";
                public const string MemoryCardMlfbOption = Prefix + "MemoryCardMlfbOption";
                public const string FrontPlugOption = Prefix + "FrontPlugOption";
            }
        }

        /// <summary>
        /// Constants of the page where import conflicts are resolved.
        /// </summary>
        public struct ConflictPage
        {
            /// <summary>
            /// Unlike the accessory names, the conflict option name is not built from this page
            /// name.
            /// </summary>
            public const string Name = "ConflictPage";

            /// <summary>
            /// The enum options for the <see cref="ConflictKind"/>
            /// </summary>
            public const string ConflictRepairOption = "ConflictRepairOption";
        }

        /// <summary>
        /// Constants of the page sor convert imported mlfbs.
        /// </summary>
        public struct MlfbConvertPage
        {
            public const string Name = "MlfbConvertPage";
        }

        /// <summary>
        /// Constants of the result page.
        /// </summary>
        public struct ResultPage
        {
            public const string Name = "ResultPage";
        }

        /// <summary>
        /// Constants of the page for unknown devices.
        /// </summary>
        public struct UnknownDevicesPage
        {
            public const string Name = "UnknownDevicesPage";
        }
    }
}
