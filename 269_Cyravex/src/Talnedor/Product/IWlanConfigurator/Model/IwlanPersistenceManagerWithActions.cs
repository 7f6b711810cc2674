/*
 * Gives the base persistence manager one deferred action, which sets the device's
 * "ConfigurationIncomplete" entry according to whether any mlfbs were supplied.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model
{
    internal sealed class IwlanPersistenceManagerWithActions : UserSelectionPersistenceManagerWithActions
    {
        public IwlanPersistenceManagerWithActions( IBusinessObject identifiable, IUserSelectionService userSelectionService )
            : base( identifiable, userSelectionService )
        {
        }

        protected override IEnumerable<Action> GetActions( IGraph model, IEnumerable<Tuple<string, int>> mlfbs )
        {
            // Because this is an iterator, the cast runs on first enumeration and throws if
            // Identifiable is not a Device.
            var device = (Device)Identifiable;
            yield return () =>
            {
                // The sequence is read when the action runs, not when it is yielded; an empty
                // sequence sets true.
                device[ "ConfigurationIncomplete" ] = !mlfbs.Any();
            };
        }
    }
}
