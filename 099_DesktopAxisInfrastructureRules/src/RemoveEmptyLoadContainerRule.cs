/*
 * Removes a load container group from its parent once an edit leaves it without devices. When
 * looks at the first load-container group among the group changes. It fires only if that group was
 * not created in the same change set and holds no devices. Then finds the same group again and
 * removes it from its parent, doing nothing if the group has no parent.
 */
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Cyravex.Plugin;
using System.Linq;

namespace Desktop.Axis.Infrastructure.Rules
{
    public class RemoveEmptyLoadContainerRule : IGraphManipulationRule
    {
        public string Name { get; }

        public RemoveEmptyLoadContainerRule() { Name = GetType().Name; }

        public void Then(IGraph graph,
                         GraphChangeSet changeSet)
        {
            var loadContainerGroup = GetLoadContainer(changeSet);
            if (null == loadContainerGroup) return;
            var parentId = loadContainerGroup?.GetParent()?.Id;
            if (null != parentId)
            {
                // The writable parent is fetched from the graph by ID; if no group with that ID is
                // found, nothing is removed.
                graph.GetExtensibleGroup(parentId)?.Remove(loadContainerGroup);
            }
        }

        public bool When(GraphChangeSet changeSet)
        {
            var loadContainerGroup = GetLoadContainer(changeSet);
            if (null != loadContainerGroup)
            {
                // LoadContainer was created
                if (changeSet.CreatedGroups.Any(c => c.Id == loadContainerGroup.Id))
                {
                    // A container created in this change set is kept even when it is still empty.
                    return false;
                }
                // LoadContainer has no device
                if (!loadContainerGroup.GetDevices().Any())
                {
                    return true;
                }
            }
            return false;
        }

        private IReadOnlyExtensibleGroup GetLoadContainer(GraphChangeSet changeSet)
        {
            // Only the first load-container group in the changes is checked; any others in the
            // same change set are ignored.
            return changeSet.GroupChanges.Select(c => c.Group)
                            .OfType<IReadOnlyExtensibleGroup>()
                            .FirstOrDefault(g => g.Type is LoadContainerGroupType);
        }
    }
}
