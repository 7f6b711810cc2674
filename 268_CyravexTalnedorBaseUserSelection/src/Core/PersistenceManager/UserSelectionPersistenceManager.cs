/*
 * Loads, saves and refreshes the user selections stored on a business object. With no identifiable
 * object it does nothing: Load and Update report success and Save returns at once. Save records
 * the formatted selections it writes in LastSavedSelections. Update compares the stored selections
 * against that value, so it only reloads the model when they changed since the last save or
 * update. The Mlfbs to keep can be set from a list or from the catalog, and are passed along with
 * every save.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;

public class UserSelectionPersistenceManager : IUserSelectionPersistenceManager
{
    public IEnumerable<string> MlfbsToKeep { get; private set; } = Enumerable.Empty<string>();

    public virtual string UserSelectionsKey { get; set; } = "UserSelections";

    public UserSelectionPersistenceManager(IBusinessObject identifiable, IUserSelectionService userSelectionService)
    {
        Identifiable = identifiable;
        UserSelectionService = userSelectionService;
    }

    public IBusinessObject Identifiable { get; }

    /// <summary>
    /// Holds the last formatted selections this manager wrote or read. It is null until the first
    /// Save or Update with an identifiable.
    /// </summary>
    protected string LastSavedSelections { get; set; }

    protected IUserSelectionService UserSelectionService { get; }

    /// <summary>
    /// A null identifiable turns load, save and update into no-ops and makes HasSavedSelections
    /// false.
    /// </summary>
    public static IUserSelectionPersistenceManager CreateManagerWithoutPersistence(IUserSelectionService userSelectionService)
    {
        return new UserSelectionPersistenceManager(null, userSelectionService);
    }

    public static IUserSelectionPersistenceManager CreateManagerWithPersistence(IBusinessObject identifiable, IUserSelectionService userSelectionService)
    {
        ArgumentNullException.ThrowIfNull(identifiable);

        return new UserSelectionPersistenceManager(identifiable, userSelectionService);
    }

    public bool HasSavedSelections()
    {
        if (Identifiable is null)
        {
            return false;
        }

        if (UserSelectionsKey is null)
        {
            return false;
        }

        return !string.IsNullOrEmpty(UserSelectionPersistenceHelper.GetFormattedUserSelections(Identifiable, UserSelectionsKey));
    }

    public virtual bool Load(IGraph model, IModelInitializer modelInitializer)
    {
        // Returns true straight away without an identifiable; otherwise the helper's result is
        // returned.
        return Identifiable is null || LoadSaveHelper.UpdateUserSelections(model, Identifiable, modelInitializer, UserSelectionsKey);
    }

    public virtual void Save(IGraph model, IEnumerable<Tuple<string, int>> mlfbs)
    {
        if (Identifiable is null)
        {
            return;
        }

        // Storing the string before the service call lets a later Update see its own save as
        // unchanged and skip reloading.
        LastSavedSelections = UserSelectionHelper.GetFormattedUserSelections(model);
        UserSelectionService.Save(Identifiable, mlfbs, MlfbsToKeep, LastSavedSelections, UserSelectionsKey);
    }

    public virtual void SetMlfbsFromLoad(IGraph model, IEnumerable<Tuple<string, int>> mlfbs)
    {
    }

    public void SetMlfbsToKeepFromCatalog(IProductService productService, ISolutionGraph solutionGraph, System.Globalization.CultureInfo currentCulture, string deviceMlfb)
    {
        if (string.IsNullOrEmpty(deviceMlfb))
        {
            throw new ArgumentNullException("deviceMlfb");
        }

        // Filtering needs a Device as the identifiable; any other object, or null, throws.
        if (Identifiable is not Device device)
        {
            throw new UserSelectionConfiguratorException("Device is not set for filtering catalog.");
        }

        var catalogItem = UserSelectionPersistenceHelper.GetCatalogRootItem(deviceMlfb);
        var mlfbsToDelete = UserSelectionPersistenceHelper.GetFilteredMlfbs(productService, solutionGraph, currentCulture, catalogItem, device, deviceMlfb);

        // Concat is lazy, so the filtered list is enumerated when MlfbsToKeep is read. The
        // device's own Mlfb is appended at the end.
        MlfbsToKeep = mlfbsToDelete.Concat(deviceMlfb.Yield());
    }

    public void SetMlfbsToKeep(IEnumerable<string> mlfbToKeep)
    {
        // ToList takes a copy, so later changes to the caller's sequence do not reach MlfbsToKeep.
        // A null argument throws.
        MlfbsToKeep = mlfbToKeep.ToList();
    }

    public virtual bool Update(IGraph model, IModelInitializer modelInitializer)
    {
        if (Identifiable is null)
        {
            return true;
        }

        var userSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(Identifiable, UserSelectionsKey);
        // Equal strings mean nothing changed since the last save or update, so false signals that
        // no reload happened. Two nulls also count as equal.
        if (LastSavedSelections == userSelections)
        {
            return false;
        }

        LastSavedSelections = userSelections;

        // The helper's return value is not used; Update reports true whenever the stored text
        // differed.
        LoadSaveHelper.UpdateUserSelections(model, Identifiable, modelInitializer, UserSelectionsKey);
        
        return true;
    }
}
