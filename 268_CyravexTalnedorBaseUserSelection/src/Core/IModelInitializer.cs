/*
 * Contract for hooks that prepare user-selection model content: converting a stored business
 * object into key-value pairs, clearing a selection in the graph, creating list-element view
 * models and initializing newly added list elements.
 */
using Cyravex.Business.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

public interface IModelInitializer
{
    IEnumerable<KeyValuePair<string, string>> ConvertOldProjectDevice(IBusinessObject identifiable);

    void ClearSelection(IGraph model, UserSelectionConfiguratorBusinessObject element);

    ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core,
        UserSelectionConfiguratorListElement listElementModel);

    void InitializeListElement(IGraph model, UserSelectionConfiguratorList list,
        UserSelectionConfiguratorListElement element);

    /// <summary>
    /// Supplies a default number of elements; the interface itself sets no range for it.
    /// </summary>
    int GetDefaultElementCount();
}
