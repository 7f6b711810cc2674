using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Types of <see cref="ProgramModule"/>. Used to categorize them into sub-categories which can be enabled/disabled as needed.
    /// </summary>
    [PublicAPI]
    public class ProgramModule
    {
        /// <summary>
        /// Represents the <see cref="GeneralPluginModule"/> "Connections" (Verbindungen)
        /// </summary>
        public static GlobalProgramModule Connections { get; } = new GlobalProgramModule("GeneralConnections");
        /// <summary>
        /// Global modules take their id from the property name through nameof, so renaming a
        /// property changes the id the host matches on.
        /// </summary>
        public static GlobalProgramModule LogicalNetworkConfigurator { get; } = new GlobalProgramModule(nameof(LogicalNetworkConfigurator));
        public static GlobalProgramModule PhysicalNetworkConfigurator { get; } = new GlobalProgramModule(nameof(PhysicalNetworkConfigurator));
        public static GlobalProgramModule Dc24VoltConfigurator { get; } = new GlobalProgramModule(nameof(Dc24VoltConfigurator));

        /// <summary>
        /// The category <code>configurator</code> for <see cref="PluginModule"/>s concerning device configurations..
        /// </summary>
        public static ProgramModule DeviceConfigurator { get; } = new ProgramModule("Configurator", "configurator");

        /// <summary>
        /// The category <code>properties</code> for <see cref="PluginModule"/>s concerning device or project/group properties.
        /// </summary>
        public static ProgramModule DeviceProperties { get; } = new ProgramModule("ProjectDeviceProperties", "properties");
        /// <summary>
        /// These global modules all fall under the "properties" category.
        /// </summary>
        public static GlobalProgramModule EquipmentIdentifier { get; } = new GlobalProgramModule(nameof(EquipmentIdentifier), "properties");
        public static GlobalProgramModule EquipmentLocations { get; } = new GlobalProgramModule(nameof(EquipmentLocations), "properties");
        public static GlobalProgramModule EquipmentUnits { get; } = new GlobalProgramModule(nameof(EquipmentUnits), "properties");
        public static GlobalProgramModule GlobalSettings { get; } = new GlobalProgramModule(nameof(GlobalSettings));

        /// <summary>
        /// Shares the id "ProjectDeviceProperties" and the category "properties" with
        /// DeviceProperties. The two can only be told apart by object reference, not by id.
        /// </summary>
        public static ProgramModule GroupProperties { get; } = new ProgramModule("ProjectDeviceProperties", "properties");
        public static GlobalProgramModule OrderList { get; } = new GlobalProgramModule(nameof(OrderList));
        /// <summary>
        /// With the one-argument constructor the category equals the id, so here it is
        /// "OtherDeviceConfigurator".
        /// </summary>
        public static ProgramModule OtherDeviceConfigurator { get; } = new ProgramModule(nameof(OtherDeviceConfigurator));
        [System.Obsolete]
        public static ProgramModule DalrilinPlantConfiguratorIec { get; } = new ProgramModule("ProjectDeviceProperties");

        /// <summary>
        /// The category <code>properties</code> for <see cref="PluginModule"/>s concerning extensible group content.
        /// </summary>
        public static ProgramModule ExtensibleGroupContent { get; } = new ProgramModule(nameof(ExtensibleGroupContent), "properties");

        public static GlobalProgramModule Sketches { get; } = new GlobalProgramModule(nameof(Sketches));
        public static GlobalProgramModule Views { get; } = new GlobalProgramModule(nameof(Views));
        public static ProgramModule ArticleList { get; } = new ProgramModule(nameof(ArticleList), "articleselector");
        public static GlobalProgramModule ContentStorage { get; } = new GlobalProgramModule(nameof(ContentStorage));
        
        /// <summary>
        /// Stays null for plugin-defined subclasses until ModuleId is first read. It is then filled
        /// with the full type name.
        /// </summary>
        private string _moduleId;

        /// <summary>
        /// Defines the position in a parent <see cref="ProgramModule"/> if multiple <see cref="ProgramModule"/>s for the same parent are registered.
        /// Higher numbers will be displayed before lower numbers.
        /// </summary>
        public virtual int Sorting { get; protected init; } = int.MaxValue;

        /// <summary>
        /// Used by plugin subclasses. These have no fixed id, so ModuleId falls back to the type
        /// name.
        /// </summary>
        protected ProgramModule() { }

        /// <summary>
        /// Makes the category equal to the module id.
        /// </summary>
        internal ProgramModule(string moduleId)
            : this(moduleId, moduleId) { }

        internal ProgramModule(string moduleId, string category)
        {
            _moduleId = moduleId;
            Category = category;
        }

        /// <summary>
        /// Defines to which <see cref="ProgramModule"/> this <see cref="PluginModule"/>s belongs to.
        /// </summary>
        public virtual string Category { get; }
        /// <summary>
        /// Computed lazily and then cached. Two instances of the same plugin type therefore share
        /// one ModuleId.
        /// </summary>
        public string ModuleId => _moduleId ?? (_moduleId = GetType().FullName);
    }
}
