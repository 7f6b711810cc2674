/*
 * Translates selection values from the Constants classes into fixed string literals: network and
 * device type names, article group names per module row type, signal count property names and
 * front connector article groups. All members are static readonly and are filled in textual order
 * when the type is initialized. The module-type dictionary reuses the article group arrays
 * declared above it. Keys come from the same constants that ConstantLists offers, though not every
 * offered option has a key.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation
{
    /// <summary>
    /// Dictionary initializers call Add for each pair, so two key constants with equal string
    /// values would throw ArgumentException and fail type initialization. Reading an absent key
    /// through the indexer throws KeyNotFoundException, while TryGetValue returns false.
    /// </summary>
    internal struct DatabaseMappings
    {
        public static readonly IDictionary<string, string> NetworkTypeMapping = new Dictionary<string, string>
        {
            {Constants.System.Profinet, "Profinet"},
            {Constants.System.Profibus, "Profibus"}
        };

        public static readonly IDictionary<string, string> SystemToDeviceType = new Dictionary<string, string>
        {
            {Constants.System.ControlS71200, "S7_1200"},
            {Constants.System.ControlS71500, "S7_1500"},
            {Constants.System.ControlS71500SoftwareController, "S7_1500_Software_Controller"},
            {Constants.System.PeripheryInsideEt200Mp, "ET200_MP"},
            {Constants.System.PeripheryInsideEt200Sp, "ET200_SP"},
            {Constants.System.PeripheryOutsideEt200Al, "ET200_AL"},
            {Constants.System.PeripheryOutsideEt200Pro, "ET200_PRO"}
        };

        /// <summary>
        /// A subset of SystemToDeviceType with identical values. Only ControlS71200 and
        /// PeripheryInsideEt200Sp are keys, so the S7-1500 controllers and the other periphery
        /// systems find no entry here.
        /// </summary>
        public static readonly IDictionary<string, string> SystemToAsiMasterDeviceType = new Dictionary<string, string>
        {
            {Constants.System.ControlS71200, "S7_1200"},
            {Constants.System.PeripheryInsideEt200Sp, "ET200_SP"}
        };

        /// <summary>
        /// Several groups (digital output, communication, valve terminal, motor starter, frequency
        /// converter) list more than one name. One module type can therefore match articles from
        /// several groups.
        /// </summary>
        public static readonly IEnumerable<string> DigitalOutputArticleGroups = new[] {"DigitalOutput", "DigitalOutputRelay"};
        public static readonly IEnumerable<string> DigitalInputOutputArticleGroups = new[] {"DigitalInputOutput"};
        public static readonly IEnumerable<string> DigitalInputArticleGroups = new[] {"DigitalInput"};
        public static readonly IEnumerable<string> AnalogInputArticleGroups = new[] {"AnalogInput"};
        public static readonly IEnumerable<string> AnalogOutputArticleGroups = new[] {"AnalogOutput"};
        public static readonly IEnumerable<string> AnalogInputOutputArticleGroups = new[] {"AnalogInputOutput"};
        public static readonly IEnumerable<string> TechnologyArticleGroups = new[] {"TechnologyModule"};
        /// <summary>
        /// "Rfid" appears both here and in RfidArticleGroups, so the Communication and Rfid row
        /// types overlap on that group.
        /// </summary>
        public static readonly IEnumerable<string> CommunicationArticleGroups = new[] {"CommunicationModule", "CommunicationProcessor", "Rfid"};
        public static readonly IEnumerable<string> RfidArticleGroups = new[] {"Rfid"};
        public static readonly IEnumerable<string> ValveTerminalArticleGroups = new[] {"ValveTerminal", "ValveTerminalCpv10", "ValveTerminalCpv14"};
        public static readonly IEnumerable<string> MotorStarterArticleGroups = new[] {"MotorStarter", "ElectronicMotorStarter"};
        public static readonly IEnumerable<string> FrequencyConverterArticleGroups = new[] {"FrequencyConverter", "FrequencyConverterFailsafe"};

        /// <summary>
        /// Static initializers run in textual order, so the arrays above must stay declared before
        /// this dictionary; if they were moved below it, null would be stored as their values. Each
        /// failsafe key shares the instance of its plain counterpart: FailsafeDigitalOutput
        /// resolves to {"DigitalOutput", "DigitalOutputRelay"}, just as DigitalOutput does. Every
        /// row type in the ConstantLists.Modules module lists has a key here.
        /// </summary>
        public static readonly IDictionary<string, IEnumerable<string>> ModuleTypeToArticleGroups = new Dictionary<string, IEnumerable<string>>
        {
            {Constants.ModuleRow.DigitalInput, DigitalInputArticleGroups},
            {Constants.ModuleRow.DigitalOutput, DigitalOutputArticleGroups},
            {Constants.ModuleRow.DigitalInputOutput, DigitalInputOutputArticleGroups},
            {Constants.ModuleRow.AnalogInput, AnalogInputArticleGroups},
            {Constants.ModuleRow.AnalogOutput, AnalogOutputArticleGroups},
            {Constants.ModuleRow.AnalogInputOutput, AnalogInputOutputArticleGroups},
            {Constants.ModuleRow.FailsafeDigitalInput, DigitalInputArticleGroups},
            {Constants.ModuleRow.FailsafeDigitalOutput, DigitalOutputArticleGroups},
            {Constants.ModuleRow.FailsafeDigitalInputOutput, DigitalInputOutputArticleGroups},
            {Constants.ModuleRow.FailsafeAnalogInput, AnalogInputArticleGroups},
            {Constants.ModuleRow.Technology, TechnologyArticleGroups},
            {Constants.ModuleRow.Communication, CommunicationArticleGroups},
            {Constants.ModuleRow.ValveTerminal, ValveTerminalArticleGroups},
            {Constants.ModuleRow.MotorStarter, MotorStarterArticleGroups},
            {Constants.ModuleRow.FrequencyConverter, FrequencyConverterArticleGroups},
            {Constants.ModuleRow.Rfid, RfidArticleGroups}
        };

        #region SignalCount

        public static readonly IEnumerable<string> SignalCountProperties = new[]
        {
            Constants.SignalCountProperties.DigitalInputCount,
            Constants.SignalCountProperties.DigitalOutputCount,
            Constants.SignalCountProperties.AnalogInputCount,
            Constants.SignalCountProperties.AnalogOutputCount,
            Constants.SignalCountProperties.MixedDigitalSignalCount,
            Constants.SignalCountProperties.MixedAnalogSignalCount
        };

        /// <summary>
        /// Covers only the four single-direction types. DigitalInputOutput and AnalogInputOutput
        /// are absent and are split through the two mixed-type mappings below.
        /// </summary>
        public static readonly Dictionary<string, string> ModuleTypeSignalCountPropertyMapping = new Dictionary<string, string>
        {
            {Constants.ModuleRow.DigitalInput, Constants.SignalCountProperties.DigitalInputCount},
            {Constants.ModuleRow.DigitalOutput, Constants.SignalCountProperties.DigitalOutputCount},
            {Constants.ModuleRow.AnalogInput, Constants.SignalCountProperties.AnalogInputCount},
            {Constants.ModuleRow.AnalogOutput, Constants.SignalCountProperties.AnalogOutputCount}
        };

        /// <summary>
        /// Every digital type maps to MixedDigitalSignalCount and every analog type to
        /// MixedAnalogSignalCount. For example, DigitalInput and DigitalInputOutput both give
        /// MixedDigitalSignalCount.
        /// </summary>
        public static readonly Dictionary<string, string> ModuleTypeMixedSignalCountPropertyMapping = new Dictionary<string, string>
        {
            {Constants.ModuleRow.DigitalInput, Constants.SignalCountProperties.MixedDigitalSignalCount},
            {Constants.ModuleRow.DigitalOutput, Constants.SignalCountProperties.MixedDigitalSignalCount},
            {Constants.ModuleRow.DigitalInputOutput, Constants.SignalCountProperties.MixedDigitalSignalCount},
            {Constants.ModuleRow.AnalogInput, Constants.SignalCountProperties.MixedAnalogSignalCount},
            {Constants.ModuleRow.AnalogOutput, Constants.SignalCountProperties.MixedAnalogSignalCount},
            {Constants.ModuleRow.AnalogInputOutput, Constants.SignalCountProperties.MixedAnalogSignalCount}
        };

        /// <summary>
        /// Together with the output mapping below, this gives a mixed type its two per-direction
        /// properties. DigitalInputOutput gives DigitalInputCount here and DigitalOutputCount
        /// there; AnalogInputOutput gives AnalogInputCount and AnalogOutputCount.
        /// </summary>
        public static readonly Dictionary<string, string> MixedModuleTypeInputCountPropertyMapping = new Dictionary<string, string>
        {
            {Constants.ModuleRow.DigitalInputOutput, Constants.SignalCountProperties.DigitalInputCount},
            {Constants.ModuleRow.AnalogInputOutput, Constants.SignalCountProperties.AnalogInputCount}
        };

        public static readonly Dictionary<string, string> MixedModuleTypeOutputCountPropertyMapping = new Dictionary<string, string>
        {
            {Constants.ModuleRow.DigitalInputOutput, Constants.SignalCountProperties.DigitalOutputCount},
            {Constants.ModuleRow.AnalogInputOutput, Constants.SignalCountProperties.AnalogOutputCount}
        };

        #endregion

        #region MSD

        /// <summary>
        /// The keys are exactly the two entries of ConstantLists.Modules.FrontPlugs, each mapped to
        /// an ArticleProperties front connector group value.
        /// </summary>
        public static readonly Dictionary<string, string> FrontPlugArticleGroupMapping = new Dictionary<string, string>
        {
            { Constants.FrontPlug.Screw, ArticleProperties.Values.ArticleGroup.FrontConnectorScrewContacts },
            { Constants.FrontPlug.PushIn, ArticleProperties.Values.ArticleGroup.FrontConnectorPushIn },
        };

        #endregion
    }
}
