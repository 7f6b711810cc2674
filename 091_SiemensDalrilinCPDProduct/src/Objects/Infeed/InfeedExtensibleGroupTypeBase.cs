/*
 * Defines the shared group type for infeed groups. Each subclass supplies the configure module,
 * which becomes the constant module selection. The icon depends on whether the group is of the IEC
 * infeed type, and the project subtree is built from the group's devices and child groups. The
 * static check accepts any type that derives from this base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed
{
    public abstract class InfeedExtensibleGroupTypeBase : CpdGroupType
    {
        public abstract ProgramModule ConfigureModule { get; }
        public IProjectTreeCommand CreateLoadFeederProjectTreeCommand { get; set; }
        /// <summary>
        /// The strategy is built from ConfigureModule each time it is read, so a subclass must set
        /// that module from construction on.
        /// </summary>
        public override IModuleSelectionStrategy SelectionStrategy => ModuleSelectionStrategies.Constant(ConfigureModule);

        public override object GetIcon(IReadOnlyExtensibleGroup group)
        {
            // A null group or an IEC infeed group falls through to the IEC icon, and any other
            // non-null group gets the UL icon.
            if (group is not null && group.Type is not InfeedIecExtensibleGroupType)
            {
                return ImageHelper.GetGraphic("Images/InfeedUl_Icon.png", typeof(InfeedUlExtensibleGroupType));
            }

            return ImageHelper.GetGraphic("Images/Infeed_Icon.png", typeof(InfeedIecExtensibleGroupType));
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

            // The tree order is fixed: the main switch group first if one exists, then the group's
            // devices, then the load feeder command, then the other child groups in their stored
            // order.
            var treeItems = new List<IProjectTreeItem>();

            var switchDevices = group.GetDevices().Select(device => new ProjectTreeDevice(device));

            var infeedMemberGroups = group.GetOrderedGroups();

            var mainSwitchGroup = infeedMemberGroups.FirstOrDefault(MainSwitchConfigGroupType.IsMainSwitchGroup) as IReadOnlyExtensibleGroup;
            if (mainSwitchGroup != null)
            {
                treeItems.Add(new ProjectTreeExtensibleGroup(mainSwitchGroup));
            }

            foreach (var dev in switchDevices)
            {
                treeItems.Add(dev);
            }

            treeItems.Add(this.CreateLoadFeederProjectTreeCommand);

            var loadFeederAndOtherGroups = new List<IProjectTreeGroup>();

            foreach (var item in infeedMemberGroups.ExceptItem(mainSwitchGroup))
            {
                var extensibleGroup = graph.GetExtensibleGroup(item.Id);
                // A child that the graph cannot resolve as an extensible group still appears, as a
                // plain group item.
                var projectTreeGroup = extensibleGroup != null
                    ? new ProjectTreeExtensibleGroup(extensibleGroup)
                    : new ProjectTreeGroup(item);
                loadFeederAndOtherGroups.Add(projectTreeGroup);
            }

            treeItems.AddRange(loadFeederAndOtherGroups);

            return new ProjectTreeInfo(treeItems);
        }

        public static bool IsInfeedGroup(IReadOnlyGroup group)
        {
            if (group is not IReadOnlyExtensibleGroup extensibleGroup)
            {
                return false;
            }

            return extensibleGroup.Type is InfeedExtensibleGroupTypeBase;
        }
    }
}
