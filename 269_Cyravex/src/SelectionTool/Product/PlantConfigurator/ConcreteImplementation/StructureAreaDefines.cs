/*
 * Holds compile-time constants for a plant configuration structure: an internal struct of default
 * numbers, flags and min/max bounds, and a public struct whose nested structs group string keys by
 * area, from units and decentral modules through network, power supply, software, system and CpuIm
 * to runtime options and module rows. The structs declare no instance members, so they serve only
 * as name scopes. Every member is const, so referencing code has the value copied in at compile
 * time; a changed public key reaches another assembly only after that assembly is rebuilt.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation
{
    /// <summary>
    ///     Defines, which constants are used in StructureArea & Co. With this the different tab structures could be changed
    ///     more easily.
    /// </summary>
    internal struct DefaultValues
    {
        /// <summary>
        /// The default width lies inside its own bounds further down: 200 ≤ 1500 ≤ 2000.
        /// </summary>
        public const int MaxWidth = 1500;
        public const bool EqualIms = true;
        public const bool EqualOutsideIms = true;
        /// <summary>
        /// Each MinValueFor/MaxValueFor pair bounds one numeric setting, with Min below Max in
        /// every pair: 200–2000, 1–5, 1–999, 0–9999, 0–100 and 1–100.
        /// </summary>
        public const int MinValueForMaxWidth = 200;
        public const int MaxValueForMaxWidth = 2000;
        public const int MinValueForMinLoadGroups = 1;
        public const int MaxValueForMinLoadGroups = 5;
        public const int MinValueForLicenseCount = 1;
        public const int MaxValueForLicenseCount = 999;
        /// <summary>
        /// Signal count and reserve are the only bounds starting at 0, so zero is in range for them
        /// but not for load groups, license count or factor.
        /// </summary>
        public const int MinValueForSignalCount = 0;
        public const int MaxValueForSignalCount = 9999;
        public const int MinValueForReserve = 0;
        public const int MaxValueForReserve = 100;
        public const int MinValueForFactor = 1;
        public const int MaxValueForFactor = 100;
        /// <summary>
        /// Kept as plain text; nothing in this struct parses or checks it.
        /// </summary>
        public const string BaseIpAddress = "192.168.0.1";
        /// <summary>
        /// Profibus address bounds are 1 and 125, so 0 and 126 fall outside them.
        /// </summary>
        public const int MinProfibusAddress = 1;
        public const int MaxProfibusAddress = 125;
        public const bool CreateLogicalNetwork = true;

        public const bool AutoCreatePowerSupply = true;
    }

    /// <summary>
    /// Member names and string values differ in places, e.g. Unit.Factor holds "UnitFactor" and
    /// ModuleRow.ModuleType holds "IoType", so matching by text must use the string, not the field
    /// name.
    /// </summary>
    public struct StructureNames
    {
        public const string PlantConfiguration = "PlantConfiguration";

        /// <summary>
        /// Within StructureNames the simple name Unit refers to this nested struct, hiding any
        /// outer type named Unit. ConnectToUnit and UnitToConnectTo are separate keys with distinct
        /// strings.
        /// </summary>
        public struct Unit
        {
            public const string UnitName = "UnitName";
            public const string Factor = "UnitFactor";
            public const string UnitModules = "UnitModules";
            public const string MaxWidth = "UnitMaxWidth";
            public const string ModuleDistance = "UnitModuleDistance";
            public const string Reserve = "UnitReserve";
            public const string ConnectToUnit = "ConnectToUnit";
            public const string UnitToConnectTo = "UnitToConnectTo";
        }

        /// <summary>
        /// FrontPlug holds the same string as CentralModules.FrontPlug, so the two keys compare
        /// equal and cannot be told apart by value.
        /// </summary>
        public struct DecentralModules
        {
            public const string NameInside = "DecentralModules";
            public const string NameOutside = "DecentralModulesOutside";
            public const string Units = "Units";
            public const string MinLoadGroups = "MinLoadGroups";
            public const string FrontPlug = "FrontPlug";
            public const string NoProfinetIrtSupport = "NoProfinetIrtSupport";
            public const string OptimizeBaseUnits = "OptimizeBaseUnits";
        }

        /// <summary>
        /// Name equals System.AsInterface, both "AsInterface", and AsiCompositionToConnectTo holds
        /// "AsiUnitToConnectTo", which differs from its member name.
        /// </summary>
        public struct AsInterface
        {
            public const string Name = "AsInterface";
            public const string AsiUnits = "AsiUnits";
            public const string AsiUnitName = "AsiUnitName";
            public const string AsiCompositionToConnectTo = "AsiUnitToConnectTo";
        }

        /// <summary>
        /// CreateLogicalNetwork and BaseIpAddress share member names with DefaultValues constants,
        /// which are a bool and a text value, not key strings; the qualifying struct decides which
        /// one code gets.
        /// </summary>
        public struct Network
        {
            public const string Name = "Network";
            public const string CreateLogicalNetwork = "CreateLogicalNetwork";
            public const string BaseIpAddress = "BaseIpAddress";
            public const string BaseProfibusAddress = "BaseProfibusAddress";
        }

        /// <summary>
        /// AutoCreate is a key string; DefaultValues holds a separate AutoCreatePowerSupply bool
        /// set to true.
        /// </summary>
        public struct PowerSupply
        {
            public const string Name = "PowerSupply";
            public const string AutoCreate = "AutoCreate";
            public const string Redundancy = "Redundancy";
            public const string InputVoltage = "InputVoltage";
            public const string ConcurrencyFactor = "ConcurrencyFactor";
            public const string ProductLine = "ProductLine";
            public const string Information = "Information";
            public const string NoIpcDisclaimer = "NoIpcDisclaimer";
        }

        /// <summary>
        /// Each product struct has a GroupName plus keys prefixed with that group name, e.g.
        /// Step7.LicenseCount is "Step7LicenseCount" and Step7Safety.LicenseCount is
        /// "Step7SafetyLicenseCount", so same-named members in sibling structs never collide.
        /// </summary>
        public struct Software
        {
            public const string Name = "Software";

            public struct Step7
            {
                public const string GroupName = "Step7";
                public const string AlreadyInUse = "Step7AlreadyInUse";
                public const string CurrentSoftware = "Step7CurrentSoftware";
                public const string CurrentEdition = "Step7CurrentEdition";
                public const string CurrentVersion = "Step7CurrentVersion";
                public const string DeliveryType = "Step7DeliveryType";
                public const string SusExisting = "Step7SusExisting";
                public const string LicenseCount = "Step7LicenseCount";
            }

            public struct Step7Safety
            {
                public const string GroupName = "Step7Safety";
                public const string AlreadyInUse = "Step7SafetyAlreadyInUse";
                public const string CurrentVersion = "Step7SafetyCurrentVersion";
                public const string DeliveryType = "Step7SafetyDeliveryType";
                public const string LicenseCount = "Step7SafetyLicenseCount";
            }

            public struct WinCc
            {
                public const string GroupName = "WinCc";
                public const string SelectEngineeringSystem = "WinCcSelectEngineeringSystem";
                public const string AlreadyInUse = "WinCcAlreadyInUse";
                public const string CurrentSoftware = "WinCcCurrentSoftware";
                public const string CurrentVersion = "WinCcCurrentVersion";
                public const string CurrentEdition = "WinCcCurrentEdition";
                public const string DeliveryType = "WinCcDeliveryType";
                public const string LicenseCount = "WinCcLicenseCount";
            }
        }

        /// <summary>
        /// Within StructureNames the simple name System means this struct, so code added inside
        /// StructureNames must write global::System to reach the framework namespace.
        /// </summary>
        public struct System
        {
            public const string Name = "System";
            public const string Control = "Control";
            public const string PeripheryInside = "Periphery";
            public const string PeripheryOutside = "PeripheryOutside";
            public const string Communication = "Communication";
            public const string AsInterface = "AsInterface";
            public const string Failsafe = "Failsafe";
            public const string ChooseSoftware = "ChooseSoftware";

            /// <summary>
            /// These keys are dotted strings sharing one prefix, unlike the single-word keys
            /// elsewhere in this file.
            /// </summary>
            public struct S71500SoftwareController
            {
                public const string DownloadOrDvd = "SoftwareControllerConfigurator.MainPage.DownloadOrDvd";
                public const string DeliveryType = "SoftwareControllerConfigurator.MainPage.DeliveryType";
                public const string Type = "SoftwareControllerConfigurator.MainPage.Type";
                public const string AssociateWithIpc = "SoftwareControllerConfigurator.MainPage.AssociateWithIpc";
                public const string ExistingIpc = "SoftwareControllerConfigurator.MainPage.ExistingIpc";
            }

            /// <summary>
            /// MaxWidth and Reserve here hold "MaxWidth" and "Reserve", distinct from Unit's
            /// "UnitMaxWidth" and "UnitReserve".
            /// </summary>
            public const string MaxWidth = "MaxWidth";
            public const string Reserve = "Reserve";
            public const string InformationDisclaimer = "InformationDisclaimer";
        }

        /// <summary>
        ///     this structure name is not compatible with the current convention.
        ///     Remaining for backward compatibility
        /// </summary>
        public struct CpuIm
        {
            /// <summary>
            /// EqualIms and EqualOutsideIms share names with bool defaults in DefaultValues, both
            /// true; here they are key strings.
            /// </summary>
            public const string Name = "CpuIm";
            public const string Cpu = "Cpu";
            public const string SoftwareController = "SoftwareController";
            public const string DeliveryType = "DeliveryType";
            public const string MemoryCard = "MemoryCard";
            public const string EqualIms = "EqualIms";
            public const string EqualOutsideIms = "EqualOutsideIms";
            public const string Ims = "Ims";
            public const string OutsideIms = "OutsideIms";
            public const string IpcDesignType = "IpcDesignType";
            public const string Ipc = "Ipc";
            public const string Placement = "Placement";
            public const string PanelType = "CpuImPanelType";
            public const string ProductCategory = "ProductCategory";
            public const string Panel = "Panel";
        }

        /// <summary>
        /// OldKeys.PanelType holds "PanelType", while CpuIm.PanelType holds "CpuImPanelType", so
        /// the two members with one name never match by value.
        /// </summary>
        public struct OldKeys
        {
            public const string OtherModules = "OtherModules";
            public const string FailsafeModules = "FailsafeModules";
            public const string IoModules = "IoModules";
            public const string UnitIoModules = "UnitIoModules";
            public const string UnitFailsafeModules = "UnitFailsafeModules";
            public const string UnitOtherModules = "UnitOtherModules";
            public const string PanelPlacement = "PanelPlacement";
            public const string PanelCable = "PanelCable";
            public const string PanelType = "PanelType";
            public const string PanelInputType = "PanelInputType";
        }

        public struct CentralModules
        {
            public const string Name = "CentralModules";
            public const string Modules = "Modules";
            public const string FrontPlug = "FrontPlug";
        }

        public struct Panels
        {
            public const string PanelMlfb = "PanelMlfb";
        }

        public struct Im
        {
            public const string ImMlfb = "ImMlfb";
            public const string PeripheryMemoryCard = "PeripheryMemoryCard";
        }

        public struct Result
        {
            public const string Name = "Result";
        }

        /// <summary>
        /// Each key string here equals its member name.
        /// </summary>
        public struct RuntimeOption
        {
            public const string ShowRuntimeOptions = "ShowRuntimeOptions";
            public const string OpcUaOption = "OpcUaOption";
            public const string ProDiagOption = "ProDiagOption";
            public const string SimaticSafeKinematicsOption = "SimaticSafeKinematicsOption";
            public const string SingleRuntimeLicenseOption = "SingleRuntimeLicenseOption";
            public const string NumberTags = "NumberTags";
            public const string ShowTagsNotification = "ShowTagsNotification";
            public const string EnergySuiteOption = "EnergySuiteOption";
            public const string NumberEnergyObjects = "NumberEnergyObjects";
            public const string SelectedDeliveryForm = "SelectedDeliveryForm";
        }

        /// <summary>
        /// ModuleType holds "IoType" and Count holds "SignalCount", while Count2 and the other keys
        /// keep their member names.
        /// </summary>
        public struct ModuleRow
        {
            public const string ModuleScope = "ModuleScope";
            public const string ModuleType = "IoType";
            public const string Count = "SignalCount";
            public const string Count2 = "Count2";
            public const string ModuleMlfb = "ModuleMlfb";
            public const string ConnectionType = "ConnectionType";
            public const string Temperature = "Temperature";
        }
    }
}
