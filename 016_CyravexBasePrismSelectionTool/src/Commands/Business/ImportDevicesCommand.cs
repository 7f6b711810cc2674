using System.Collections.Generic;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
/// Imports a whole HW configuration into a project.
/// </summary>
public class ImportDevicesCommand : AddSubGraphsCommand
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ImportDevicesCommand"/> class.
    /// </summary>
    public ImportDevicesCommand()
    {
        // Imported devices keep their own equipment identifiers instead of inheriting them.
        InheritEquipmentIdentifier = false;
    }

    /// <inheritdoc />
    protected override IEnumerable<IIdentifiable<string>> OnSubGraphsAdded()
    {
        // Order numbers are converted after the subgraphs are in the solution graph and before the
        // base collects its facts.
        ServiceLocator.GetInstance<ICommandContext>().ConvertMlfbs(SolutionGraph);
        return base.OnSubGraphsAdded();
    }
}
