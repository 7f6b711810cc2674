/*
 * Holds the fixed string keys and shared device type objects used by the plant configurator,
 * grouped into nested structs by page or topic. Most keys are compile-time constants built from a
 * private dotted prefix plus nameof of the member. For example, ErrorMessages.NoCpuAvailable
 * becomes "PlantConfigurator.ErrorMessage.NoCpuAvailable", so renaming a member changes its key
 * value. Only DeviceTypeInstances and SoftwareController.CpuTypeMapping hold objects rather than
 * constants, and these are created once when their static fields are initialized.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;

/// <summary>
/// Serves only as a container: every member is a nested type, a const or a static readonly field,
/// so no instance of this struct carries data.
/// </summary>
public struct Constants
{
    /// <summary>
    /// The three controller types each get a DeviceFamily named "Controller" and the four ET200
    /// types one named "IoSystems". Each field builds its own DeviceFamily object, so types of the
    /// same family do not share that object.
    /// </summary>
    public struct DeviceTypeInstances
    {
        public static readonly DeviceType S71200  = new("S7_1200", new DeviceFamily("Controller"));
        public static readonly DeviceType S71500  = new("S7_1500", new DeviceFamily("Controller"));

        public static readonly DeviceType S71500SoftwareController = new("S7_1500_Software_Controller", new DeviceFamily("Controller"));

        public static readonly DeviceType Et200Mp = new("ET200_MP", new DeviceFamily("IoSystems"));
        public static readonly DeviceType Et200Sp = new("ET200_SP", new DeviceFamily("IoSystems"));
        public static readonly DeviceType Et200Al = new("ET200_AL", new DeviceFamily("IoSystems"));
        public static readonly DeviceType Et200Pro = new("ET200_PRO", new DeviceFamily("IoSystems"));
    }

    public struct SoftwareController
    {
        public const string SoftwareControllerRtCompositionName = "SoftwareControllerRT";
        public const string SoftwareControllerOption = "PlantConfiguration.CpuIm.SoftwareController";

        /// <summary>
        /// The six variant ids follow one pattern: the CPU name, then Standard or Failsafe, under
        /// the "SoftwareController." prefix.
        /// </summary>
        public const string Standard1507 = "SoftwareController.S71507.Standard";
        public const string Failsafe1507 = "SoftwareController.S71507.Failsafe";
        public const string Standard1508 = "SoftwareController.S71508.Standard";
        public const string Failsafe1508 = "SoftwareController.S71508.Failsafe";
        public const string Standard1508T = "SoftwareController.S71508T.Standard";
        public const string Failsafe1508T = "SoftwareController.S71508T.Failsafe";

        /// <summary>
        /// Maps each variant id to a CPU type code, and the standard and failsafe variants of one
        /// CPU share a code. For example, Standard1508T and Failsafe1508T both give "1508ST", so
        /// six keys yield three codes. Lookups are case-sensitive, and the indexer throws
        /// KeyNotFoundException for an id not listed. Readonly fixes only the reference, so entries
        /// can still be added or changed at run time.
        /// </summary>
        public static readonly Dictionary<string, string> CpuTypeMapping = new()
                                                                           {
                                                                               { Standard1507, "1507S" },
                                                                               { Failsafe1507, "1507S" },
                                                                               { Standard1508, "1508S" },
                                                                               { Failsafe1508, "1508S" },
                                                                               { Standard1508T, "1508ST" },
                                                                               { Failsafe1508T, "1508ST" }
                                                                           };
    }

    /// <summary>
    /// Uses the "/assembly;component/path" resource form and ends with a slash, so an icon file
    /// name can be appended directly.
    /// </summary>
    public const string IconPath = "/Tst.Product;component/PlantConfigurator/Views/Icons/";
    public const string PlantConfiguratorPrefix = "PlantConfigurator";
    public const string DefaultUnitNameId = "PlantConfigurator.UnitNameId";
    public const string DefaultProjectNameId = "PlantConfigurator.ProjectNameId";
    /// <summary>
    /// Unlike the keys around them, these two values carry no "PlantConfigurator." prefix.
    /// </summary>
    public const string UnitToConnectToId = "UnitToConnectToId";
    public const string AvailableUnitToConnectToNames = "AvailableUnitToConnectToNames";
    public const string RootProjectNameId = "PlantConfigurator.RootProjectNameId";

    public struct Aux
    {
        /// <summary>
        /// Every private prefix in this file ends with a dot, so joining it with a member name
        /// needs no separator: Yes becomes "PlantConfigurator.Aux.Yes".
        /// </summary>
        private const string AuxPrefix = "PlantConfigurator.Aux.";

        public const string Yes = AuxPrefix + nameof(Yes);
        public const string No = AuxPrefix + nameof(No);
    }

    public struct BaseUnitOptimization
    {
        /// <summary>
        /// Plain literals with no "PlantConfigurator." prefix, unaffected by renaming the members.
        /// </summary>
        public const string OneSlot = "BaseUnitOptimization.OneSlot";
        public const string TwoSlot = "BaseUnitOptimization.TwoSlot";
    }

    public struct EnergyMeter
    {
        /// <summary>
        /// Keys nest by concatenation: FirstPage is "EnergyTransformerSelector.Page" and BaseUnit
        /// is "EnergyTransformerSelector.Page.BaseUnit".
        /// </summary>
        public const string MainPrefix = "EnergyTransformerSelector";
        public const string FirstPage = MainPrefix + ".Page";
        public const string BaseUnit = FirstPage + ".BaseUnit";
        public const string EnergyTransformerEnable = FirstPage + ".EnergyTransformerEnable";
        /// <summary>
        /// Built from MainPrefix rather than FirstPage. Its value is therefore
        /// "EnergyTransformerSelector.EnergyTransformerEnable.No", which does not start with the
        /// value of EnergyTransformerEnable.
        /// </summary>
        public const string EnergyTransformerEnableNo = MainPrefix + ".EnergyTransformerEnable.No";
    }

    public struct DecentralModules
    {
        /// <summary>
        /// The single value of the "no PROFINET IRT support" check box on the decentral modules
        /// page; it is its text key as well.
        /// </summary>
        public const string NoProfinetIrtSupport = "PlantConfigurator.DecentralModules." + nameof(NoProfinetIrtSupport);
    }

    public struct ErrorMessages
    {
        /// <summary>
        /// Each message key is this prefix plus the member name, so NoSlotForAsiMasterS71200 gives
        /// "PlantConfigurator.ErrorMessage.NoSlotForAsiMasterS71200".
        /// </summary>
        private const string ErrorMessagePrefix = "PlantConfigurator.ErrorMessage.";

        public const string NoCpuAvailable = ErrorMessagePrefix + nameof(NoCpuAvailable);
        public const string NoImAvailable = ErrorMessagePrefix + nameof(NoImAvailable);
        public const string NoSlotForModuleS71200 = ErrorMessagePrefix + nameof(NoSlotForModuleS71200);
        public const string CalculationError = ErrorMessagePrefix + nameof(CalculationError);
        public const string InvalidProfinetAddress = ErrorMessagePrefix + nameof(InvalidProfinetAddress);
        public const string NoSlotForAsiMasterS71200 = ErrorMessagePrefix + nameof(NoSlotForAsiMasterS71200);
        public const string NoSufficientPowerSupplyFound = ErrorMessagePrefix + nameof(NoSufficientPowerSupplyFound);
    }

    public struct FrontPlug
    {
        /// <summary>
        /// These values are not derived from the member names, so renaming Screw or PushIn leaves
        /// "ScrewContacts" and "Push-In" unchanged.
        /// </summary>
        public const string Screw = "ScrewContacts";
        public const string PushIn = "Push-In";
    }

    public struct IpcDesignTypes
    {
        private const string IpcDesignTypesPrefix = "PlantConfigurator.CpuIm.IpcDesignTypes.";

        public const string BoxPc = IpcDesignTypesPrefix + nameof(BoxPc);
        public const string PanelPc = IpcDesignTypesPrefix + nameof(PanelPc);
        public const string RackPc = IpcDesignTypesPrefix + nameof(RackPc);
    }

    public struct ModuleRow
    {
        /// <summary>
        /// Two prefixes split the keys into module types and connection types. The connection
        /// members repeat their group in the name, so ConnectionType2Wire becomes
        /// "PlantConfigurator.ConnectionTypes.ConnectionType2Wire".
        /// </summary>
        private const string ModuleTypesPrefix = "PlantConfigurator.ModuleTypes.";
        private const string ConnectionTypesPrefix = "PlantConfigurator.ConnectionTypes.";

        public const string DigitalInput = ModuleTypesPrefix + nameof(DigitalInput);
        public const string DigitalOutput = ModuleTypesPrefix + nameof(DigitalOutput);
        public const string DigitalInputOutput = ModuleTypesPrefix + nameof(DigitalInputOutput);

        public const string AnalogInput = ModuleTypesPrefix + nameof(AnalogInput);
        public const string AnalogOutput = ModuleTypesPrefix + nameof(AnalogOutput);
        public const string AnalogInputOutput = ModuleTypesPrefix + nameof(AnalogInputOutput);

        public const string FailsafeDigitalInput = ModuleTypesPrefix + nameof(FailsafeDigitalInput);
        public const string FailsafeDigitalOutput = ModuleTypesPrefix + nameof(FailsafeDigitalOutput);
        public const string FailsafeAnalogInput = ModuleTypesPrefix + nameof(FailsafeAnalogInput);
        public const string FailsafeDigitalInputOutput = ModuleTypesPrefix + nameof(FailsafeDigitalInputOutput);

        public const string Communication = ModuleTypesPrefix + nameof(Communication);
        public const string ValveTerminal = ModuleTypesPrefix + nameof(ValveTerminal);
        public const string MotorStarter = ModuleTypesPrefix + nameof(MotorStarter);
        public const string FrequencyConverter = ModuleTypesPrefix + nameof(FrequencyConverter);
        public const string Rfid = ModuleTypesPrefix + nameof(Rfid);
        public const string Technology = ModuleTypesPrefix + nameof(Technology);

        public const string ConnectionType1Wire = ConnectionTypesPrefix + nameof(ConnectionType1Wire);
        public const string ConnectionType2Wire = ConnectionTypesPrefix + nameof(ConnectionType2Wire);
        public const string ConnectionType3Wire = ConnectionTypesPrefix + nameof(ConnectionType3Wire);
        public const string ConnectionType4Wire = ConnectionTypesPrefix + nameof(ConnectionType4Wire);
    }

    public struct PcSystemDisplayPanelType
    {
        /// <summary>
        /// The three display structs each declare their own private Prefix. The shared name does
        /// not clash because each is scoped to its struct.
        /// </summary>
        private const string Prefix = "PlantConfigurator.CpuIm.PcSystemDisplay.PanelType.";

        public const string Display = Prefix + nameof(Display);
        public const string Touch = Prefix + nameof(Touch);
        public const string Multitouch = Prefix + nameof(Multitouch);
    }

    public struct PcSystemDisplayPlacement
    {
        private const string Prefix = "PlantConfigurator.CpuIm.PcSystemDisplay.Placement.";

        public const string NoDisplay = Prefix + nameof(NoDisplay);
        public const string BuiltIn = Prefix + nameof(BuiltIn);
        public const string FullyEnclosed = Prefix + nameof(FullyEnclosed);
    }

    public struct PcSystemDisplayProductCategory
    {
        private const string Prefix = "PlantConfigurator.CpuIm.PcSystemDisplay.ProductCategory.";

        public const string IndustrialFlatPanel = Prefix + nameof(IndustrialFlatPanel);
        public const string IndustrialThinClient = Prefix + nameof(IndustrialThinClient);
    }

    public struct PowerSupply
    {
        public const string NoIpcDisclaimerTitle = "Disclaimer.NoIpcIncludedInCalculation.Title";
        public const string NoIpcDisclaimerContent = "Disclaimer.NoIpcIncludedInCalculation.Content";
    }

    public struct Properties
    {
        /// <summary>
        /// Each value equals its member name, e.g. "DeviceType". Inside this struct the simple name
        /// DeviceType finds this constant before the model type, but nameof gives the same text
        /// either way.
        /// </summary>
        public const string DeviceType = nameof(DeviceType);
        public const string UnitName = nameof(UnitName);
        public const string UpToDate = nameof(UpToDate);
    }

    public struct Panels
    {
        private const string PanelsPrefix = "PlantConfigurator.Panels.";

        public const string NoPanel = PanelsPrefix + nameof(NoPanel);
        public const string Stationary = PanelsPrefix + nameof(Stationary);
        public const string Mobile = PanelsPrefix + nameof(Mobile);
        public const string BasicPanel = PanelsPrefix + nameof(BasicPanel);
        public const string ComfortPanel = PanelsPrefix + nameof(ComfortPanel);
        public const string TouchPanel = PanelsPrefix + nameof(TouchPanel);
        public const string KeyTouchPanel = PanelsPrefix + nameof(KeyTouchPanel);
        public const string KeyPanel = PanelsPrefix + nameof(KeyPanel);
        public const string SpecialVariant = PanelsPrefix + nameof(SpecialVariant);
    }

    public struct Result
    {
        private const string ResultPrefix = "PlantConfigurator.Result.";

        /// <summary>
        /// Evaluates to "PlantConfigurator.Result.DeviceCount".
        /// </summary>
        public const string DeviceCount = ResultPrefix + nameof(DeviceCount);
    }

    public struct RuntimeOptions
    {
        public const string RuntimeOptionsGroup = "RuntimeOptions";

        public struct CatOptions
        {
            /// <summary>
            /// Most option ids are literals starting with "RuntimeOption_", but ModuleMlfb uses
            /// nameof and is just "ModuleMlfb". ProDiagPanel and ProDiag are separate ids with
            /// different values.
            /// </summary>
            public const string ProDiagPanel = "RuntimeOption_ProDiag";
            public const string Lieferform = "RuntimeOption_Lieferform";
            public const string ModuleMlfb = nameof(ModuleMlfb);
            public const string OpcUa = "RuntimeOption_Opc_Ua";
            public const string SafeKinematics = "RuntimeOption_SafeKinematics";
            public const string SafeKinematicsSoftware = "RuntimeOption_SafeKinematicsSoftware";
            public const string ProDiag = "RuntimeOption_Simatic_ProDiag";
            public const string NumberTags = "RuntimeOption_SimaticProDiag_AnzahlTags";
            public const string EnergySuite = "RuntimeOption_Simatic_EnergySuiteRt";
            public const string NumberEnergyObjects = "RuntimeOption_SimaticEnergySuiteRt_verbundeneEnergyObjects";
        }

        public struct TextIds
        {
            /// <summary>
            /// Text ids used as literal keys; none is derived from the option ids above, so
            /// changing an option id leaves these untouched.
            /// </summary>
            public const string ShowTagsNotification = "ConfigurationWizard.ModuleAccessories.S7_1500_MicroMemoryCard.MemoryCard.RuntimeOption_SimaticProDiag_AnzahlTags1250";
            public const string ColStandard = "RuntimeOption_LieferformColStandard";
            public const string ColDownload = "RuntimeOption_LieferformDownload";
        }
    }

    public struct SignalCountProperties
    {
        /// <summary>
        /// Article property ids that hold a module's signal counts; each value is its member name.
        /// </summary>
        public const string DigitalInputCount = nameof(DigitalInputCount);
        public const string DigitalOutputCount = nameof(DigitalOutputCount);
        public const string AnalogInputCount = nameof(AnalogInputCount);
        public const string AnalogOutputCount = nameof(AnalogOutputCount);
        public const string MixedDigitalSignalCount = nameof(MixedDigitalSignalCount);
        public const string MixedAnalogSignalCount = nameof(MixedAnalogSignalCount);
    }

    /// <summary>
    /// Because this nested type is named System, the simple name System anywhere inside Constants
    /// resolves to it rather than to the System namespace. Code added here must write
    /// global::System to reach framework types.
    /// </summary>
    public struct System
    {
        private const string SystemPrefix = "PlantConfigurator.System.";

        /// <summary>
        /// Control, inside periphery and outside periphery each have their own "none" value.
        /// ControlNone's value ends in "NoControl", not in its member name.
        /// </summary>
        public const string ControlS71500 = SystemPrefix + "S71500";
        public const string ControlS71500SoftwareController = SystemPrefix + "S71500SoftwareController";
        public const string ControlS71200 = SystemPrefix + "S71200";
        public const string ControlNone = SystemPrefix + "NoControl";

        public const string PeripheryInsideEt200Sp = SystemPrefix + "ET200SP";
        public const string PeripheryInsideEt200Mp = SystemPrefix + "ET200MP";
        public const string PeripheryNone = SystemPrefix + "NoPeriphery";

        public const string PeripheryOutsideEt200Al = SystemPrefix + "ET200AL";
        public const string PeripheryOutsideEt200Pro = SystemPrefix + "ET200Pro";
        public const string PeripheryOutsideNone = SystemPrefix + "NoPeripheryOutside";

        public const string Profinet = SystemPrefix + "Profinet";
        public const string Profibus = SystemPrefix + "Profibus";

        /// <summary>
        /// These two keys do not use SystemPrefix, so they sit outside the
        /// "PlantConfigurator.System." namespace of keys.
        /// </summary>
        public const string InformationDisclaimerTitle = "Disclaimer.NEC2.Title";
        public const string InformationDisclaimerContent = "Disclaimer.NEC2.Content";
    }

    public struct TableNames
    {
        private const string TableNamesPrefix = "PlantConfigurator.TableNames.";

        /// <summary>
        /// Values drop the Table or Column suffix of the member name: ModulesTable is
        /// "PlantConfigurator.TableNames.Modules" and SignalCountColumn is
        /// "PlantConfigurator.TableNames.SignalCount".
        /// </summary>
        public const string ModulesTable = TableNamesPrefix + "Modules";
        public const string SignalCountColumn = TableNamesPrefix + "SignalCount";
        public const string ModuleCountColumn = TableNamesPrefix + "ModuleCount";

        public const string IoModulesTable = TableNamesPrefix + "IoModules";
        public const string FailsafeModulesTable = TableNamesPrefix + "FailsafeModules";
        public const string OtherModulesTable = TableNamesPrefix + "OtherModules";
    }
}
