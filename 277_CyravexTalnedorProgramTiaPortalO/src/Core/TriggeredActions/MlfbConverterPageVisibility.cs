/*
 * Hides the MLFB converter page when the product service reports no invalid MLFBs in the local
 * solution graph. If the model has no such page, it returns at once. If any invalid MLFB exists,
 * the page keeps its current visibility. The null check must come first, because Visible is set on
 * the composition afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions;

internal class MlfbConverterPageVisibility : TriggeredAction
{
    public MlfbConverterPageVisibility(ServiceWrapper serviceWrapper)
        : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ImportConfigurator";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var mlfbConverterComposition = StructureHelper.GetMlfbConverterPage(model);
        if (null == mlfbConverterComposition)
        {
            return;
        }

        if (MlfbHelper.GetInvalidMlfbs(ServiceWrapper.LocalSolutionGraph, ServiceWrapper.ProductService).Any())
        {
            return;
        }

        mlfbConverterComposition.Visible = false;
    }
}
