/*
 * A persistence manager that stores nothing. It reports no saved selections and keeps no Mlfbs.
 * Load and Update report success without touching the graph, and every save or Mlfb setter call is
 * ignored. The identifiable passed in is only kept for callers to read.
 */
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core.PersistenceManager;

public class LocalPersistenceManager : IUserSelectionPersistenceManager
{
    public string UserSelectionsKey { get; set; } = "UserSelections";

    public LocalPersistenceManager(IBusinessObject identifiable)
    {
        Identifiable = identifiable;
    }

    public IEnumerable<string> MlfbsToKeep => Enumerable.Empty<string>();

    public IBusinessObject Identifiable { get; }

    /// <summary>
    /// This always returns false, because nothing is ever persisted.
    /// </summary>
    public bool HasSavedSelections()
    {
        return false;
    }

    /// <summary>
    /// Reports success without reading or changing the model; Update below does the same.
    /// </summary>
    public bool Load(IGraph model, IModelInitializer modelInitializer)
    {
        return true;
    }

    public void Save(IGraph model, IEnumerable<Tuple<string, int>> mlfbs)
    {
    }

    public void SetMlfbsFromLoad(IGraph model, IEnumerable<Tuple<string, int>> mlfbs)
    {
    }

    public void SetMlfbsToKeepFromCatalog(IProductService productService, ISolutionGraph solutionGraph, 
        System.Globalization.CultureInfo currentCulture, string deviceMlfb)
    {
    }

    public void SetMlfbsToKeep(IEnumerable<string> mlfbToKeep)
    {
    }

    public bool Update(IGraph model, IModelInitializer modelInitializer)
    {
        return true;
    }
}
