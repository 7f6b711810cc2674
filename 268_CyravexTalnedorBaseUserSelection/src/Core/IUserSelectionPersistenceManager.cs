using System.Globalization;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

/// <summary>
///     Component that provides functions to save and load stuff.
/// </summary>
public interface IUserSelectionPersistenceManager
{
    /// <summary>
    /// Null when no business object is selected to hold the selections.
    /// </summary>
    IBusinessObject? Identifiable { get; }

    /// <summary>
    ///     the list of mlfbs that should be kept when devicetype is changed (before they are cleared)
    /// </summary>
    IEnumerable<string> MlfbsToKeep { get; }

    /// <summary>
    /// Property key under which the selections are stored on the business object.
    /// </summary>
    string UserSelectionsKey { get; set; }

    bool HasSavedSelections();

    /// <summary>
    /// Returns whether saved selections were found and applied to the model.
    /// </summary>
    bool Load(IGraph model, IModelInitializer modelInitializer);

    /// <summary>
    ///     Saves the current selections.
    /// </summary>
    /// <param name="model">The model.</param>
    void Save(IGraph model, IEnumerable<Tuple<string, int>> mlfbs);

    /// <summary>
    /// Applies the article numbers and counts restored during loading to the model.
    /// </summary>
    void SetMlfbsFromLoad(IGraph model, IEnumerable<Tuple<string, int>> mlfbs);

    /// <summary>
    ///     To keep the existing mlfbs we need to check if they exist in the catalog, some of this logic (checkMlfbsStillValid)
    ///     will be laid out in the base configurator project.
    /// </summary>
    /// <param name="productService"></param>
    /// <param name="solutionGraph"></param>
    /// <param name="currentCulture"></param>
    /// <param name="deviceMlfb"></param>
    void SetMlfbsToKeepFromCatalog(IProductService productService, ISolutionGraph solutionGraph,
        CultureInfo currentCulture, string deviceMlfb);

    void SetMlfbsToKeep(IEnumerable<string> mlfbToKeep);

    /// <summary>
    /// Returns whether the model was changed by the update.
    /// </summary>
    bool Update(IGraph model, IModelInitializer modelInitializer);
}
