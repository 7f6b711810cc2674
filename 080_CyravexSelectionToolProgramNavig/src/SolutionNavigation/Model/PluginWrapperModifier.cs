/*
 * Adapts a plugin's tree execute handler to the tree's drag-and-drop modifier contract. Dragged
 * data arrives as plain objects. Only tuples carrying a navigation object are kept and converted
 * to plugin tree items, and the handler then decides by drop position. Completed moves are not
 * sent to the handler; they are reported through the notifier together with the source and target
 * projects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.DragAndDrop;
using Cyravex.Plugin;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    public class PluginWrapperModifier : ITreeModifier
    {
        private readonly IProjectTreeExecuteHandler _handler;
        private readonly IProjectTreeItemConverter _projectTreeItemConverter;
        private readonly IProjectTreeNotifier _projectTreeNotifier;

        public PluginWrapperModifier(IProjectTreeExecuteHandler handler,
            IProjectTreeItemConverter projectTreeItemConverter, IProjectTreeNotifier projectTreeNotifier)
        {
            _handler = handler;
            _projectTreeItemConverter = projectTreeItemConverter;
            _projectTreeNotifier = projectTreeNotifier;
        }

        #region Implementation of ITreeModifier

        /// <summary>
        /// An empty selection, or one without matching tuples, cannot be moved. Top maps to moving
        /// before, Bottom to moving after and Inside to moving inside; any other position is
        /// refused.
        /// </summary>
        public bool CanMove(IEnumerable<object> data, InsertPositions position)
        {
            List<IProjectTreeItem> items =
                GetNavigationObjects(data).Select(i => _projectTreeItemConverter.Convert(i)).ToList();
            if (!items.Any())
            {
                return false;
            }

            if (position == InsertPositions.Top)
            {
                return _handler.CanMoveBefore(items);
            }

            if (position == InsertPositions.Bottom)
            {
                return _handler.CanMoveAfter(items);
            }

            if (position == InsertPositions.Inside)
            {
                return _handler.CanMoveInside(items);
            }

            return false;
        }

        /// <summary>
        /// The position is ignored; removal needs only a non-empty list and the handler's consent.
        /// </summary>
        public bool CanRemove(IEnumerable<object> data, InsertPositions position)
        {
            List<IProjectTreeItem> items =
                GetNavigationObjects(data).Select(i => _projectTreeItemConverter.Convert(i)).ToList();
            return items.Any() && _handler.CanRemove(items);
        }

        /// <summary>
        /// The drop position plays no part once the move has happened.
        /// </summary>
        public void OnMoved(IEnumerable<object> data, InsertPositions position, Project target)
        {
            OnMoved(GetNavigationObjects(data), target);
        }

        public void OnMoved(IEnumerable<IProjectNavigationObject> data, Project target)
        {
            // Materialised once, so that the emptiness check, the conversion and the source lookup
            // all see the same objects.
            List<IProjectNavigationObject> objects = data.ToList();
            if (!objects.Any())
            {
                return;
            }

            IEnumerable<IProjectTreeItem> items = _projectTreeItemConverter.Convert(objects);
            // The source project is taken from the first object only, so a selection drawn from
            // several projects is reported as coming from the first one's project.
            Project source = objects.First().Container;
            _projectTreeNotifier.NotifyMove(items, source, target);
        }

        #endregion

        /// <summary>
        /// Items of any other type, tuples with other type arguments included, are silently
        /// dropped, and the string part of each tuple is discarded.
        /// </summary>
        private static IEnumerable<IProjectNavigationObject> GetNavigationObjects(IEnumerable<object> data)
        {
            return data.OfType<Tuple<IProjectNavigationObject, string>>().Select(tuple => tuple.Item1);
        }
    }
}
