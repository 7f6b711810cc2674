/*
 * When the "ReaderMlfb" option changes, Execute looks up the values listed under "ExtensionUnit"
 * for the current model and passes them to the reader extension unit option through the inherited
 * SetAvailableValuesAndTrySelectValue.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions;

internal class ReaderExtensionUnits(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer,
    ISolutionGraph solutionGraph) : IdentTriggeredActionBase(serviceWrapper, modelInitializer)
{
    private readonly ISolutionGraph _solutionGraph = solutionGraph;

    public override IEnumerable<string> Triggers
    {
        // Declares the single trigger key this action is tied to.
        get { yield return "ReaderMlfb"; }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var extensionUnits = GetExtensionUnits(model);

        var readerExtensionUnitOption = RfidStructureHelper.GetReaderExtensionUnitOption(model);

        SetAvailableValuesAndTrySelectValue(readerExtensionUnitOption, extensionUnits);
    }

    private IEnumerable<string> GetExtensionUnits(IGraph model)
    {
        // The solution graph injected at construction is passed along with the current model, so
        // the lookup can depend on both.
        return ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(_solutionGraph, model,
            "ExtensionUnit");
    }
}
