using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation
{
    /// <summary>
    /// Static maps from configurator selection ids to the string names the database uses. A missing
    /// key makes a dictionary indexer throw KeyNotFoundException, so every option offered in
    /// ConstantLists that gets looked up here needs an entry.
    /// </summary>
    internal struct DatabaseMappings
    {
        /// <summary>
        /// The values are the database's network type names, not display text.
        /// </summary>
        public static readonly IDictionary<string, string> NetworkTypeMapping = new Dictionary<string, string>
        {
            {PlantConfiguratorIds.S71500Ids.DecentralCommunication.Profinet, "Profinet"},
            {PlantConfiguratorIds.S71500Ids.DecentralCommunication.Profibus, "Profibus"}
        };

        /// <summary>
        /// NoControl and the no periphery ids have no key here, so looking them up with the indexer
        /// throws. Use TryGetValue for those.
        /// </summary>
        public static readonly IDictionary<string, string> SystemToDeviceType = new Dictionary<string, string>
        {
            {PlantConfiguratorIds.S71500Ids.Controls.S71200, "S7_1200"},
            {PlantConfiguratorIds.S71500Ids.Controls.S71500, "S7_1500"},
            {PlantConfiguratorIds.S71500Ids.Controls.S71500SoftwareController, "S7_1500_Software_Controller"},
            {PlantConfiguratorIds.S71500Ids.DecentralPeripheryInside.Et200Mp, "ET200_MP"},
            {PlantConfiguratorIds.S71500Ids.DecentralPeripheryInside.Et200Sp, "ET200_SP"},
            {PlantConfiguratorIds.S71500Ids.DecentralPeripheryOutside.Et200Al, "ET200_AL"},
            {PlantConfiguratorIds.S71500Ids.DecentralPeripheryOutside.Et200Pro, "ET200_PRO"}
        };

        /// <summary>
        /// Only these two systems have an AS-i master device type. Every other system id is missing
        /// and needs TryGetValue.
        /// </summary>
        public static readonly IDictionary<string, string> SystemToAsiMasterDeviceType = new Dictionary<string, string>
        {
            {PlantConfiguratorIds.S71500Ids.Controls.S71200, "S7_1200"},
            {PlantConfiguratorIds.S71500Ids.DecentralPeripheryInside.Et200Sp, "ET200_SP"}
        };

        public static readonly IEnumerable<string> DigitalOutputArticleGroups = new[] {"DigitalOutput", "DigitalOutputRelay"};
        public static readonly IEnumerable<string> DigitalInputOutputArticleGroups = new[] {"DigitalInputOutput"};
        public static readonly IEnumerable<string> DigitalInputArticleGroups = new[] {"DigitalInput"};
        public static readonly IEnumerable<string> AnalogInputArticleGroups = new[] {"AnalogInput"};
        public static readonly IEnumerable<string> AnalogOutputArticleGroups = new[] {"AnalogOutput"};
        public static readonly IEnumerable<string> AnalogInputOutputArticleGroups = new[] {"AnalogInputOutput"};
        public static readonly IEnumerable<string> TechnologyArticleGroups = new[] {"TechnologyModule"};
        /// <summary>
        /// Includes "Rfid", so a search by communication type also returns RFID articles.
        /// RfidArticleGroups holds that group on its own.
        /// </summary>
        public static readonly IEnumerable<string> CommunicationArticleGroups = new[] {"CommunicationModule", "CommunicationProcessor", "Rfid"};
        public static readonly IEnumerable<string> RfidArticleGroups = new[] {"Rfid"};
        public static readonly IEnumerable<string> ValveTerminalArticleGroups = new[] {"ValveTerminal", "ValveTerminalCpv10", "ValveTerminalCpv14"};
        public static readonly IEnumerable<string> MotorStarterArticleGroups = new[] {"MotorStarter", "ElectronicMotorStarter"};
        public static readonly IEnumerable<string> FrequencyConverterArticleGroups = new[] {"FrequencyConverter", "FrequencyConverterFailsafe"};

        /// <summary>
        /// A module type can match more than one article group. The failsafe types share the array
        /// of their standard counterpart; for example, FailsafeDigitalInput finds the same groups
        /// as DigitalInput. No failsafe analog output key exists.
        /// </summary>
        public static readonly IDictionary<string, IEnumerable<string>> ModuleTypeToArticleGroups = new Dictionary<string, IEnumerable<string>>
        {
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalInput, DigitalInputArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalOutput, DigitalOutputArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalInputOutput, DigitalInputOutputArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogInput, AnalogInputArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogOutput, AnalogOutputArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogInputOutput, AnalogInputOutputArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.FailsafeDigitalInput, DigitalInputArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.FailsafeDigitalOutput, DigitalOutputArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.FailsafeDigitalInputOutput, DigitalInputOutputArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.FailsafeAnalogInput, AnalogInputArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.Technology, TechnologyArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.Communication, CommunicationArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.ValveTerminal, ValveTerminalArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.MotorStarter, MotorStarterArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.FrequencyConverter, FrequencyConverterArticleGroups},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.Rfid, RfidArticleGroups}
        };

        #region SignalCount

        /// <summary>
        /// The full set of signal count attribute ids, both pure and mixed, for reading or clearing
        /// all counts at once.
        /// </summary>
        public static readonly IEnumerable<string> SignalCountProperties = new[]
        {
            PlantConfiguratorIds.AttributeIds.DigitalInputCount,
            PlantConfiguratorIds.AttributeIds.DigitalOutputCount,
            PlantConfiguratorIds.AttributeIds.AnalogInputCount,
            PlantConfiguratorIds.AttributeIds.AnalogOutputCount,
            PlantConfiguratorIds.AttributeIds.MixedDigitalSignalCount,
            PlantConfiguratorIds.AttributeIds.MixedAnalogSignalCount
        };

        /// <summary>
        /// Only the four pure types are keys. Mixed types use the two mixed input and output maps
        /// below.
        /// </summary>
        public static readonly Dictionary<string, string> ModuleTypeSignalCountPropertyMapping = new Dictionary<string, string>
        {
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalInput, PlantConfiguratorIds.AttributeIds.DigitalInputCount},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalOutput, PlantConfiguratorIds.AttributeIds.DigitalOutputCount},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogInput, PlantConfiguratorIds.AttributeIds.AnalogInputCount},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogOutput, PlantConfiguratorIds.AttributeIds.AnalogOutputCount}
        };

        /// <summary>
        /// Every digital type maps to one mixed digital count, and every analog type to one mixed
        /// analog count. For example, DigitalInput and DigitalInputOutput both read
        /// MixedDigitalSignalCount.
        /// </summary>
        public static readonly Dictionary<string, string> ModuleTypeMixedSignalCountPropertyMapping = new Dictionary<string, string>
        {
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalInput, PlantConfiguratorIds.AttributeIds.MixedDigitalSignalCount},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalOutput, PlantConfiguratorIds.AttributeIds.MixedDigitalSignalCount},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalInputOutput, PlantConfiguratorIds.AttributeIds.MixedDigitalSignalCount},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogInput, PlantConfiguratorIds.AttributeIds.MixedAnalogSignalCount},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogOutput, PlantConfiguratorIds.AttributeIds.MixedAnalogSignalCount},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogInputOutput, PlantConfiguratorIds.AttributeIds.MixedAnalogSignalCount}
        };

        /// <summary>
        /// A mixed module counts its inputs under the plain input attribute. For example,
        /// DigitalInputOutput maps to DigitalInputCount.
        /// </summary>
        public static readonly Dictionary<string, string> MixedModuleTypeInputCountPropertyMapping = new Dictionary<string, string>
        {
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalInputOutput, PlantConfiguratorIds.AttributeIds.DigitalInputCount},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogInputOutput, PlantConfiguratorIds.AttributeIds.AnalogInputCount}
        };

        /// <summary>
        /// The output side of the same split: DigitalInputOutput maps to DigitalOutputCount and
        /// AnalogInputOutput maps to AnalogOutputCount.
        /// </summary>
        public static readonly Dictionary<string, string> MixedModuleTypeOutputCountPropertyMapping = new Dictionary<string, string>
        {
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.DigitalInputOutput, PlantConfiguratorIds.AttributeIds.DigitalOutputCount},
            {PlantConfiguratorIds.S71500Ids.ModuleTypes.AnalogInputOutput, PlantConfiguratorIds.AttributeIds.AnalogOutputCount}
        };

        #endregion

        #region MSD

        /// <summary>
        /// The keys are the fragments listed in ConstantLists.Modules.FrontPlugs. A fragment added
        /// there without an entry here makes the indexer lookup throw.
        /// </summary>
        public static readonly Dictionary<string, string> FrontPlugArticleGroupMapping = new Dictionary<string, string>
        {
            { ArticleIdFragments.FrontPlugs.ScrewContact, ArticleGroups.FrontPlugs.ScrewContact },
            { ArticleIdFragments.FrontPlugs.PushIn, ArticleGroups.FrontPlugs.PushIn },
        };

        #endregion
    }
}
