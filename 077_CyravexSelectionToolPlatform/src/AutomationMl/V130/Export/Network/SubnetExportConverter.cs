using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Export.Network;

/// <summary>
/// This is a specific export-converter for subnets.
/// </summary>
internal class SubnetExportConverter : NetworkExportConverterBase
{
    /// <summary>
    /// The TST product service.
    /// </summary>
    private readonly IProductService _productService;

    /// <summary>
    /// Creates a new instance of the <see cref="SubnetExportConverter"/>.
    /// </summary>
    /// <param name="solutionGraph">The graph-based tree-structure of all items of the solution.</param>
    /// <param name="productService">The TST product service.</param>
    /// <param name="caexFile">The TIA-object for the complete AML-export-file.</param>
    public SubnetExportConverter(ISolutionGraph solutionGraph, IProductService productService, CAEXFile caexFile) :
        base(solutionGraph, caexFile) => _productService = productService;

    /// <summary>
    /// This function adds all subnets to the AutomationMl-project and creates the mapping in-between.
    /// </summary>
    public override void AddItems()
    {
        // Only network types listed as supported become subnets; other networks are skipped
        // without any notice.
        var networks = FilterSupportedNetworks();
        var subnets = AutomationMlFactory.CreateSubnets(networks);
        // The project is assumed to be the first internal element of the first instance hierarchy;
        // an empty hierarchy makes First throw.
        var project = (IAutomationProject)CaexFile.InstanceHierarchy.First().InternalElement.First();

        foreach (var subnet in subnets)
        {
            // Property values are filled before the subnet is added, so the subnet enters the
            // project already complete.
            AutomationMlAttributesHelper.AddSubnetPropertyValues(_productService, subnet);

            project.AddElement(subnet);
        }
    }

    /// <summary>
    /// This function filters the network-types relevant for the export.
    /// </summary>
    /// <returns>Creates an enumeration of filtered network objects.</returns>
    private IEnumerable<Cyravex.Business.SelectionTool.Model.Network.Network> FilterSupportedNetworks() =>
        SolutionGraph.GetIdentifiables<Cyravex.Business.SelectionTool.Model.Network.Network>().ToList()
            .Where(network => TstStructureHelper.SupportedNetworkTypes.Contains(network.NetworkType));
}
