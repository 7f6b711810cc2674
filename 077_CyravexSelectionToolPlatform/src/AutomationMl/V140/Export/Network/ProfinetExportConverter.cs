using System.Linq;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Devices;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Network;

/// <summary>
///     Export converter for the PROFINET layer connections.
/// </summary>
internal class ProfinetExportConverter : NetworkExportConverterBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProfinetExportConverter"/> class.
    /// </summary>
    /// <param name="solutionGraph">The solution graph.</param>
    /// <param name="caexFile">The AutomationML export file.</param>
    public ProfinetExportConverter(ISolutionGraph solutionGraph, CAEXFile caexFile)
        : base(solutionGraph, caexFile)
    {
    }

    /// <summary>
    ///     Add the connections of the ethernet layer
    /// </summary>
    private void AddEthernetLayerLinks()
    {
        var ethernetConnections = TstStructureHelper.GetEthernetConnections(SolutionGraph);
        // Ethernet connections that CreateNodeLink cannot turn into a link are dropped.
        AutomationProject.AddLinks(ethernetConnections.Select(CreateNodeLink).Where(ethernetConn => ethernetConn != null));
    }

    /// <inheritdoc />
    public override void AddItems()
    {
        // Ethernet node links are added before the PROFINET IO-system links.
        AddEthernetLayerLinks();
        AddProfinetLayerLinks();
    }

    /// <summary>
    ///     Add the connections of the profinet devices
    /// </summary>
    private void AddProfinetLayerLinks()
    {
        var profinetConnections = TstStructureHelper.GetProfinetConnections(SolutionGraph);
        // Connections that CreateIoSytemLink cannot turn into a link are dropped.
        AutomationProject.AddLinks(profinetConnections.Select(CreateIoSytemLink).Where(profinetConn => profinetConn != null));
    }

    /// <summary>
    /// This method generates the internal links with the interface refferences
    /// </summary>
    /// <param name="connection">The profinet connection.</param>
    /// <returns>The internal link between the interface and the io system.</returns>
    private IInternalLink CreateIoSytemLink(Connection connection)
    {
        var source = connection.Source;
        var target = connection.Target;

        // Both ends are looked up as network interfaces: the source supplies the interface id, the
        // target the IO-system id.
        var sourceInterface = SolutionGraph.GetIdentifiable<Cyravex.Business.SelectionTool.Model.Network.NetworkInterface>(source.Id);
        var targetInterface = SolutionGraph.GetIdentifiable<Cyravex.Business.SelectionTool.Model.Network.NetworkInterface>(target.Id);

        var types = AutomationMlFactory.CreateInternalLinkTypes();

        // Created for the source interface and named source_target, e.g. "A_B".
        var internalLink = AutomationMlFactory.CreateInternalLink(sourceInterface, $"{connection.Source.Name}_{connection.Target.Name}");

        var intfNodeName = sourceInterface.GetAutomationMlIdProperty();
        var ioSystemNodeName = targetInterface.GetAutomationMlIoSystemIdProperty();
        if (string.IsNullOrEmpty(intfNodeName) || string.IsNullOrEmpty(ioSystemNodeName))
        {
            return null;
        }

        // set reference partner
        internalLink.RefPartnerSideA = $"{intfNodeName}:{types.Interface}";
        // Side A references the source interface, side B the IO system of the target, each as
        // "name:type".
        internalLink.RefPartnerSideB = $"{ioSystemNodeName}:{types.IoSystem}";

        return internalLink;
    }
}
