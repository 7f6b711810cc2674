/*
 * Persists the runtime-option selections of one device and tracks which article identifiers the
 * current selection produced. SetMlfbsFromLoad records the list from the last load, and Save
 * replaces it after calling the service, so each save compares against the previous state. On
 * Save, each device article in the solution graph whose identifier is missing from that previous
 * list is passed to the service as one that should not be changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Microsoft.Practices.Prism.Events;
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core
{
    internal class RuntimeOptionsPersistenceManager : UserSelectionPersistenceManager
    {
        private readonly ISolutionGraph _graph;
        private readonly Device _device;
        /// <summary>
        /// Holds the identifier/quantity pairs from the last load or save. The list starts empty,
        /// so before either call every device article counts as not to be changed.
        /// </summary>
        private List<Tuple<string, int>> _previousMlfbs = new List<Tuple<string, int>>();

        public RuntimeOptionsPersistenceManager(ISolutionGraph graph, Device device, IUserSelectionService userSelectionService) : base(device, userSelectionService)
        {
            _graph = graph;
            _device = device;
        }

        public override void Save(IGraph model, IEnumerable<Tuple<string, int>> mlfbs)
        {
            // Without an identifiable nothing is saved, and the previous list stays as it was.
            if (null == Identifiable)
                return;

            var newMlfbsList = mlfbs.ToList();
            LastSavedSelections = UserSelectionHelper.GetFormattedUserSelections(model);
            var notChangedMlfbs = _device.GetArticlesAll(_graph).Select(a => a.Mlfb).Where(ShouldNotBeChanged).ToList();
            UserSelectionService.Save(Identifiable, newMlfbsList, notChangedMlfbs, LastSavedSelections, UserSelectionsKey);

            _previousMlfbs = newMlfbsList;
        }

        public override void SetMlfbsFromLoad(IGraph model, IEnumerable<Tuple<string, int>> mlfbs)
        {
            _previousMlfbs = mlfbs.ToList();
        }

        private bool ShouldNotBeChanged(string mlfb)
        {
            // Returns true when no previous pair carries this identifier; quantities are ignored.
            // Example: with previous [("A",1)] and device articles A and B, the not-changed list
            // is [B].
            return _previousMlfbs.All(m => m.Item1 != mlfb);
        }
    }
}
