// The article groups, product properties and device-type class names that the 24 V calculators ask
// the product service about, under the names those calculators use; each one is the catalogue name
// declared in ArticleProperties, DeviceProperties, DeviceTypes or LimitsConstants. The calculation
// services name them ArticleGroup, ModuleGroup, ArticleProperty, ProductProperties, LimitNames...
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Calculation.Types
{
    /// <summary>
    /// Members are const strings or get-only properties, and most consts copy a catalogue constant.
    /// A caller comparing against a name here therefore matches exactly what the catalogue type
    /// declares. Because these are const, their values are substituted into calling code at compile
    /// time, so a changed catalogue name reaches those callers only when they are rebuilt. Members
    /// given as plain literals are not tied to the catalogue and keep their text whatever the
    /// catalogue declares.
    /// </summary>
    public static class CyravexNames
    {
        /// <summary>
        /// Values of the article-group property. The const members are single group names. The
        /// IEnumerable members stand for sets of groups, and they are properties because a
        /// collection cannot be a const.
        /// </summary>
        public static class ArticleGroups
        {
            public const string Cpu = ArticleProperties.Values.ArticleGroup.CPU;
            public const string Signalboard = ArticleProperties.Values.ArticleGroup.Signalboard;
            public const string DigitalOutput = ArticleProperties.Values.ArticleGroup.DO;
            public const string DigitalInputOutput = ArticleProperties.Values.ArticleGroup.DIO;
            public const string InternalAndExternalCurrentCombined = ArticleProperties.Values.ArticleGroup.InternalAndExternalCurrentCombined;
            public const string PowerModule24V = ArticleProperties.Values.ArticleGroup.PowerModule24V;
            public const string Powermodule = ArticleProperties.Values.ArticleGroup.Powermodule;
            public const string PowerSupply = ArticleProperties.Values.ArticleGroup.PowerSupply;
            public const string PowerSupply230V = ArticleProperties.Values.ArticleGroup.PowerSupply230V;
            public const string ScalanceM = ArticleProperties.Values.ArticleGroup.ScalanceM;
            public const string ScalanceS = ArticleProperties.Values.ArticleGroup.ScalanceS;
            public const string AnalogInput = ArticleProperties.Values.ArticleGroup.AI;
            public const string AnalogInputOutput = ArticleProperties.Values.ArticleGroup.AIO;
            /// <summary>
            /// Expression-bodied, so each read calls
            /// ArticleProperties.Values.ArticleGroup.AnalogModules again instead of holding a value
            /// captured once. DigitalModules, SignalInputModules and SignalOutputModules below work
            /// the same way.
            /// </summary>
            public static IEnumerable<string> AnalogModules => ArticleProperties.Values.ArticleGroup.AnalogModules;
            public const string AnalogOutput = ArticleProperties.Values.ArticleGroup.AO;
            public const string BaseUnit = ArticleProperties.Values.ArticleGroup.BaseUnit;
            public const string DigitalInput = ArticleProperties.Values.ArticleGroup.DI;
            public static IEnumerable<string> DigitalModules => ArticleProperties.Values.ArticleGroup.DigitalModules;
            public const string ElectronicModule = ArticleProperties.Values.ArticleGroup.ElectronicModule;
            public const string ImWithCpu = ArticleProperties.Values.ArticleGroup.ImWithCpu;
            /// <summary>
            /// InterfaceModule and Interfacemodule hold the same catalogue value, so a group read
            /// under either name compares equal to both.
            /// </summary>
            public const string InterfaceModule = ArticleProperties.Values.ArticleGroup.Interfacemodule;
            public const string Interfacemodule = ArticleProperties.Values.ArticleGroup.Interfacemodule;
            public const string IoLinkMaster = ArticleProperties.Values.ArticleGroup.IoLinkMaster;
            /// <summary>
            /// Literal, not taken from the catalogue, like ServerModule below; it matches a product
            /// only if the product data carries this exact text as its group.
            /// </summary>
            public const string RelayOutputModule = "RelayOutputModule";
            public const string Reservemodule = ArticleProperties.Values.ArticleGroup.Reservemodule;
            public const string ServerModule = "ServerModule";
            public static IEnumerable<string> SignalInputModules => ArticleProperties.Values.ArticleGroup.SignalInputModules;
            public static IEnumerable<string> SignalOutputModules => ArticleProperties.Values.ArticleGroup.SignalOutputModules;
            public const string TechnologyModule = ArticleProperties.Values.ArticleGroup.TechnologyModule;
            public const string Terminalmodule = ArticleProperties.Values.ArticleGroup.TerminalModule;
            public const string Watchdog = ArticleProperties.Values.ArticleGroup.Watchdog;
        }

        /// <summary>
        /// Keys of product properties. Most copy ArticleProperties.Keys, but
        /// HighAvailabilityAndRedundancy comes from the device-level DeviceProperties.Keys.
        /// CurrentConsumption, CurrentConsumptionMaxBackplaneBus, CurrentConsumptionTypical and
        /// PowerLossMax are literals.
        /// </summary>
        public static class ProductProperties
        {
            public const string CurrentConsumptionMax = ArticleProperties.Keys.CurrentConsumptionMax;
            /// <summary>
            /// Taken from the catalogue key CurrentConsumtion and kept apart from the literal
            /// CurrentConsumption that follows. The two are distinct constants, so a lookup finds a
            /// value only under the key the product data actually uses.
            /// </summary>
            public const string CurrentConsumtion = ArticleProperties.Keys.CurrentConsumtion;
            public const string CurrentConsumption = "CurrentConsumption";
            public const string HighAvailabilityAndRedundancy = DeviceProperties.Keys.HighAvailabilityAndRedundancy;
            public const string DigitalOutputVoltage = ArticleProperties.Keys.DigitalOutputVoltage;
            public const string DigitalOutputVoltageType = ArticleProperties.Keys.DigitalOutputVoltageType;
            public const string SupplyVoltageConnected = ArticleProperties.Keys.SupplyVoltageConnected;
            public const string AdressSpace = ArticleProperties.Keys.AdressSpace;
            public const string AdressSpaceInput = ArticleProperties.Keys.AdressSpaceInput;
            public const string AdressSpaceOutput = ArticleProperties.Keys.AdressSpaceOutput;
            public const string AnalogInputCount = ArticleProperties.Keys.AnalogInputCount;
            public const string AnalogOutputCount = ArticleProperties.Keys.AnalogOutputCount;
            public const string BuType = ArticleProperties.Keys.BuType;
            public const string CurrentConsumptionBackplaneBus = ArticleProperties.Keys.CurrentConsumptionBackplaneBus;
            public const string CurrentConsumptionMaxBackplaneBus = "CurrentConsumptionMaxBackplaneBus";
            public const string CurrentConsumptionTypical = "CurrentConsumptionTypical";
            public const string CurrentSupplyBackplaneBus = ArticleProperties.Keys.CurrentSupplyBackplaneBus;
            public const string Depth = ArticleProperties.Keys.Depth;
            public const string DigitalInputCount = ArticleProperties.Keys.DigitalInputCount;
            public const string DigitalOutputCount = ArticleProperties.Keys.DigitalOutputCount;
            public const string EncoderCurrent = ArticleProperties.Keys.EncoderCurrent;
            public const string HeighWithReferenceLabel = ArticleProperties.Keys.HeighWithReferenceLabel;
            public const string Height = ArticleProperties.Keys.Height;
            public const string MaxAddressSpaceExtension = ArticleProperties.Keys.MaxAddressSpaceExtension;
            public const string MaxAdressSpaceInput = ArticleProperties.Keys.MaxAdressSpaceInput;
            public const string MaxAdressSpaceOutput = ArticleProperties.Keys.MaxAdressSpaceOutput;
            public const string MaxBackplaneBusWidth = ArticleProperties.Keys.MaxBackplaneBusWidth;
            public const string MaxModuleCount = ArticleProperties.Keys.MaxModuleCount;
            public const string MaxReferenceDataAdressSpace = ArticleProperties.Keys.MaxReferenceDataAdressSpace;
            public const string MaxSumCurrent = ArticleProperties.Keys.MaxSumCurrent;
            public const string MaxSumCurrent500V = ArticleProperties.Keys.MaxSumCurrent500V;
            public const string MinimumMaxSumCurrent500V = ArticleProperties.Keys.MinimumMaxSumCurrent500V;
            public const string PolesCount = ArticleProperties.Keys.PolesCount;
            public const string PowerLoss = ArticleProperties.Keys.PowerLoss;
            public const string PowerLossMax = "PowerLossMax";
            public const string RelayCurrentConsumption = ArticleProperties.Keys.RelayCurrentConsumption;
            public const string SumCurrent = ArticleProperties.Keys.SumCurrent;
            public const string SumCurrent500V = ArticleProperties.Keys.SumCurrent500V;
            public const string Voltage = ArticleProperties.Keys.Voltage;
            public const string VoltageType = ArticleProperties.Keys.VoltageType;
            public const string Width = ArticleProperties.Keys.Width;
        }

        /// <summary>
        /// Device-type class names, as opposed to the article groups above; RemoteNetworksDevice is
        /// a member of DeviceTypes.IndustrialCommunication.
        /// </summary>
        public static class ClassNames
        {
            public const string RemoteNetworksDevice = DeviceTypes.IndustrialCommunication.RemoteNetworksDevice;
        }

        public static class ModelClassNames
        {
            /// <summary>
            /// Nested one level deeper than ClassNames, so callers reach this value as
            /// CyravexNames.ModelClassNames.Module.CompactSwitchModule; it is also a
            /// DeviceTypes.IndustrialCommunication name.
            /// </summary>
            public static class Module
            {
                public const string CompactSwitchModule = DeviceTypes.IndustrialCommunication.CompactSwitchModule;
            }
        }

        /// <summary>
        /// A second set of article-group values under the names the module-grouping code uses. Cpu,
        /// Interfacemodule, IoLinkMaster and TechnologyModule hold the same values as their
        /// namesakes in ArticleGroups, so either can be used in a comparison.
        /// </summary>
        public static class ModulesGroupName
        {
            public const string Cpu = ArticleProperties.Values.ArticleGroup.CPU;
            public const string DigitalOutputRelay = ArticleProperties.Values.ArticleGroup.DigitalOutputRelay;
            public const string EnergyMeter = ArticleProperties.Values.ArticleGroup.EnergyMeter;
            public const string Interfacemodule = ArticleProperties.Values.ArticleGroup.Interfacemodule;
            public const string IoLinkMaster = ArticleProperties.Values.ArticleGroup.IoLinkMaster;
            public const string MotorStarter = ArticleProperties.Values.ArticleGroup.MotorStarter;
            public const string OpenController = ArticleProperties.Values.ArticleGroup.OpenController;
            public const string TechnologyModule = ArticleProperties.Values.ArticleGroup.TechnologyModule;
            public const string ValveTerminal = ArticleProperties.Values.ArticleGroup.ValveTerminal;
        }

        /// <summary>
        /// SumCurrent is the same catalogue key as ProductProperties.SumCurrent.
        /// SupportsVoltageUpTo230V is taken from the article-group values, not from
        /// ArticleProperties.Keys, so its value lives among the group names even though it sits in
        /// this class.
        /// </summary>
        public static class KeyNameCommon
        {
            public const string SumCurrent = ArticleProperties.Keys.SumCurrent;
            public const string SupportsVoltageUpTo230V = ArticleProperties.Values.ArticleGroup.SupportsVoltageUpTo230V;
        }

        /// <summary>
        /// Names of limit entries. The first five are literals written as dotted paths starting
        /// with Limits., and the rest copy LimitsConstants. The group entries (BackplaneBusWidth,
        /// DeviceDimension, ModuleCount, PowerLoss, PowerSupplyCurrent, Weight) come from the
        /// DetailedLimits constants, while their Current, Max and part entries come from the Limits
        /// ones.
        /// </summary>
        public static class LimitNames
        {
            /// <summary>
            /// The member names say Address while the literals keep the text Adress; lookups use
            /// the literal value, so the member name does not affect matching.
            /// </summary>
            public const string AddressSpace = "Limits.AdressSpace";
            public const string AddressSpaceInCurrent = "Limits.AdressSpaceIn.Current";
            public const string AddressSpaceInMax = "Limits.AdressSpaceIn.Max";
            public const string AddressSpaceOutCurrent = "Limits.AdressSpaceOut.Current";
            public const string AddressSpaceOutMax = "Limits.AdressSpaceOut.Max";
            /// <summary>
            /// BackplaneBusCurrent has only this single entry, with no Current or Max pair beside
            /// it, unlike BackplaneBusWidth below.
            /// </summary>
            public const string BackplaneBusCurrent = LimitsConstants.LimitsBackplaneBusCurrent;
            public const string BackplaneBusWidth = LimitsConstants.DetailedLimitsBackplaneBusWidth;
            public const string BackplaneBusWidthCurrent = LimitsConstants.LimitsBackplaneBusWidthCurrent;
            public const string BackplaneBusWidthMax = LimitsConstants.LimitsBackplaneBusWidthMax;
            public const string DeviceDimension = LimitsConstants.DetailedLimitsDeviceDimension;
            public const string DeviceDimensionDepth = LimitsConstants.LimitsDeviceDimensionDepth;
            public const string DeviceDimensionHeight = LimitsConstants.LimitsDeviceDimensionHeight;
            public const string DeviceDimensionModulesWidth = LimitsConstants.LimitsDeviceDimensionModulesWidth;
            public const string DeviceDimensionWidth = LimitsConstants.LimitsDeviceDimensionWidth;
            public const string InputOutputSignals = LimitsConstants.LimitsInputOutputSignals;
            public const string ModuleCount = LimitsConstants.DetailedLimitsModuleCount;
            public const string ModuleCountCurrent = LimitsConstants.LimitsModuleCountCurrent;
            public const string ModuleCountMax = LimitsConstants.LimitsModuleCountMax;
            /// <summary>
            /// Exposed as OrderNumber but taken from LimitsConstants.Mlfb.
            /// </summary>
            public const string OrderNumber = LimitsConstants.Mlfb;
            public const string ParametersCurrent = LimitsConstants.LimitsParametersCurrent;
            public const string PowerLoss = LimitsConstants.DetailedLimitsPowerLoss;
            public const string PowerLossTypic = LimitsConstants.LimitsPowerLossTypic;
            public const string PowerSupplyCurrent = LimitsConstants.DetailedLimitsPowerSupplyCurrent;
            public const string PowerSupplyCurrentCurrent = LimitsConstants.LimitsPowerSupplyCurrentCurrent;
            public const string PowerSupplyCurrentMax = LimitsConstants.LimitsPowerSupplyCurrentMax;
            public const string ReferenceDataAdressSpaceCurrent = LimitsConstants.LimitsReferenceDataAdressSpaceCurrent;
            public const string ReferenceDataAdressSpaceMax = LimitsConstants.LimitsReferenceDataAdressSpaceMax;
            public const string SketchHeight = LimitsConstants.SketchHeight;
            public const string SketchWidth = LimitsConstants.SketchWidth;
            public const string Slot = LimitsConstants.Slot;
            public const string Weight = LimitsConstants.DetailedLimitsWeigth;
            public const string WeightCurrent = LimitsConstants.LimitsWeightCurrent;
        }
    }
}
