/*
 * Hides the conflict page when the global check over the solution graph and the local solution
 * graph finds no conflicting devices. If any conflict is found, it returns without touching the
 * page, so the page keeps the visibility the model already gives it.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions;

internal class ConflictPageVisibility : TriggeredAction
{
    public ConflictPageVisibility(ServiceWrapper serviceWrapper)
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
        if (ImportConflictDevicesHelper.GetConflictingDevicesGlobal(ServiceWrapper.SolutionGraph,
                ServiceWrapper.LocalSolutionGraph).Any())
        {
            return;
        }

        StructureHelper.GetConflictPage(model).Visible = false;
    }
}
