/*
 * Exposes the solution's project tree to plugins and forwards clipboard and structural events to
 * registered listeners. ListChildren resolves its collaborators from the service locator, starts
 * at the solution when no parent is given, and returns sorted children as plugin items. The group
 * overload wraps the group and reuses ListChildren. Each Notify method copies its input into a
 * list, then calls the listeners in the order they were added. A listener exception is logged, and
 * the remaining listeners still run. NotifyCopy and NotifyCut return the collected non-null
 * listener states, and NotifyPaste takes a states sequence that it hands to every listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    /// <summary>
    /// Project tree access for plugins
    /// </summary>
    public class ProjectTree : IProjectTree, IProjectTreeNotifier
    {
        /// <summary>
        /// Add does not check for duplicates, so a listener added twice is notified twice. Remove
        /// then takes out only its first occurrence.
        /// </summary>
        private readonly List<IProjectTreeListener> _listeners = [];
        private readonly IPluginGraphAccessorFactory _pluginGraphAccessorFactory;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pluginGraphAccessorFactory"></param>
        public ProjectTree(IPluginGraphAccessorFactory pluginGraphAccessorFactory)
        {
            _pluginGraphAccessorFactory = pluginGraphAccessorFactory;
        }

        /// <inheritdoc/>
        public virtual void AddListener(IProjectTreeListener listener)
        {
            _listeners.Add(listener);
        }

        /// <inheritdoc/>
        public IEnumerable<IProjectTreeItem> ListChildren(IProjectTreeItem parent = null)
        {
            // Collaborators are looked up on every call, so each listing uses whatever instances
            // are registered at that moment.
            var solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            var projectTreeSortService = ServiceLocator.Current.GetInstance<IProjectTreeSortService>();
            var projectTreeItemConverter = ServiceLocator.Current.GetInstance<IProjectTreeItemConverter>();
            var navigationObjectFactory = ServiceLocator.Current.GetInstance<INavigationObjectFactory>();
            var parentObject = parent != null ? projectTreeItemConverter.Convert(parent) // Convert Plugin-IProjectTreeItem to IProjectNavigationObject
                                              : navigationObjectFactory.Create(solutionGraph.GetSolution()); // The only root is our solution

            // Select is deferred, so the conversion back to plugin items runs only when the caller
            // enumerates the result.
            return projectTreeSortService.GetSortedChildren(solutionGraph, parentObject).Select(projectTreeItemConverter.Convert);
        }

        /// <inheritdoc/>
        public IEnumerable<IProjectTreeItem> ListChildren(IReadOnlyGroup parent)
        {
            ArgumentNullException.ThrowIfNull(parent);

            // Wrapping lets a read-only group take the same path as a tree item, so it is sorted
            // and converted exactly like the first overload's parent.
            var projectTreeGroup = new ProjectTreeGroup(parent);

            return ListChildren(projectTreeGroup);
        }

        /// <inheritdoc/>
        public virtual void RemoveListener(IProjectTreeListener listener)
        {
            _listeners.Remove(listener);
        }

        /// <inheritdoc/>
        public IEnumerable<object> NotifyCopy(IEnumerable<IProjectTreeItem> items)
        {
            var itemList = items.ToList(); // Don't allow input to get changed

            var listenerStates = new List<object>();
            foreach (var l in _listeners)
            {
                try
                {
                    // Give the listener the ability to save their state in regards to the current copy action
                    // The state can be utilized in NotifyPaste()
                    var state = l.OnCopy(itemList);
                    // Null states are dropped, so positions in the result do not line up with
                    // listeners. Example: with three listeners, where one returns null and one
                    // throws, the result holds one state.
                    if (state != null)
                    {
                        listenerStates.Add(state);
                    }
                }
                catch (Exception ex)
                {
                    // Swallowing after logging keeps one faulty listener from blocking the rest. A
                    // throwing listener contributes no state.
                    GLog.Error(this, ex);
                }
            }

            return listenerStates;
        }

        /// <inheritdoc/>
        public IEnumerable<object> NotifyCut(IEnumerable<IProjectTreeItem> items)
        {
            var itemList = items.ToList(); // Don't allow input to get changed

            var listenerStates = new List<object>();
            foreach (var l in _listeners)
            {
                try
                {
                    // Give the listener the ability to save their state in regards to the current cut action
                    var state = l.OnCut(itemList);
                    if (state != null)
                    {
                        listenerStates.Add(state);
                    }
                }
                catch (Exception ex)
                {
                    // As in NotifyCopy, a failing listener is logged and skipped, so the returned
                    // states cover only listeners that succeeded with a non-null value.
                    GLog.Error(this, ex);
                }
            }

            return listenerStates;
        }

        /// <inheritdoc/>
        public void NotifyMove(IEnumerable<IProjectTreeItem> items, Project source, Project target)
        {
            var itemList = items.ToList(); // Don't allow input to get changed

            // One graph and one pair of wrapped groups are built per notification and shared by
            // all listeners.
            var graph = _pluginGraphAccessorFactory.CreateGraph();
            var sourceGroup = _pluginGraphAccessorFactory.CreateAccessor<IReadOnlyGroup>(source);
            var targetGroup = _pluginGraphAccessorFactory.CreateAccessor<IReadOnlyGroup>(target);
            var projectTreeSourceGroup = new ProjectTreeGroup(sourceGroup);
            var projectTreeTargetGroup = new ProjectTreeGroup(targetGroup);

            foreach (var l in _listeners)
            {
                try
                {
                    l.OnMoved(graph, itemList, projectTreeSourceGroup, projectTreeTargetGroup);
                }
                catch (Exception ex)
                {
                    GLog.Error(this, ex);
                }
            }
        }

        /// <inheritdoc/>
        public void NotifyPaste(IEnumerable<IProjectTreeItem> items, Project group, IEnumerable<object> states)
        {
            // Only paste filters out null items. If nothing remains, no graph is built and no
            // listener is called.
            var itemList = items.Where(i => i != null).ToList(); // Don't allow input to get changed
            if (!itemList.Any()) // No need to notify anyone
            {
                return;
            }

            // The same full state list, holding states gathered from all listeners, goes to every
            // listener. Each listener must pick out its own entries.
            var stateList = states.ToList(); // Don't allow input to get changed
            var graph = _pluginGraphAccessorFactory.CreateGraph();
            var targetGroup = new ProjectTreeGroup(_pluginGraphAccessorFactory.CreateAccessor<IReadOnlyGroup>(group));

            foreach (var l in _listeners)
            {
                try
                {
                    l.OnPasted(graph, itemList, targetGroup, stateList);
                }
                catch (Exception ex)
                {
                    GLog.Error(this, ex);
                }
            }
        }

        /// <inheritdoc/>
        public void NotifyRemove(IEnumerable<IProjectTreeItem> items)
        {
            // Removal listeners receive only the items, with no graph or group context.
            var itemList = items.ToList(); // Don't allow input to get changed

            foreach (var l in _listeners)
            {
                try
                {
                    l.OnRemoved(itemList);
                }
                catch (Exception ex)
                {
                    GLog.Error(this, ex);
                }
            }
        }
    }
}
