using System.Linq;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation
{
    /// <summary>
    /// Static holder of fixed option id arrays. The struct has no instance state, so creating an
    /// instance gives nothing; read its static fields directly.
    /// </summary>
    internal struct ConstantLists
    {
        /// <summary>
        /// Shared zero-length array for callers that need an empty option list. Callers should not
        /// cache it expecting entries, because every reader gets this same instance.
        /// </summary>
        public static readonly string[] Empty = Enumerable.Empty<string>().ToArray();

        /// <summary>
        /// Holds only the "no PROFINET IRT support" id, so choosing from this list can never turn
        /// IRT support on.
        /// </summary>
        public static readonly string[] AvailableProfinetIrtSupport =
        {
            PlantConfiguratorIds.S71500Ids.DecentralModuleIds.NoProfinetIrtSupport
        };

        #region Modules

        public struct Modules
        {
            /// <summary>
            /// Two choices, no aux first and yes aux second. If the first entry is used as a
            /// default, reordering changes that default.
            /// </summary>
            public static readonly string[] AuxOptions =
            {
                PlantConfiguratorIds.S71500Ids.AuxOptions.NoAux,
                PlantConfiguratorIds.S71500Ids.AuxOptions.YesAux
            };

            /// <summary>
            /// Communication and technology module types grouped together as one choice set.
            /// </summary>
            public static readonly string[] ComTech =
            {
                PlantConfiguratorIds.S71500Ids.ModuleTypes.Communication,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.Technology
            };

            public static readonly string[] MotorStarter =
            {
                PlantConfiguratorIds.S71500Ids.ModuleTypes.MotorStarter
            };

            /// <summary>
            /// Subset of ComTech with only the communication type, for places where technology
            /// modules are not offered.
            /// </summary>
            public static readonly string[] CommunicationOnly =
            {
                PlantConfiguratorIds.S71500Ids.ModuleTypes.Communication
            };

            /// <summary>
            /// One to four wire connection ids in ascending order. A caller may rely on this order
            /// when listing them.
            /// </summary>
            public static readonly string[] ConductorConnectionTypes =
            {
                PlantConfiguratorIds.S71500Ids.ConductorConnectionTypes.Conductor1Wire,
                PlantConfiguratorIds.S71500Ids.ConductorConnectionTypes.Conductor2Wire,
                PlantConfiguratorIds.S71500Ids.ConductorConnectionTypes.Conductor3Wire,
                PlantConfiguratorIds.S71500Ids.ConductorConnectionTypes.Conductor4Wire
            };

            public static readonly string[] DigitalInputOutput =
            {
                PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalInput,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalOutput
            };

            /// <summary>
            /// Uses article id fragments rather than configurator ids.
            /// DatabaseMappings.FrontPlugArticleGroupMapping keys on these same fragments, so an
            /// entry added here also needs an entry there.
            /// </summary>
            public static readonly string[] FrontPlugs =
            {
                ArticleIdFragments.FrontPlugs.ScrewContact,
                ArticleIdFragments.FrontPlugs.PushIn
            };

            /// <summary>
            /// Unlike SignalModuleTypesEt200Pro, this list has no analog output type, so analog
            /// outputs cannot be chosen for this periphery.
            /// </summary>
            public static readonly string[] SignalModuleTypesEt200Al =
            {
                PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalInput,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalOutput,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalInputOutput,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogInput
            };

            /// <summary>
            /// Holds every signal type in InputOutput plus the mixed digital type.
            /// </summary>
            public static readonly string[] SignalModuleTypesEt200Pro =
            {
                PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalInput,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalOutput,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalInputOutput,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogInput,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogOutput
            };

            /// <summary>
            /// Module types other than signal modules for this periphery. Each one has an entry in
            /// DatabaseMappings.ModuleTypeToArticleGroups.
            /// </summary>
            public static readonly string[] OtherModuleTypesEt200Pro =
            {
                PlantConfiguratorIds.S71500Ids.ModuleTypes.ValveTerminal,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.FrequencyConverter,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.MotorStarter,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.Rfid
            };

            /// <summary>
            /// The four pure signal types, digital and analog in and out, with no mixed type.
            /// ModuleTypeSignalCountPropertyMapping has a key for exactly these four.
            /// </summary>
            public static readonly string[] InputOutput = 
            {
                PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalInput,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalOutput,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogInput,
                PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogOutput
            };
        }

        #endregion

        #region Panels

        public struct Panels
        {
            public static readonly string[] PanelInputTypes =
            {
                PlantConfiguratorIds.S71500Ids.Panels.TouchPanel,
                PlantConfiguratorIds.S71500Ids.Panels.KeyTouchPanel,
                PlantConfiguratorIds.S71500Ids.Panels.KeyPanel
            };

            /// <summary>
            /// Inside placements allow stationary and mobile panels. PanelPlacementsOutside leaves
            /// out stationary, so mounting outside allows only mobile or no panel.
            /// </summary>
            public static readonly string[] PanelPlacementsInside =
            {
                PlantConfiguratorIds.S71500Ids.Panels.NoPanel,
                PlantConfiguratorIds.S71500Ids.Panels.Stationary,
                PlantConfiguratorIds.S71500Ids.Panels.Mobile
            };

            public static readonly string[] PanelPlacementsOutside =
            {
                PlantConfiguratorIds.S71500Ids.Panels.NoPanel,
                PlantConfiguratorIds.S71500Ids.Panels.Mobile
            };

            public static readonly string[] PanelTypes =
            {
                PlantConfiguratorIds.S71500Ids.Panels.ComfortPanel,
                PlantConfiguratorIds.S71500Ids.Panels.BasicPanel
            };
        }

        #endregion

        #region Software

        public struct Software
        {
            /// <summary>
            /// The origin software an upgrade starts from. The entries match the edition and
            /// version lists below: Tia goes with Step7TiaPortalEditions, Combo with
            /// Step7ComboVersions, and V5 with Step7V5Editions.
            /// </summary>
            public static readonly string[] AvailableStep7Software =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Step7Tia,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Combo,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Step7V5
            };

            public static readonly string[] Step7TiaPortalEditions =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Tia.Edition.Professional,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Tia.Edition.Basic
            };

            public static readonly string[] Step7V5Editions =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Step7V5.Edition.Step7V5Professional,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Step7V5.Edition.Step7V5Standard,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Step7V5.Edition.Step77Standard,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Step7V5.Edition.Step7V5Professional21
            };

            /// <summary>
            /// Holds both the current and the old versions of both editions. The order is mixed,
            /// current before old, and does not follow edition.
            /// </summary>
            public static readonly string[] Step7TiaPortalAllUpgradeVersions =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Tia.Version.ProCurrent,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Tia.Version.BasicCurrent,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Tia.Version.BasicOld,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Tia.Version.ProOld                
            };

            public static readonly string[] Step7ComboVersions =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Combo.Version.V14_2017,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Combo.Version.V11_V14_2010,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Combo.Version.V18_2021
            };

            /// <summary>
            /// Holds only "yes", so this list can only confirm that the software update service
            /// exists.
            /// </summary>
            public static readonly string[] Step7V5SusExists =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.OriginSoftware.UpgradeType.Step7V5.SusExists.Yes
            };

            /// <summary>
            /// New installs draw on New.DeliveryType ids, while the lists below draw on
            /// UpgradeEs.DeliveryType ids. The two id sets are kept apart even where the names
            /// match.
            /// </summary>
            public static readonly string[] DeliveryTypesNew =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.New.DeliveryType.Osd,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.New.DeliveryType.Dvd
            };

            /// <summary>
            /// Both upgrade delivery forms. The two lists after it each narrow this to one form.
            /// </summary>
            public static readonly string[] DeliveryTypesDvdDownload =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.UpgradeEs.DeliveryType.Osd,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.UpgradeEs.DeliveryType.Dvd
            };

            public static readonly string[] DeliveryTypesOnlyDvd =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.UpgradeEs.DeliveryType.Dvd
            };

            public static readonly string[] DeliveryTypesOnlyDownload =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.UpgradeEs.DeliveryType.Osd
            };

            /// <summary>
            /// Union of Step7SafetyTiaVersions and Step7SafetyV5Versions. The version entries are
            /// taken from both the 1500 and the 1200 id sets.
            /// </summary>
            public static readonly string[] Step7SafetyAllVersions =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.Safety.Sw.Type1500.AdvancedCurrent,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.Safety.Sw.Type1200.AdvancedOld,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.Safety.Sw.Type1200.BasicOld,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.Safety.Sw.Type1500.V54
            };

            /// <summary>
            /// Holds only the V5.4 entry, which is the V5 part of Step7SafetyAllVersions.
            /// </summary>
            public static readonly string[] Step7SafetyV5Versions =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.Safety.Sw.Type1500.V54
            };
            
            public static readonly string[] Step7SafetyTiaVersions =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.Safety.Sw.Type1500.AdvancedCurrent,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.Safety.Sw.Type1200.AdvancedOld,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.Safety.Sw.Type1200.BasicOld
            };

            public static readonly string[] Step7SafetyDeliveryTypes =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.Safety.DeliveryType.Osd,
                PlantConfiguratorIds.S71500Ids.V20Ids.Step7Ids.Safety.DeliveryType.Dvd
            };

            /// <summary>
            /// Sources for a WinCC upgrade. WinCcTia pairs with WinCcTiaVersions and
            /// WinCcTiaEditions, and WinCCFlexible pairs with the flexible lists.
            /// </summary>
            public static readonly string[] AvailableWinCcSoftware =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCcTia,
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCCFlexible
            };

            public static readonly string[] WinCcFlexibleVersions =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCCFlexible.Version._2008,
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCCFlexible.Version.Lt2008
            };

            public static readonly string[] WinCcTiaVersions =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCcTia.Version.V20,
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCcTia.Version.V11_V19
            };

            public static readonly string[] WinCcFlexibleEditions =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCCFlexible.Edition.Compact,
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCCFlexible.Edition.Standard,
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCCFlexible.Edition.Advanced
            };

            /// <summary>
            /// The six TIA editions, from basic up to the largest professional size.
            /// </summary>
            public static readonly string[] WinCcTiaEditions =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCcTia.Edition.Basic,
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCcTia.Edition.Comfort,
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCcTia.Edition.Advanced,
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCcTia.Edition.Professional512,
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCcTia.Edition.Professional4k,
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.OriginSoftware.UpgradeType.WinCcTia.Edition.ProfessionalMax
            };

            /// <summary>
            /// Delivery forms for a new license. WinCcUpgradeDeliveryTypes uses Upgrade ids for the
            /// same two forms, so the two lists are not interchangeable.
            /// </summary>
            public static readonly string[] WinCcNewDeliveryTypes =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.New.DeliveryType.Osd,
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.New.DeliveryType.Dvd
            };

            public static readonly string[] WinCcUpgradeDeliveryTypes =
            {
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.Upgrade.DeliveryType.Osd,
                PlantConfiguratorIds.S71500Ids.V20Ids.V20WinCcIds.Upgrade.DeliveryType.Dvd
            };
        }

        #endregion

        public struct System
        {
            public static readonly string[] AvailableCommunication =
            {
                PlantConfiguratorIds.S71500Ids.DecentralCommunication.Profinet,
                PlantConfiguratorIds.S71500Ids.DecentralCommunication.Profibus
            };

            /// <summary>
            /// NoControl is one of the entries, so a configuration without a control unit is a
            /// valid choice.
            /// </summary>
            public static readonly string[] AvailableControls =
            {
                PlantConfiguratorIds.S71500Ids.Controls.S71500,
                PlantConfiguratorIds.S71500Ids.Controls.S71500SoftwareController,
                PlantConfiguratorIds.S71500Ids.Controls.S71200,
                PlantConfiguratorIds.S71500Ids.Controls.NoControl
            };

            public static readonly string[] AvailableIpcDesignTypes =
            {
                PlantConfiguratorIds.S71500Ids.CpuIm.IpcDesignType.BoxPc,
                PlantConfiguratorIds.S71500Ids.CpuIm.IpcDesignType.PanelPc,
                PlantConfiguratorIds.S71500Ids.CpuIm.IpcDesignType.RackPc
            };

            public static readonly string[] AvailablePcSystemDisplayPlacements =
            {
                PlantConfiguratorIds.S71500Ids.CpuIm.PcSystemDisplay.Placement.NoDisplay,
                PlantConfiguratorIds.S71500Ids.CpuIm.PcSystemDisplay.Placement.BuiltIn,
                PlantConfiguratorIds.S71500Ids.CpuIm.PcSystemDisplay.Placement.FullyEnclosed
            };

            public static readonly string[] AvailablePcSystemDisplayPanelTypes =
            {
                PlantConfiguratorIds.S71500Ids.CpuIm.PcSystemDisplay.PanelType.Display,
                PlantConfiguratorIds.S71500Ids.CpuIm.PcSystemDisplay.PanelType.Touch,
                PlantConfiguratorIds.S71500Ids.CpuIm.PcSystemDisplay.PanelType.Multitouch
            };

            public static readonly string[] AvailablePcSystemDisplayProductCategories =
            {
                PlantConfiguratorIds.S71500Ids.CpuIm.PcSystemDisplay.ProductCategory.IndustrialFlatPanel,
                PlantConfiguratorIds.S71500Ids.CpuIm.PcSystemDisplay.ProductCategory.IndustrialThinClient
            };

            /// <summary>
            /// Inside periphery choices, ending with the no periphery id, so a plant may have no
            /// periphery inside.
            /// </summary>
            public static readonly string[] AvailablePeripheryInside =
            {
                PlantConfiguratorIds.S71500Ids.DecentralPeripheryInside.Et200Sp,
                PlantConfiguratorIds.S71500Ids.DecentralPeripheryInside.Et200Mp,
                PlantConfiguratorIds.S71500Ids.DecentralPeripheryInside.NoPeriphery
            };

            /// <summary>
            /// Outside periphery choices, ending with the no periphery id. Each periphery entry
            /// apart from that one has a key in DatabaseMappings.SystemToDeviceType.
            /// </summary>
            public static readonly string[] AvailablePeripheryOutside =
            {
                PlantConfiguratorIds.S71500Ids.DecentralPeripheryOutside.Et200Al,
                PlantConfiguratorIds.S71500Ids.DecentralPeripheryOutside.Et200Pro,
                PlantConfiguratorIds.S71500Ids.DecentralPeripheryOutside.NoPeripheryOutside
            };
        }

        /// <summary>
        /// Base unit optimization with one slot or with two slots.
        /// </summary>
        public static readonly string[] AvailableBaseUnitOptimizationModes =
        {
            PlantConfiguratorIds.S71500Ids.DecentralModuleIds.OneSlotOptimizationMode,
            PlantConfiguratorIds.S71500Ids.DecentralModuleIds.TwoSlotOptimizationMode
        };
    }
}
