namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core;

/// <summary>
/// Constants for the TIA Portal Openness extension.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Every import text id below begins with this value followed by a dot, but the full ids are
    /// written out literally rather than built from it. A change here must be repeated in each
    /// literal.
    /// </summary>
    public const string ConfiguratorPrefix = "TiaPortal.ImportConfigurator";

    /// <summary>
    /// This is a WPF pack-style component path. Icon file names are appended directly, which is why
    /// it keeps its trailing slash.
    /// </summary>
    public const string IconPath = "/Program.TiaPortalOpenness;component/Views/Icons/";

    /// <summary>
    /// The import related constants. These must match the content of the IDs.xml file.
    /// </summary>
    public struct Import
    {
        /// <summary>
        /// Constants for the accessory selection page.
        /// </summary>
        public struct AccessoryPage
        {
            /// <summary>
            /// The prefix of the accessory step.
            /// </summary>
            private const string PagePrefix = "AccessoryPage";

            /// <summary>
            /// Constants used for the for the structured IDs used within the #AccessoryPage.
            /// </summary>
            public struct Et200IspTerminalModuleOption
            {
                /// <summary>
                /// The prefix of the optionName.
                /// </summary>
                private const string OptionPrefix = "Et200IspAccessory.TerminalModuleOption";

                /// <summary>
                /// The screw contact option.
                /// </summary>
                public static readonly string ScrewContact =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200IspAccessory.TerminalModuleOption.ScrewContact";

                /// <summary>
                /// The spring contact option.
                /// </summary>
                public static readonly string SpringContact =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200IspAccessory.TerminalModuleOption.SpringContact";
            }

            /// <summary>
            /// Constants used for the for the structured IDs used within the #AccessoryPage.
            /// </summary>
            public struct Et200MFrontPlugOption
            {
                /// <summary>
                /// The prefix of the optionName.
                /// </summary>
                private const string OptionPrefix = "ET200MAccessory.FrontPlugOption";

                /// <summary>
                /// The screw contact option.
                /// </summary>
                public static readonly string ScrewContact =
                    "TiaPortal.ImportConfigurator.AccessoryPage.ET200MAccessory.FrontPlugOption.ScrewContact";

                /// <summary>
                /// The spring contact option.
                /// </summary>
                public static readonly string SpringContact =
                    "TiaPortal.ImportConfigurator.AccessoryPage.ET200MAccessory.FrontPlugOption.SpringContact";
            }

            /// <summary>
            /// Constants used for the for the structured IDs used within the #AccessoryPage.
            /// </summary>
            public struct Et200MpFrontPlugOption
            {
                /// <summary>
                /// The prefix of the optionName.
                /// </summary>
                private const string OptionPrefix = "ET200MPAccessory.FrontPlugOption";

                /// <summary>
                /// The screw contact option.
                /// </summary>
                public static readonly string ScrewContact =
                    "TiaPortal.ImportConfigurator.AccessoryPage.ET200MPAccessory.FrontPlugOption.ScrewContact";

                /// <summary>
                /// The spring contact option.
                /// </summary>
                public static readonly string PushIn =
                    "TiaPortal.ImportConfigurator.AccessoryPage.ET200MPAccessory.FrontPlugOption.SpringContact";
            }

            /// <summary>
            /// Constants used for the for the structured IDs used within the #AccessoryPage.
            /// </summary>
            public struct Et200SpAiConnectionOption
            {
                /// <summary>
                /// The prefix of the optionName.
                /// </summary>
                private const string OptionPrefix = "Et200SPAccessory.BaseUnitsOption.AIConnectionOption";

                /// <summary>
                /// The with conductor option.
                /// </summary>
                public static readonly string WithConductor =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.AIConnectionOption.WithConductor";

                /// <summary>
                /// The without conductor option.
                /// </summary>
                public static readonly string WithoutConductor =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.AIConnectionOption.WithoutConductor";
            }

            /// <summary>
            /// Constants used for the for the structured IDs used within the #AccessoryPage.
            /// </summary>
            public struct Et200SpAqConnectionOption
            {
                /// <summary>
                /// The prefix of the optionName.
                /// </summary>
                private const string OptionPrefix = "Et200SPAccessory.BaseUnitsOption.AQConnectionOption";

                /// <summary>
                /// The with conductor option.
                /// </summary>
                public static readonly string WithConductor =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.AQConnectionOption.WithConductor";

                /// <summary>
                /// The without conductor option.
                /// </summary>
                public static readonly string WithoutConductor =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.AQConnectionOption.WithoutConductor";
            }

            /// <summary>
            /// Constants used for the for the structured IDs used within the #AccessoryPage.
            /// </summary>
            public struct Et200SpDiConnectionOption
            {
                /// <summary>
                /// The prefix of the optionName.
                /// </summary>
                private const string OptionPrefix = "Et200SPAccessory.BaseUnitsOption.DIConnectionOption";

                /// <summary>
                /// The one conductor option.
                /// </summary>
                public static readonly string OneConductor =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.DIConnectionOption.OneConductor";

                /// <summary>
                /// The two conductor option.
                /// </summary>
                public static readonly string TwoConductor =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.DIConnectionOption.TwoConductor";

                /// <summary>
                /// The three conductor option.
                /// </summary>
                public static readonly string ThreeConductor =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.DIConnectionOption.ThreeConductor";
            }

            /// <summary>
            /// Constants used for the for the structured IDs used within the #AccessoryPage.
            /// </summary>
            public struct Et200SpDqConnectionOption
            {
                /// <summary>
                /// The prefix of the optionName.
                /// </summary>
                private const string OptionPrefix = "Et200SPAccessory.BaseUnitsOption.DQConnectionOption";

                /// <summary>
                /// The one conductor option.
                /// </summary>
                public static readonly string OneConductor =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.DQConnectionOption.OneConductor";

                /// <summary>
                /// The two conductor option.
                /// </summary>
                public static readonly string TwoConductor =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.DQConnectionOption.TwoConductor";

                /// <summary>
                /// The three conductor option.
                /// </summary>
                public static readonly string ThreeConductor =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.DQConnectionOption.ThreeConductor";
            }

            /// <summary>
            /// Constants used for the for the structured IDs used within the #AccessoryPage.
            /// </summary>
            public struct Et200SpLoadGroupOption
            {
                /// <summary>
                /// The prefix of the optionName.
                /// </summary>
                private const string OptionPrefix = "Et200SPAccessory.BaseUnitsOption.LoadGroupOption";

                /// <summary>
                /// The load group option one.
                /// </summary>
                public static readonly string One =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.LoadGroupOption.One";

                /// <summary>
                /// The load group option two.
                /// </summary>
                public static readonly string Two =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.LoadGroupOption.Two";

                /// <summary>
                /// The load group option three.
                /// </summary>
                public static readonly string Three =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.LoadGroupOption.Three";

                /// <summary>
                /// The load group option four.
                /// </summary>
                public static readonly string Four =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.LoadGroupOption.Four";

                /// <summary>
                /// The load group option five.
                /// </summary>
                public static readonly string Five =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SPAccessory.BaseUnitsOption.LoadGroupOption.Five";
            }

            /// <summary>
            /// Constants used for the for the structured IDs used within the #AccessoryPage.
            /// </summary>
            public struct Et200STerminalModuleOption
            {
                /// <summary>
                /// The prefix of the optionName.
                /// </summary>
                private const string OptionPrefix = "Et200SAccessory.TerminalModuleOption";

                /// <summary>
                /// The screw contact option.
                /// </summary>
                public static readonly string ScrewContact =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SAccessory.TerminalModuleOption.ScrewContact";

                /// <summary>
                /// The spring contact option.
                /// </summary>
                public static readonly string SpringContact =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SAccessory.TerminalModuleOption.SpringContact";

                /// <summary>
                /// The fast connect option.
                /// </summary>
                public static readonly string FastConnect =
                    "TiaPortal.ImportConfigurator.AccessoryPage.Et200SAccessory.TerminalModuleOption.FastConnect";
            }

            /// <summary>
            /// Constants used for the for the structured IDs used within the #AccessoryPage.
            /// </summary>
            public struct S71500FrontPlugOption
            {
                /// <summary>
                /// The prefix of the optionName.
                /// </summary>
                private const string OptionPrefix = "S71500Accessory.FrontPlugOption";

                /// <summary>
                /// The screw contact option.
                /// </summary>
                public static readonly string ScrewContact =
                    "TiaPortal.ImportConfigurator.AccessoryPage.S71500Accessory.FrontPlugOption.ScrewContact";

                /// <summary>
                /// The spring contact option.
                /// </summary>
                public static readonly string PushIn =
                    "TiaPortal.ImportConfigurator.AccessoryPage.S71500Accessory.FrontPlugOption.SpringContact";
            }

            /// <summary>
            /// Constants used for the for the structured IDs used within the #AccessoryPage.
            /// </summary>
            public struct S7300FrontPlugOption
            {
                /// <summary>
                /// The prefix of the optionName.
                /// </summary>
                private const string OptionPrefix = "S7300Accessory.FrontPlugOption";

                /// <summary>
                /// The screw contact option.
                /// </summary>
                public static readonly string ScrewContact =
                    "TiaPortal.ImportConfigurator.AccessoryPage.S7300Accessory.FrontPlugOption.ScrewContact";

                /// <summary>
                /// The spring contact option.
                /// </summary>
                public static readonly string SpringContact =
                    "TiaPortal.ImportConfigurator.AccessoryPage.S7300Accessory.FrontPlugOption.SpringContact";
            }

            /// <summary>
            /// Constants used for the for the structured IDs used within the #AccessoryPage.
            /// </summary>
            public struct S7400FrontPlugOption
            {
                /// <summary>
                /// The prefix of the optionName.
                /// </summary>
                private const string OptionPrefix = "S7400Accessory.FrontPlugOption";

                /// <summary>
                /// The spring contact option.
                /// </summary>
                public static readonly string SpringContact =
                    "TiaPortal.ImportConfigurator.AccessoryPage.S7400Accessory.FrontPlugOption.SpringContact";

                /// <summary>
                /// The crimp contact option.
                /// </summary>
                public static readonly string CrimpContact =
                    "TiaPortal.ImportConfigurator.AccessoryPage.S7400Accessory.FrontPlugOption.CrimpContact";

                /// <summary>
                /// The screw contact option.
                /// </summary>
                public static readonly string ScrewContact =
                    "TiaPortal.ImportConfigurator.AccessoryPage.S7400Accessory.FrontPlugOption.ScrewContact";
            }
        }

        /// <summary>
        /// Constants used for the for the structured IDs used within the #ConflictPage.
        /// </summary>
        public struct ConflictPage
        {
            /// <summary>
            /// The prefix of the conflict step.
            /// </summary>
            private const string PagePrefix = "ConflictPage";

            /// <summary>
            /// These literals repeat the configurator prefix and the page name "ConflictPage". They
            /// must stay equal to the ids in IDs.xml.
            /// </summary>
            public const string ImportInNewGroup = "TiaPortal.ImportConfigurator.ConflictPage.ImportInNewGroup";
            public const string NoImport = "TiaPortal.ImportConfigurator.ConflictPage.NoImport";
            public const string ImportWithReplace = "TiaPortal.ImportConfigurator.ConflictPage.ImportWithReplace";
        }

        /// <summary>
        /// Constants used for the for the structured IDs used within the #ErrorMessages.
        /// </summary>
        public struct ErrorMessages
        {
            /// <summary>
            /// The prefix of the error message.
            /// </summary>
            private const string ErrorMessagePrefix = "TiaPortal.ImportConfigurator.ErrorMessage.";

            /// <summary>
            /// This value equals ErrorMessagePrefix followed by "CalculationError", but it is
            /// written out literally rather than concatenated.
            /// </summary>
            public const string CalculationError = "TiaPortal.ImportConfigurator.ErrorMessage.CalculationError";
        }
    }

    /// <summary>
    /// The export related constants. These must match the content of the IDs.xml file.
    /// </summary>
    public struct Export
    {
        /// <summary>
        /// Text ids of the message boxes shown during the export process.
        /// </summary>
        public struct TextIds
        {
            /// <summary>
            /// The export ids use a different root, "TiaPortalOpenness.Export", rather than the
            /// import configurator prefix.
            /// </summary>
            public const string MessageBoxTitle = "TiaPortalOpenness.Export";
            public const string MessageBoxText = "TiaPortalOpenness.Export.Text";
            public const string MessageBoxOverrideTitle = "TiaPortalOpenness.Export.MessageBoxOverride.Title";
            public const string MessageBoxOverrideText = "TiaPortalOpenness.Export.MessageBoxOverride.Text";
        }
    }
}
