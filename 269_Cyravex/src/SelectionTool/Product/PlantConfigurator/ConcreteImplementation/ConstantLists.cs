/*
 * Holds fixed option lists as static readonly string arrays, grouped into nested structs for
 * modules, panels, software and system. Each array is built from named constants in Constants or
 * SoftwareConstants rather than literals. Nothing is computed: each array is filled once, when its
 * containing type is initialized, and every reader gets that same instance. Several lists are
 * subsets or unions of their siblings, so adding a value to one usually means checking the related
 * lists next to it. Entries keep the order written here, which is the order any code that iterates
 * an array sees.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.DeviceCreation.Software;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation
{
    /// <summary>
    /// Has only static members and no instance data. The nested struct named System further down
    /// hides the System namespace for all code inside this struct, so new code here that needs that
    /// namespace must write global::System.
    /// </summary>
    internal struct ConstantLists
    {
        /// <summary>
        /// A zero-length array stored once in a static field. Places that need an option list with
        /// nothing in it can use it instead of null, so Length and iteration work without a null
        /// check.
        /// </summary>
        public static readonly string[] Empty = Enumerable.Empty<string>().ToArray();

        /// <summary>
        /// Holds a single entry, so a choice bound to this list has exactly one possible value.
        /// </summary>
        public static readonly string[] AvailableProfinetIrtSupport =
        {
            Constants.DecentralModules.NoProfinetIrtSupport
        };

        #region Modules

        public struct Modules
        {
            public static readonly string[] AuxOptions =
            {
                Constants.Aux.No,
                Constants.Aux.Yes
            };

            /// <summary>
            /// ComTech joins the single entry of CommunicationOnly with Technology. MotorStarter
            /// and CommunicationOnly each hold just one row type.
            /// </summary>
            public static readonly string[] ComTech =
            {
                Constants.ModuleRow.Communication,
                Constants.ModuleRow.Technology
            };

            public static readonly string[] MotorStarter =
            {
                Constants.ModuleRow.MotorStarter
            };

            public static readonly string[] CommunicationOnly =
            {
                Constants.ModuleRow.Communication
            };

            /// <summary>
            /// Four connection types, ordered by wire count from one to four.
            /// </summary>
            public static readonly string[] ConductorConnectionTypes =
            {
                Constants.ModuleRow.ConnectionType1Wire,
                Constants.ModuleRow.ConnectionType2Wire,
                Constants.ModuleRow.ConnectionType3Wire,
                Constants.ModuleRow.ConnectionType4Wire
            };

            public static readonly string[] DigitalInputOutput =
            {
                Constants.ModuleRow.DigitalInput,
                Constants.ModuleRow.DigitalOutput
            };

            public static readonly string[] FrontPlugs =
            {
                Constants.FrontPlug.Screw,
                Constants.FrontPlug.PushIn
            };

            /// <summary>
            /// SignalModuleTypesEt200Pro is this list with AnalogOutput appended at the end. A
            /// signal type added to one of the two lists usually has to be weighed for the other.
            /// </summary>
            public static readonly string[] SignalModuleTypesEt200Al =
            {
                Constants.ModuleRow.DigitalInput,
                Constants.ModuleRow.DigitalOutput,
                Constants.ModuleRow.DigitalInputOutput,
                Constants.ModuleRow.AnalogInput
            };

            public static readonly string[] SignalModuleTypesEt200Pro =
            {
                Constants.ModuleRow.DigitalInput,
                Constants.ModuleRow.DigitalOutput,
                Constants.ModuleRow.DigitalInputOutput,
                Constants.ModuleRow.AnalogInput,
                Constants.ModuleRow.AnalogOutput
            };

            /// <summary>
            /// Non-signal row types. The MotorStarter entry here is the same constant as the single
            /// entry of the MotorStarter list above.
            /// </summary>
            public static readonly string[] OtherModuleTypesEt200Pro =
            {
                Constants.ModuleRow.ValveTerminal,
                Constants.ModuleRow.FrequencyConverter,
                Constants.ModuleRow.MotorStarter,
                Constants.ModuleRow.Rfid
            };

            /// <summary>
            /// The four single-direction types only. Unlike the ET200 lists, it leaves out
            /// DigitalInputOutput.
            /// </summary>
            public static readonly string[] InputOutput = 
            {
                Constants.ModuleRow.DigitalInput,
                Constants.ModuleRow.DigitalOutput,
                Constants.ModuleRow.AnalogInput,
                Constants.ModuleRow.AnalogOutput
            };
        }

        #endregion

        #region Panels

        public struct Panels
        {
            public static readonly string[] PanelInputTypes =
            {
                Constants.Panels.TouchPanel,
                Constants.Panels.KeyTouchPanel,
                Constants.Panels.KeyPanel
            };

            public static readonly string[] PanelPlacementsInside =
            {
                Constants.Panels.NoPanel,
                Constants.Panels.Stationary,
                Constants.Panels.Mobile
            };

            /// <summary>
            /// PanelPlacementsInside without Stationary: NoPanel stays first and Mobile second.
            /// </summary>
            public static readonly string[] PanelPlacementsOutside =
            {
                Constants.Panels.NoPanel,
                Constants.Panels.Mobile
            };

            public static readonly string[] PanelTypes =
            {
                Constants.Panels.ComfortPanel,
                Constants.Panels.BasicPanel
            };
        }

        #endregion

        #region Software

        public struct Software
        {
            public static readonly string[] AvailableStep7Software =
            {
                SoftwareConstants.Step7.TiaPortal,
                SoftwareConstants.Step7.Combo,
                SoftwareConstants.Step7.V5
            };

            public static readonly string[] Step7TiaPortalEditions =
            {
                SoftwareConstants.Step7.TiaPortalProfessional,
                SoftwareConstants.Step7.TiaPortalBasic
            };

            public static readonly string[] Step7V5Editions =
            {
                SoftwareConstants.Step7.V5Professional,
                SoftwareConstants.Step7.V5Standard,
                SoftwareConstants.Step7.V5StandardV57,
                SoftwareConstants.Step7.V5ProfessionalSRx
            };

            /// <summary>
            /// Mixes Pro and Basic entries: both current versions come first, then the old ones
            /// with Basic before Pro. The order is therefore not grouped by edition.
            /// </summary>
            public static readonly string[] Step7TiaPortalAllUpgradeVersions =
            {
                SoftwareConstants.Step7.TiaPortalProCurrentVersion,
                SoftwareConstants.Step7.TiaPortalBasicCurrentVersion,
                SoftwareConstants.Step7.TiaPortalBasicOldVersion,
                SoftwareConstants.Step7.TiaPortalProOldVersion                
            };

            public static readonly string[] Step7ComboVersions =
            {
                SoftwareConstants.Step7.Combo2010V13,
                SoftwareConstants.Step7.Combo2010V1112,
                SoftwareConstants.Step7.Combo2023V18
            };

            public static readonly string[] Step7V5SusExists =
            {
                SoftwareConstants.Step7.YesSus
            };

            public static readonly string[] DeliveryTypesNew =
            {
                SoftwareConstants.Step7.NewDownload,
                SoftwareConstants.Step7.NewDvd
            };

            /// <summary>
            /// DeliveryTypesNew uses the New* constants, while this list and the two below use the
            /// Upgrade* constants. DeliveryTypesOnlyDvd and DeliveryTypesOnlyDownload are each one
            /// half of this pair.
            /// </summary>
            public static readonly string[] DeliveryTypesDvdDownload =
            {
                SoftwareConstants.Step7.UpgradeDownload,
                SoftwareConstants.Step7.UpgradeDvd
            };

            public static readonly string[] DeliveryTypesOnlyDvd =
            {
                SoftwareConstants.Step7.UpgradeDvd
            };

            public static readonly string[] DeliveryTypesOnlyDownload =
            {
                SoftwareConstants.Step7.UpgradeDownload
            };

            /// <summary>
            /// Exactly Step7SafetyTiaVersions followed by Step7SafetyV5Versions, in that order. A
            /// new safety version therefore belongs here as well as in one of those two lists, or
            /// the union breaks.
            /// </summary>
            public static readonly string[] Step7SafetyAllVersions =
            {
                SoftwareConstants.Step7Safety.V20,
                SoftwareConstants.Step7Safety.AdvancedOld,
                SoftwareConstants.Step7Safety.BasicOld,
                SoftwareConstants.Step7Safety.V54
            };

            public static readonly string[] Step7SafetyV5Versions =
            {
                SoftwareConstants.Step7Safety.V54
            };
            
            public static readonly string[] Step7SafetyTiaVersions =
            {
                SoftwareConstants.Step7Safety.V20,
                SoftwareConstants.Step7Safety.AdvancedOld,
                SoftwareConstants.Step7Safety.BasicOld
            };

            public static readonly string[] Step7SafetyDeliveryTypes =
            {
                SoftwareConstants.Step7Safety.Download,
                SoftwareConstants.Step7Safety.Dvd
            };

            public static readonly string[] AvailableWinCcSoftware =
            {
                SoftwareConstants.WinCc.WinCcTia,
                SoftwareConstants.WinCc.WinCcFlexible
            };

            public static readonly string[] WinCcFlexibleVersions =
            {
                SoftwareConstants.WinCc.Version2008,
                SoftwareConstants.WinCc.VersionPre2008
            };

            public static readonly string[] WinCcTiaVersions =
            {
                SoftwareConstants.WinCc.VersionV20,
                SoftwareConstants.WinCc.VersionV11V19
            };

            public static readonly string[] WinCcFlexibleEditions =
            {
                SoftwareConstants.WinCc.FlexibleCompact,
                SoftwareConstants.WinCc.FlexibleStandard,
                SoftwareConstants.WinCc.FlexibleAdvanced
            };

            /// <summary>
            /// Six editions; the three Professional entries are last and differ only in their
            /// constant.
            /// </summary>
            public static readonly string[] WinCcTiaEditions =
            {
                SoftwareConstants.WinCc.TiaBasic,
                SoftwareConstants.WinCc.TiaComfort,
                SoftwareConstants.WinCc.TiaAdvanced,
                SoftwareConstants.WinCc.TiaProfessional512,
                SoftwareConstants.WinCc.TiaProfessional4096,
                SoftwareConstants.WinCc.TiaProfessionalMax
            };

            public static readonly string[] WinCcNewDeliveryTypes =
            {
                SoftwareConstants.WinCc.NewDownload,
                SoftwareConstants.WinCc.NewDvd
            };

            /// <summary>
            /// Mirrors WinCcNewDeliveryTypes with the upgrade constants, the same download-then-DVD
            /// pairing as the Step7 delivery lists.
            /// </summary>
            public static readonly string[] WinCcUpgradeDeliveryTypes =
            {
                SoftwareConstants.WinCc.UpgradeDownload,
                SoftwareConstants.WinCc.UpgradeDvd
            };
        }

        #endregion

        /// <summary>
        /// Because this type is named System, any code inside ConstantLists that writes System.
        /// resolves to this struct rather than to the framework namespace.
        /// </summary>
        public struct System
        {
            public static readonly string[] AvailableCommunication =
            {
                Constants.System.Profinet,
                Constants.System.Profibus
            };

            /// <summary>
            /// ControlNone comes last, after the three controller choices.
            /// DatabaseMappings.SystemToDeviceType has a key for each of the other three but none
            /// for ControlNone.
            /// </summary>
            public static readonly string[] AvailableControls =
            {
                Constants.System.ControlS71500,
                Constants.System.ControlS71500SoftwareController,
                Constants.System.ControlS71200,
                Constants.System.ControlNone
            };

            public static readonly string[] AvailableIpcDesignTypes =
            {
                Constants.IpcDesignTypes.BoxPc,
                Constants.IpcDesignTypes.PanelPc,
                Constants.IpcDesignTypes.RackPc
            };

            public static readonly string[] AvailablePcSystemDisplayPlacements =
            {
                Constants.PcSystemDisplayPlacement.NoDisplay,
                Constants.PcSystemDisplayPlacement.BuiltIn,
                Constants.PcSystemDisplayPlacement.FullyEnclosed
            };

            public static readonly string[] AvailablePcSystemDisplayPanelTypes =
            {
                Constants.PcSystemDisplayPanelType.Display,
                Constants.PcSystemDisplayPanelType.Touch,
                Constants.PcSystemDisplayPanelType.Multitouch
            };

            public static readonly string[] AvailablePcSystemDisplayProductCategories =
            {
                Constants.PcSystemDisplayProductCategory.IndustrialFlatPanel,
                Constants.PcSystemDisplayProductCategory.IndustrialThinClient
            };

            /// <summary>
            /// Each periphery list ends with its own none constant: PeripheryNone here and
            /// PeripheryOutsideNone in the outside list. Neither is a key in
            /// DatabaseMappings.SystemToDeviceType, while every other periphery entry is.
            /// </summary>
            public static readonly string[] AvailablePeripheryInside =
            {
                Constants.System.PeripheryInsideEt200Sp,
                Constants.System.PeripheryInsideEt200Mp,
                Constants.System.PeripheryNone
            };

            public static readonly string[] AvailablePeripheryOutside =
            {
                Constants.System.PeripheryOutsideEt200Al,
                Constants.System.PeripheryOutsideEt200Pro,
                Constants.System.PeripheryOutsideNone
            };
        }

        /// <summary>
        /// A direct member of ConstantLists despite being declared after the nested structs, so it
        /// is reached without a nested type name. OneSlot comes before TwoSlot.
        /// </summary>
        public static readonly string[] AvailableBaseUnitOptimizationModes =
        {
            Constants.BaseUnitOptimization.OneSlot,
            Constants.BaseUnitOptimization.TwoSlot
        };
    }
}
