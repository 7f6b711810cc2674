/*
 * Defines the group type of a main switch configuration group and wires it into the project tree.
 * The two program modules come from the constructor and are offered properties first, configurator
 * second, while the selection strategy always picks the configurator. The group and its children
 * get separate tree execute handlers and a control devices permission. The subtree is built by
 * Utility from the group and the graph.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch
{
    public class MainSwitchConfigGroupType : CpdGroupType
    {
        private readonly MainSwitchGroupPropertiesModuleBase m_PropertiesModule;
        private readonly MainSwitchConfiguratorModuleBase m_ConfigureModule;

        public static Guid GroupTypeId { get; } = new Guid("27BBCC98-D2AD-4CEF-924D-538D7A95EB65");

        protected override Guid Id => GroupTypeId;

        public MainSwitchConfigGroupType(MainSwitchGroupPropertiesModuleBase propertiesModule, MainSwitchConfiguratorModuleBase configureModule)
        {
            m_PropertiesModule = propertiesModule;
            m_ConfigureModule = configureModule;
        }

        public override IModuleSelectionStrategy SelectionStrategy =>
            ModuleSelectionStrategies.Constant(m_ConfigureModule);

        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                yield return m_PropertiesModule;
                yield return m_ConfigureModule;
            }
        }
        public override object? GetIcon(IReadOnlyExtensibleGroup group) => ImageHelper.GetGraphic("Images/MainSwitchIEC.png", typeof(MainSwitchConfigGroupType));

        /// <summary>
        /// The group handler keeps the group so it can compare parents when items are moved next to
        /// it; the child handler holds no state.
        /// </summary>
        public override IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup group) => new MainSwitchGroupExecuteHandler(group);

        public override IProjectTreeExecuteHandler GetChildTreeExecuteHandler(IReadOnlyExtensibleGroup group, IProjectTreeItem child) => new MainSwitchGroupChildTreeExecuteHandler();

        public override IExtensibleGroupPermission ProjectTreePermissions(IReadOnlyExtensibleGroup group) => new ControlDevicesGroupPermission();

        public override ProjectTreeInfo GetProjectSubTree(IReadOnlyExtensibleGroup group, IReadOnlyGraph graph)
        {
            // Both arguments are checked before Utility walks the group in the graph.
            ArgumentValidator.AssertNotNull(() => group);
            ArgumentValidator.AssertNotNull(() => graph);

            return new ProjectTreeInfo(Utility.GetProjectTreeItems(group, graph));
        }

        /// <summary>
        /// A null group or one that is not extensible gives false, because the as-cast and ?. both
        /// yield null.
        /// </summary>
        public static bool IsMainSwitchGroup(IReadOnlyGroup group) => (group as IReadOnlyExtensibleGroup)?.Type is MainSwitchConfigGroupType;
    }
}
