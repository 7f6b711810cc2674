/*
 * Persists one configurator graph's user selections inside the identifiable's shared
 * "UserSelections" store, where entries of different configurators are told apart by a key prefix
 * equal to the graph root's TreeId. Load and Save touch only entries with that prefix and keep all
 * others, and both record a key-sorted snapshot for that root name. Update compares the stored
 * entries with that snapshot and reloads the model only when they differ. Load or Save must
 * therefore have run for a root before Update can do anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentPlantConfigurator;

internal class IdentPlantPersistenceManager : UserSelectionPersistenceManager
{
    private readonly IUserSelectionService _userSelectionService;
    /// <summary>
    /// Key-sorted snapshot of the pairs last loaded or saved for each root name, used by Update to
    /// detect changes written by others.
    /// </summary>
    private readonly Dictionary<string, IEnumerable<KeyValuePair<string, string>>> _orderedLastSavedPairsPerRootName = new();

    public IdentPlantPersistenceManager(Identifiable identifiable, IUserSelectionService userSelectionService) : base(identifiable, userSelectionService)
    {
        _userSelectionService = userSelectionService;
    }

    /// <summary>
    /// Passed to the selection lookups as the converter for old devices; it yields no pairs.
    /// </summary>
    private static IEnumerable<KeyValuePair<string, string>> ConvertOldDevice(Device identifiable)
    {
        yield break;
    }

    private static string GetRootNodeName(IGraph model)
    {
        // Uses the TreeId of the first root node of this business-object type; First throws if the
        // graph has none.
        return model.GetRootNodesOfType<UserSelectionConfiguratorBusinessObject>().First().TreeId;
    }

    #region Implementation of UserSelectionPersistenceManager

    private IEnumerable<KeyValuePair<string, string>> GetUserSelectionsForModel(IGraph model,
        IEnumerable<KeyValuePair<string, string>> userSelections)
    {
        var rootNodeName = GetRootNodeName(model);
        // Keys are matched by prefix, so any key beginning with the root name counts as part of
        // this model.
        return userSelections.Where(u => u.Key.StartsWith(rootNodeName));
    }

    public override bool Load(IGraph model, IModelInitializer modelInitializer)
    {
        var userSelections = UserSelectionPersistenceHelper.GetUserSelections(Identifiable, ConvertOldDevice, "UserSelections");
        var modelSelections = GetUserSelectionsForModel(model, userSelections).ToList();
        // Sorting by key lets Update's SequenceEqual compare two lists in the same order, whatever
        // order the store returns.
        _orderedLastSavedPairsPerRootName[GetRootNodeName(model)] = modelSelections.OrderBy(x => x.Key).ToList();

        return LoadSaveHelper.UpdateUserSelections(modelSelections, model, modelInitializer);
    }

    public override void Save(IGraph model, IEnumerable<Tuple<string, int>> mlfbs)
    {
        var rootNodeName = GetRootNodeName(model);
        // The snapshot comes from the model itself, so a later Update sees no change unless the
        // stored entries differ from what was just written.
        var newUserSelections = UserSelectionHelper.GetUserSelections(model).OrderBy(x => x.Key).ToList();
        _orderedLastSavedPairsPerRootName[rootNodeName] = newUserSelections;
        
        var identificationPairs = UserSelectionPersistenceHelper.GetUserSelections(Identifiable, ConvertOldDevice, "UserSelections");
        // Entries of other roots are read back and merged in, so saving this model does not drop
        // them; the merged set is sorted by key before writing.
        var otherUserSelection = identificationPairs.Where(u => !u.Key.StartsWith(rootNodeName));
        var allUserSelections = otherUserSelection
            .Concat(newUserSelections)
            .OrderBy(x => x.Key);
        
        LoadSaveHelper.SaveUserSelection(allUserSelections,
            Identifiable, [], MlfbsToKeep, _userSelectionService, UserSelectionsKey);
    }

    public override bool Update(IGraph model, IModelInitializer modelInitializer)
    {
        var rootNodeName = GetRootNodeName(model);
        
        var userSelectionPairs = UserSelectionPersistenceHelper.GetUserSelections(Identifiable, ConvertOldDevice, "UserSelections")
            .OrderBy(x => x.Key).ToList();
        
        // Only this root's entries, sorted by key, are compared with the snapshot.
        var newUserSelections = userSelectionPairs
            .Where(u => u.Key.StartsWith(rootNodeName))
            .OrderBy(x => x.Key).ToList();

        // With no snapshot for this root yet (no Load or Save has happened), no reload is done.
        // With an equal snapshot, nothing changed since the last save.
        if (!_orderedLastSavedPairsPerRootName.ContainsKey(rootNodeName)
            || _orderedLastSavedPairsPerRootName[rootNodeName].SequenceEqual(newUserSelections))
        {
            return false;
        }
        // The snapshot is replaced before the model is updated, and true is returned regardless of
        // what UpdateUserSelections reports.
        _orderedLastSavedPairsPerRootName[rootNodeName] = newUserSelections;
        LoadSaveHelper.UpdateUserSelections(GetUserSelectionsForModel(model, userSelectionPairs), model, modelInitializer);
        return true;
    }
    #endregion
}
