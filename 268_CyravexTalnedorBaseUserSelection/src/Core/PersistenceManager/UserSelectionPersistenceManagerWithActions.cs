/*
 * Abstract persistence manager whose save formats the graph's current user selections, asks the
 * subclass for extra actions, and passes all of it to the user selection service in one call.
 */
using Cyravex.Graph;
using Cyravex.Business.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager
{
    public abstract class UserSelectionPersistenceManagerWithActions : UserSelectionPersistenceManager
    {
        protected UserSelectionPersistenceManagerWithActions(IBusinessObject identifiable, IUserSelectionService userSelectionService) : base(identifiable, userSelectionService) { }

        public override void Save(IGraph model, IEnumerable<Tuple<string, int>> mlfbs)
        {
            // Builds the list once, so GetActions and the service get the same materialized pairs
            // and a lazy sequence is not enumerated twice.
            List<Tuple<string, int>> _mlfbs = mlfbs.ToList();
            // LastSavedSelections is assigned before GetActions runs, so a subclass can already
            // read the new value there.
            LastSavedSelections = UserSelectionHelper.GetFormattedUserSelections(model);
            IEnumerable<Action> _actions = GetActions(model, _mlfbs);

            UserSelectionService.Save(Identifiable, _mlfbs, MlfbsToKeep, LastSavedSelections, UserSelectionsKey, _actions);
        }

        /// <summary>
        /// Receives the listed pairs; the returned actions go to the service together with the
        /// saved data.
        /// </summary>
        protected abstract IEnumerable<Action> GetActions(IGraph model, IEnumerable<Tuple<string, int>> mlfbs);
    }
}
