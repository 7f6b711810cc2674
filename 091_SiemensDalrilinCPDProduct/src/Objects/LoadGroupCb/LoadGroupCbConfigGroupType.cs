/*
 * Defines the project-tree group type that holds a LoadGroupCb configuration. It pairs a
 * properties module with a configurator module and always selects the configurator. It also
 * supplies the icon, tree handler, permissions and subtree for groups of this type. Other code
 * recognises such groups through the static IsLoadGroupCbGroup, which tests whether an extensible
 * group's Type is an instance of this class.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb
{
    public class LoadGroupCbConfigGroupType : CpdGroupType
    {
        /// <summary>
        /// Fixed identifier returned through Id, so every instance of this group type reports the
        /// same Guid.
        /// </summary>
        public static Guid GroupTypeId { get; } = new Guid("7D52D95A-6665-46AD-A21D-F31FEF4DE534");
        /// <summary>
        /// Held as ProgramModule, but the constructor only accepts the specific properties and
        /// configurator base types.
        /// </summary>
        private readonly ProgramModule m_PropertiesModule;
        private readonly ProgramModule m_ConfigModule;

        protected override Guid Id => GroupTypeId;

        public LoadGroupCbConfigGroupType(LoadGroupCbGroupPropertiesModuleBase propertiesModule, LoadGroupCbConfiguratorModuleBase configModule)
        {
            m_PropertiesModule = propertiesModule;
            m_ConfigModule     = configModule;
        }

        /// <summary>
        /// The selection always resolves to the configurator module, whatever the group's state.
        /// </summary>
        public override IModuleSelectionStrategy SelectionStrategy => ModuleSelectionStrategies.Constant(m_ConfigModule);

        /// <summary>
        /// Enumerates the properties module first and the configurator second.
        /// </summary>
        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                yield return m_PropertiesModule;
                yield return m_ConfigModule;
            }
        }

        public override object GetIcon(IReadOnlyExtensibleGroup @group)
        {
            return ImageHelper.GetGraphic("Images/MainSwitchIEC.png", typeof(LoadGroupCbConfigGroupType));
        }

        public override IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup @group)
        {
            // A new handler is created on each call; it refuses cut, move and paste, and refuses
            // removal of these groups.
            return new LoadGroupCbGroupExecuteHandler();
        }

        public override IExtensibleGroupPermission ProjectTreePermissions(IReadOnlyExtensibleGroup @group)
        {
            return new ControlDevicesGroupPermission();
        }

        public override ProjectTreeInfo GetProjectSubTree(IReadOnlyExtensibleGroup group, IReadOnlyGraph graph)
        {
            // Both arguments must be non-null before the subtree items are built from them.
            ArgumentValidator.AssertNotNull(() => group);
            ArgumentValidator.AssertNotNull(() => graph);

            return new ProjectTreeInfo(Utility.GetProjectTreeItems(group, graph));
        }

        public static bool IsLoadGroupCbGroup(IReadOnlyGroup group)
        {
            // Returns false for a null group, a group that is not extensible, or one whose Type is
            // another class; subclasses of this type also count as matches.
            return ((group as IReadOnlyExtensibleGroup)?.Type as LoadGroupCbConfigGroupType) != null;
        }
    }
}
