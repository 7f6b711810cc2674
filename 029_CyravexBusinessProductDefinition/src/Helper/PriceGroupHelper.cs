using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Prices;
using Cyravex.Graph;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Helper
{
    /// <summary>
    /// Functionality for processing <see cref="PriceGroup"/>s.
    /// </summary>
    public static class PriceGroupHelper
    {
        /// <summary>
        /// Adds a price group to the specified <paramref name="graph"/>.
        /// </summary>
        /// <param name="graph">The <see cref="IProductDefinitionGraph"/>.</param>
        /// <param name="name">The name of the <see cref="PriceGroup"/>.</param>
        /// <param name="description">The description of the <see cref="PriceGroup"/>.</param>
        /// <param name="hexColor">The hex color of the <see cref="PriceGroup"/>.</param>
        /// <returns>The created and added <see cref="PriceGroup"/>.</returns>
        public static PriceGroup AddPriceGroup(IProductDefinitionGraph graph, string name, string description, string hexColor)
        {
            // The group is created with true for its fourth argument, and Delivery is always set,
            // so every group made here is a delivery price group.
            var priceGroup = ProductDefinitionFactory.CreatePriceGroup(name, description, true, hexColor);
            priceGroup.Delivery = true;
            graph.AddPriceGroup(priceGroup);
            return priceGroup;
        }

        /// <summary>
        /// Gets all available price groups of the specified <paramref name="graph"/>.
        /// </summary>
        /// <param name="graph">The <see cref="IProductDefinitionGraph"/>.</param>
        /// <returns>The available price groups of the given <paramref name="graph"/>.</returns>
        public static IEnumerable<PriceGroup> GetAllAvailablePriceGroups(IProductDefinitionGraph graph)
        {
            // Only groups linked directly from the product definition node count as available.
            return graph.GetNodesFromOutgoingEdges<PriceGroup>(graph.GetProductDefinition());
        }

        /// <summary>
        /// Gets the price group for the specified element in the specified <paramref name="graph"/>.
        /// </summary>
        /// <param name="graph">The <see cref="IProductDefinitionGraph"/>.</param>
        /// <param name="deliveryElement">The element.</param>
        /// <returns>The <see cref="PriceGroup"/> for the specified element in the specified <paramref name="graph"/>.</returns>
        /// <exception cref="System.ArgumentException">Method not valid for nodes of type ProductDefinitionElement</exception>
        public static PriceGroup? GetPriceGroupForElement(IProductDefinitionGraph graph, DeliveryElement deliveryElement)
        {
            // Groups hanging off the product definition are the available ones, not an assignment,
            // so asking for its group would be misleading.
            if ((object)deliveryElement == graph.GetProductDefinition())
                throw new ArgumentException("Method not valid for nodes of type ProductDefinitionElement");
            // Only association edges count; if several groups are linked, the first is returned,
            // and null when none is.
            return graph.GetNodesFromOutgoingEdges<PriceGroup>(deliveryElement, AggregationType.Shared).FirstOrDefault();
        }

        /// <summary>
        /// Resets the factors of all price groups located in the specified <paramref name="productDefinitionGraph"/>.
        /// </summary>
        /// <param name="productDefinitionGraph">The <see cref="IXGraph"/> of an <see cref="IProductDefinitionGraph"/>.</param>
        public static void ResetPriceGroupFactorsInGraph(IXGraph productDefinitionGraph)
        {
            // ToList takes a snapshot before the factors change, and 1.0 is the neutral factor
            // that leaves prices unscaled.
            productDefinitionGraph.Nodes.OfType<PriceGroup>().ToList().ForEach(pg => pg.Factor = 1.0);
        }
    }
}
