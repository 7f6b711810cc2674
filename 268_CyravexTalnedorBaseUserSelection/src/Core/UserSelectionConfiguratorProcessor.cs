/*
 * Runs the configured rule actions over a selection graph, then asks the article actions which
 * articles the resulting state needs. A run starts from the given changed objects and adds every
 * business object that reports a change while the rules execute, so rules later in the sequence
 * see what earlier ones changed. Article actions are evaluated with a handler attached that throws
 * on any model change. Callers get the article list back from ModelChanged or GetArticles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core
{
    internal class UserSelectionConfiguratorProcessor
    {
        #region Fields

        private readonly IEnumerable<IArticleAction> _articleActions;
        /// <summary>
        /// Shared across runs and cleared at the start of each ExecuteInOrder.
        /// </summary>
        private readonly ISet<UserSelectionConfiguratorBusinessObject> _changedElements = new HashSet<UserSelectionConfiguratorBusinessObject>();

        /// <summary>
        /// Executed in the order the factory supplies them; nothing here sorts them.
        /// </summary>
        private readonly IEnumerable<ITriggeredAction> _sortedTriggeredActions;

        private IGraph _model;

        #endregion Fields

        #region Constructors

        public UserSelectionConfiguratorProcessor(IEnumerable<ITriggeredAction> triggeredActions,
            IEnumerable<IArticleAction> articleActions)
        {
            _sortedTriggeredActions = triggeredActions;
            _articleActions = articleActions;
        }

        #endregion Constructors

        #region Methods

        public void ExecuteAll(IGraph model)
        {
            // Every node counts as changed and inResponseToUserChange is false, so actions flagged
            // ExecuteOnlyOnUserChange are skipped.
            ExecuteInOrder(model, model.Nodes.OfType<UserSelectionConfiguratorBusinessObject>(), false);
        }

        private IEnumerable<Tuple<string, int>> ExecuteArticleActions(IGraph model)
        {
            // Any change made by an article action throws a UserSelectionConfiguratorException.
            model.ObjectChanged += ForbidChanges;

            // ToList forces every article action to run while the guard is still attached.
            var articles = _articleActions.SelectMany(action => action.GetArticles(model)).ToList();

            model.ObjectChanged -= ForbidChanges;

            return articles;
        }

        private void ExecuteInOrder(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedElements, bool inResponseToUserChange)
        {
            _model = model;
            _model.ObjectChanged += TrackChanges;
            _changedElements.Clear();
            _changedElements.UnionWith(changedElements);
            // Because TrackChanges keeps adding to the set, an action later in the order can be
            // triggered by objects that earlier actions changed.
            foreach (var triggeredAction in _sortedTriggeredActions)
            {
                if (inResponseToUserChange || !triggeredAction.ExecuteOnlyOnUserChange)
                {
                    // ToList copies the matches before Execute, since Execute can add to the set
                    // through TrackChanges.
                    var triggeringElements = GetTriggeringElements(triggeredAction).ToList();
                    // RunAlways actions execute with an empty list when no trigger matched.
                    if (triggeringElements.Any() || triggeredAction.RunAlways)
                    {
                        triggeredAction.Execute(_model, triggeringElements);
                    }
                }
            }

            _model.ObjectChanged -= TrackChanges;
        }

        private static void ForbidChanges(object sender, ObjectChangedEventArgs e)
        {
            throw new UserSelectionConfiguratorException("IArticleActions are not allowed to modify the Model.");
        }

        public IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
        {
            return ExecuteArticleActions(model);
        }

        private IEnumerable<UserSelectionConfiguratorBusinessObject> GetTriggeringElements(
            ITriggeredAction triggeredAction)
        {
            // Matches each changed object's Name against the action's trigger names.
            return _changedElements.Where(changedElement =>
                triggeredAction.Triggers.Contains(changedElement.Name));
        }

        public IEnumerable<Tuple<string, int>> ModelChanged(IGraph model,
            UserSelectionConfiguratorBusinessObject changedElement)
        {
            return ModelChanged(model, changedElement.Yield());
        }

        public IEnumerable<Tuple<string, int>> ModelChanged(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedElements)
        {
            // The user-driven path, where every action is eligible.
            ExecuteInOrder(model, changedElements, true);
            return ExecuteArticleActions(model);
        }

        private void TrackChanges(object sender, ObjectChangedEventArgs e)
        {
            var boSender = sender as UserSelectionConfiguratorBusinessObject;
            if (null != boSender)
            {
                _changedElements.Add(boSender);
            }
        }

        #endregion Methods
    }
}
