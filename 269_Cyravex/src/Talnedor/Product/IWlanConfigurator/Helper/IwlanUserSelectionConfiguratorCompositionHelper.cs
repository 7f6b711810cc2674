/*
 * Adds cable options to a user-selection configurator composition in the model graph, linking each
 * to the names of the options before and after it.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Helper;

public static class IwlanUserSelectionConfiguratorCompositionHelper
{
    /// <summary>
    /// The option is named and added under parent before ClearSelection runs, so the initializer
    /// works on a node already in the graph; the predecessor and successor names are set only after
    /// the selection is cleared.
    /// </summary>
    public static IwlanUserSelectionConfiguratorCableOption AddCableOption(
        IGraph model,
        string name,
        UserSelectionConfiguratorComposition parent,
        IModelInitializer modelInitializer,
        string predecessorName,
        string successorName,
        bool isRequired = false)
    {
        var option = new IwlanUserSelectionConfiguratorCableOption { IsRequired = isRequired };
        SetPropertiesAndAdd(model, name, parent, option);

        modelInitializer.ClearSelection(model, option);

        option.PredecessorOptionName = predecessorName;
        option.SuccessorOptionName = successorName;

        return option;
    }

    /// <summary>
    /// Sets the name and tree id from parent first, then adds the node to the graph under parent.
    /// </summary>
    private static void SetPropertiesAndAdd(
        IGraph graph,
        string name,
        UserSelectionConfiguratorComposition parent,
        UserSelectionConfiguratorBusinessObject element)
    {
        UserSelectionConfiguratorHelper.SetNameAndTreeId(name, parent, element);
        UserSelectionConfiguratorHelper.AddNode(graph, parent, element);
    }
}
