/*
 * Saves a graph model's user selections onto the business object given at construction, formatting
 * them once for both the cached copy and the stored property.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;

public class PsuUserSelectionPersistenceManager : UserSelectionPersistenceManager
{
    public PsuUserSelectionPersistenceManager(IBusinessObject identifiable, IUserSelectionService userSelectionService) : base(identifiable, userSelectionService)
    {
    }

    public override void Save(IGraph model, IEnumerable<Tuple<string, int>> mlfbs)
    {
        // Set before the write, so the cache holds the new text even if that write throws.
        LastSavedSelections = UserSelectionHelper.GetFormattedUserSelections(model);
        UserSelectionPersistenceHelper.SetUserSelectionsProperty(Identifiable, LastSavedSelections);
    }
}
