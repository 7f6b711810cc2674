/*
 * Converts in both directions between graph nodes, navigation objects and project tree items.
 * Going forward, the plugin accessor factory wraps the node in an accessor, and the node's runtime
 * type picks a device, extensible-group or group tree item. Going back, the tree item's accessor
 * is unwrapped to its node, and a factory from the service locator creates a navigation object for
 * it. Inputs that match no known type yield null, and the sequence overload drops those nulls.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Plugin;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView
{
    public class ProjectTreeItemConverter : IProjectTreeItemConverter
    {
        private readonly IPluginGraphAccessorFactory _graphAccessorFactory;

        public ProjectTreeItemConverter(IPluginGraphAccessorFactory graphAccessorFactory)
        {
            _graphAccessorFactory = graphAccessorFactory;
        }

        public IProjectTreeItem Convert(Identifiable identifiable)
        {
            // Each branch casts the accessor with as, so an accessor of an unexpected type reaches
            // the tree item as null rather than causing an exception.
            var accessor = _graphAccessorFactory.CreateAccessor(identifiable);
            if (identifiable is Device)
            {
                return new ProjectTreeDevice(accessor as IReadOnlyDevice);
            }

            if (identifiable is ExtensibleGroup)
            {
                return new ProjectTreeExtensibleGroup(accessor as IReadOnlyExtensibleGroup);
            }

            // A Project node maps to the plain group item; any other node type falls through to
            // null.
            if (identifiable is Project)
            {
                return new ProjectTreeGroup(accessor as IReadOnlyGroup);
            }

            return null;
        }

        public IProjectTreeItem Convert(IProjectNavigationObject navigationObject)
        {
            return Convert(navigationObject.Identifiable);
        }

        /// <summary>
        /// The three checks are not exclusive: an item implementing several of these interfaces
        /// ends up with the identifiable from the last match, the group.
        /// </summary>
        public IProjectNavigationObject Convert(IProjectTreeItem item)
        {
            Identifiable identifiable = null;
            if (item is IProjectTreeDevice deviceNode)
            {
                identifiable = _graphAccessorFactory.ExtractIdentifiable(deviceNode.Device);
            }
            
            if (item is IProjectTreeExtensibleGroup extensibleGroupNode)
            {
                identifiable = _graphAccessorFactory.ExtractIdentifiable(extensibleGroupNode.ExtensibleGroup);
            }

            if (item is IProjectTreeGroup groupNode)
            {
                identifiable = _graphAccessorFactory.ExtractIdentifiable(groupNode.Group);
            }

            if (identifiable == null)
            {
                return null;
            }

            // Resolved from the global locator on each call rather than injected, so an
            // INavigationObjectFactory must be registered by the time this runs.
            return Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<INavigationObjectFactory>().Create(identifiable);
        }

        /// <summary>
        /// Lazy iterator: conversion runs only while the result is enumerated. Navigation objects
        /// whose node is not a device, extensible group or project are skipped.
        /// </summary>
        public IEnumerable<IProjectTreeItem> Convert(IEnumerable<IProjectNavigationObject> navigationObjects)
        {
            foreach (var navigationObject in navigationObjects)
            {
                var result = Convert(navigationObject);
                if (result != null)
                {
                    yield return result;
                }
            }
        }
    }
}
