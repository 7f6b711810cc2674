/*
 * Exports the graph's networks as subnets into the CAEX file. Networks are filtered to the
 * supported types and turned into subnet elements by the factory. Each subnet gets its property
 * values from the product service and is then appended to the automation project.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Export.Network
{
    internal class SubnetExportConverter
        : NetworkExportConverterBase
    {
        private readonly IProductService _productService;

        public SubnetExportConverter(
            ISolutionGraph solutionGraph,
            IProductService productService,
            CAEXFile caexFile) : base(solutionGraph, caexFile)
        {
            _productService = productService;
        }

        public override void AddItems()
        {
            var networks = FilterSupportedNetworks();

            var subNets = AutomationMlFactory.CreateSubnets(networks);

            // Same lookup as the base AutomationProject property, done once before the loop. It
            // throws if the hierarchy or element is missing.
            var automationProject =
                (IAutomationProject)CaexFile.InstanceHierarchy.First().InternalElement.First();

            foreach (var subNet in subNets)
            {
                // Property values are filled in before the subnet is attached to the project.
                AutomationMlAttributesHelper.AddSubnetPropertyValues(_productService, subNet);

                automationProject.AddElement(subNet);
            }
        }

        /// <summary>
        /// ToList snapshots the graph's networks, but Where stays deferred, so the type filter runs
        /// only when CreateSubnets enumerates the result.
        /// </summary>
        private IEnumerable<Cyravex.Business.SelectionTool.Model.Network.Network> FilterSupportedNetworks() =>
            SolutionGraph.GetIdentifiables<Cyravex.Business.SelectionTool.Model.Network.Network>().ToList().Where(
                network => TstStructureHelper.SupportedNetworkTypes.Contains(network.NetworkType));
    }
}
