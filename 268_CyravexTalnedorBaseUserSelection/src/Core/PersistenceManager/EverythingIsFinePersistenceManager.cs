/*
 * Persistence manager that runs the base load but always reports success, and whose save does
 * nothing with the graph or the pairs it receives.
 */
using Cyravex.Business.Model;
using Cyravex.Graph;
using System;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager
{
    public class EverythingIsFinePersistenceManager : UserSelectionPersistenceManager
    {
        public EverythingIsFinePersistenceManager(IBusinessObject identifiable, IUserSelectionService userSelectionService) : base(identifiable, userSelectionService) { }

        public override bool Load(IGraph model, IModelInitializer modelInitializer)
        {
            base.Load(model, modelInitializer);

            // The base result is dropped, so callers get true even when the base load returns
            // false.
            return true;
        }

        /// <summary>
        /// The body is empty, so neither the model nor the pairs reach the selection service.
        /// </summary>
        public override void Save(IGraph model, IEnumerable<Tuple<string, int>> mlfbs) { }
    }
}
