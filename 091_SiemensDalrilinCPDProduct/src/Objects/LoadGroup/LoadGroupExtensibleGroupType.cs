/*
 * Defines the load group as an extensible group type with a fixed id, two program modules, its own
 * icon, tree handlers and permissions. GetProjectSubTree builds the project tree children in a set
 * order. The LoadGroupCb configuration subgroup comes first if there is one, then the group's
 * devices, then the remaining subgroups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroup.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroup
{
    public class LoadGroupExtensibleGroupType : FeederGroupExtensibleGroupTypeBase
    {
        private readonly LoadgroupGroupPropertiesModuleBase m_PropertiesModule;
        private readonly LoadGroupCircuitModuleBase m_CircuitModule;

        protected override Guid Id => GroupTypeId;

        public static Guid GroupTypeId { get; } = new Guid("727C7326-61D1-4914-8174-D84478D3D8BE");

        /// <summary>
        /// Yields the properties module before the circuit module.
        /// </summary>
        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                yield return m_PropertiesModule;
                yield return m_CircuitModule;
            }
        }

        public LoadGroupExtensibleGroupType(LoadgroupGroupPropertiesModuleBase propertiesModule, LoadGroupCircuitModuleBase circuitModule)
        {
            m_PropertiesModule = propertiesModule;
            m_CircuitModule = circuitModule;
        }

        public override object GetIcon(IReadOnlyExtensibleGroup group)
        {
            return ImageHelper.GetGraphic("Images/LoadGroup_Icon.png", typeof(LoadGroupExtensibleGroupType));
        }

        /// <summary>
        /// Each handler and permission object is created anew for every call and bound to the given
        /// group.
        /// </summary>
        public override IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup group)
        {
            return new LoadgroupGroupExecuteHandler(group);
        }

        public override IProjectTreeExecuteHandler GetChildTreeExecuteHandler(IReadOnlyExtensibleGroup group, IProjectTreeItem child)
        {
            return new LoadgroupGroupChildTreeExecuteHandler(group);
        }

        public override IExtensibleGroupPermission ProjectTreePermissions(IReadOnlyExtensibleGroup group)
        {
            return new LoadgroupGroupPermission(group);
        }

        public override ProjectTreeInfo GetProjectSubTree(IReadOnlyExtensibleGroup group, IReadOnlyGraph graph)
        {
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }
            var projectTreeItems = new List<IProjectTreeItem>();

            var devices = group.GetDevices().Select(device => new ProjectTreeDevice(device));
            var subGroups = group.GetOrderedGroups()?.ToList();

            // Finds the first subgroup that is a LoadGroupCb config group, so it can be placed at
            // the top of the tree.
            var loadGroupConfigGroup = subGroups?.FirstOrDefault(LoadGroupCbConfigGroupType.IsLoadGroupCbGroup) as IReadOnlyExtensibleGroup;
            if (loadGroupConfigGroup != null)
            {
                projectTreeItems.Add(new ProjectTreeExtensibleGroup(loadGroupConfigGroup));
            }
            foreach (var device in devices)
            {
                projectTreeItems.Add(device);
            }

            // The config group is left out here, so it does not appear twice.
            foreach (var subGroup in subGroups.ExceptItem(loadGroupConfigGroup) )
            {
                var extensibleGroup = graph.GetExtensibleGroup(subGroup.Id);
                // Subgroups the graph resolves as extensible groups get an extensible tree node;
                // all others fall back to a plain group node.
                var treeGroup = extensibleGroup == null ? (ProjectTreeGroup)new ProjectTreeGroup(subGroup) : new ProjectTreeExtensibleGroup(extensibleGroup);
                projectTreeItems.Add(treeGroup);
            }
            return new ProjectTreeInfo(projectTreeItems);
        }

        public static bool IsLoadGroupGroupType(IReadOnlyGroup group)
        {
            // True only for an extensible group whose type is this class or a subclass of it.
            return group is IReadOnlyExtensibleGroup extensibleGroup && extensibleGroup.Type is LoadGroupExtensibleGroupType;
        }
    }
}
