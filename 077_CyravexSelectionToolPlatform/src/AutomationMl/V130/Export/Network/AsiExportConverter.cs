/*
 * Adds AutomationML internal links for the ASI network. AddItems collects the ASI logical
 * connections through TstStructureHelper and turns each one into a node link with the inherited
 * CreateNodeLink. Null results are dropped, and the remaining links are appended to the automation
 * project.
 */
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;
using ModelBaseExtensions = Cyravex.Aml.Apc.Common.Extensions.ModelBaseExtensions;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Network;

internal class AsiExportConverter : NetworkExportConverterBase
{
    public AsiExportConverter(ISolutionGraph solutionGraph, CAEXFile caexFile) : base(solutionGraph, caexFile)
    {
    }

    public override void AddItems()
    {
        AddAsiLayerLinks();
    }

    private void AddAsiLayerLinks()
    {
        //Get ASI connections from solutionGraph
        IEnumerable<LogicalConnection> asiConn = TstStructureHelper.GetAsiConnections(SolutionGraph);
        IEnumerable<IInternalLink> links = asiConn.Select(CreateNodeLink);
        // The lambda parameter reuses the name asiConn but stands for each created link, not the
        // connection list; only links that CreateNodeLink did not return as null reach AddLinks.
        AutomationProject.AddLinks(links.Where(asiConn => asiConn != null)!);
    }
}
