using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Network;

/// <summary>
///     Converter for the ASI layer connections.
/// </summary>
internal class AsiExportConverter : NetworkExportConverterBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AsiExportConverter"/> class.
    /// </summary>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="caexFile">The AutomationML export file.</param>
    public AsiExportConverter(ISolutionGraph solutionGraph, CAEXFile caexFile)
        : base(solutionGraph, caexFile)
    {
    }

    /// <summary>
    ///     Method to add the connections of the ASI layer
    /// </summary>
    private void AddAsiLayerLinks()
    {
        // Each ASI connection from the solution graph becomes at most one node link.
        var asiConnections = TstStructureHelper.GetAsiConnections(SolutionGraph);
        // Connections for which CreateNodeLink returns null are dropped, so the project never
        // receives a null link.
        AutomationProject.AddLinks(asiConnections.Select(CreateNodeLink).Where(asiConn => asiConn != null));
    }

    /// <inheritdoc />
    public override void AddItems()
    {
        AddAsiLayerLinks();
    }
}
