/*
 * Compares the delivery elements of a current product definition graph with those of a reference
 * graph and returns a flat list of results. CompareGraphs keeps only elements defined at the
 * current graph's product level and matches them by Id. Elements found on one side only are
 * reported as added or removed, and each matched pair goes to CompareElement, which checks a fixed
 * list of property names. Every result carries the element's ancestor chain, read from the graph
 * the element lives in.
 */
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Graph;
using System.Collections;

namespace Cyravex.Business.ProductDefinition.GraphComparison
{
	/// <summary>
	/// Helper class for building comparison results for entities and entity properties
	/// </summary>
	public static class GraphComparisonHelper
	{
		private static IEnumerable<GraphElementComparisonResult> BuildElementAddedResult(IProductDefinitionGraph graph
			, IEnumerable<DeliveryElement> newElements)
		{
			// Deferred: the parent chain for each element is looked up only when
			// StoreComparisonResult enumerates this sequence.
			return newElements.Select(element => new GraphElementComparisonResult(GraphComparisonResultTypes.EntityAdded
				, element
				, GetParentElements(graph, element)));
		}

		private static IEnumerable<GraphElementComparisonResult> BuildElementRemovedResult(IProductDefinitionGraph graph
			, IEnumerable<DeliveryElement> removedElements)
		{
			// Removed elements exist only in the reference graph, which the caller passes here to
			// resolve their parents.
			return removedElements.Select(element => new GraphElementComparisonResult(GraphComparisonResultTypes.EntityRemoved
				, element
				, GetParentElements(graph, element)));
		}

		private static GraphElementComparisonResult BuildPropertyModifiedResult(IProductDefinitionGraph graph
			, DeliveryElement element
			, string propertyName
			, GraphComparisonResultTypes comparisonResult)
		{
			return new GraphElementComparisonResult(comparisonResult
				, element
				, GetParentElements(graph, element)
				, propertyName);
		}

		private static void CompareElement(List<GraphElementComparisonResult> results
			, IProductDefinitionGraph currentGraph
			, DeliveryElement currentElement
			, DeliveryElement referenceElement
			, IEnumerable<string> propertiesToCompare)
		{
			foreach (var propertyToCompare in propertiesToCompare)
			{
				var currentValue = currentElement.GetProperty(propertyToCompare);
				var referenceValue = referenceElement.GetProperty(propertyToCompare);

				// ignore empty properties
				if (currentValue is null && referenceValue is null)
					continue;

				// Results always name the current element, so a property only the reference has is
				// reported as EntityRemoved and one only the current element has as EntityAdded.
				if (currentValue is null)
				{
					results.Add(BuildPropertyModifiedResult(currentGraph, currentElement, propertyToCompare, GraphComparisonResultTypes.EntityRemoved));
					continue;
				}

				if (referenceValue is null)
				{
					results.Add(BuildPropertyModifiedResult(currentGraph, currentElement, propertyToCompare, GraphComparisonResultTypes.EntityAdded));
					continue;
				}

				// Values are compared by their string form, so for example an int 1200 and a
				// string "1200" count as equal and raise no result.
				if (currentValue.ToString() != referenceValue.ToString())
				{
					results.Add(BuildPropertyModifiedResult(currentGraph, currentElement, propertyToCompare, GraphComparisonResultTypes.EntityModified));
				}
			}
		}

		/// <summary>
		/// Compares two graphs. current graph is compared against reference graph
		/// </summary>
		/// <param name="currentGraph"></param>
		/// <param name="referenceGraph"></param>
		/// <returns></returns>
		public static List<GraphElementComparisonResult> CompareGraphs(IProductDefinitionGraph currentGraph, IProductDefinitionGraph referenceGraph)
		{
			var results = new List<GraphElementComparisonResult>();

			// Both sides are filtered by the current graph's product level, so elements the
			// reference defines at another level are neither added nor removed.
			var referenceElements = referenceGraph.GetInputElements<DeliveryElement>().Where(nd => nd.DefinedIn == currentGraph.ProductLevel).ToList();
			var currentElements = currentGraph.GetInputElements<DeliveryElement>().Where(nd => nd.DefinedIn == currentGraph.ProductLevel).ToList();

			var addedElements = currentElements.Where(de => referenceElements.All(rde => rde.Id != de.Id)).ToList();
			var deletedElements = referenceElements.Where(de => currentElements.All(rde => rde.Id != de.Id)).ToList();

			StoreComparisonResult(results, BuildElementAddedResult(currentGraph, addedElements));
			StoreComparisonResult(results, BuildElementRemovedResult(referenceGraph, deletedElements));

			// Each remaining current element is paired with the first reference element sharing
			// its Id, which exists because added elements were excluded; ToDictionary throws if
			// the same key element occurs twice.
			var commonElements = currentElements
				.Except(addedElements)
				.ToDictionary(cde => cde
				, cde => referenceElements.First(rde => rde.Id == cde.Id));

			CompareSimilarElements(results, currentGraph, commonElements);

			DumpComparisonResults(results);

			return results;
		}

		private static void CompareSimilarElements(List<GraphElementComparisonResult> comparisonResults
			, IProductDefinitionGraph currentGraph
			, Dictionary<DeliveryElement, DeliveryElement> similarElements)
		{
			foreach (var keyValuePair in similarElements)
			{
				CompareElement(comparisonResults, currentGraph, keyValuePair.Key, keyValuePair.Value, PropertiesRelevantForComparison());
			}
		}

		private static void DumpComparisonResults(IEnumerable<GraphElementComparisonResult> newResults)
		{
		}

		/// <summary>
		/// Builds the ancestor chain outermost first. Example: element E has parent G1, whose
		/// parent is G2 with ProductType set; the walk collects G1, then G2 and stops there, and
		/// the reversed list is [G2, G1].
		/// </summary>
		private static List<InputElement> GetParentElements(IProductDefinitionGraph graph, DeliveryElement element)
		{
			var parentElement = graph.GetParent(element);

			if (parentElement == null)
			{
				// Without a direct parent, the first delivery element among the nodes returned for
				// the element's incoming edges starts the walk; if there is none the chain is
				// empty.
				parentElement = graph.GetNodesFromIncomingEdges(element).OfType<DeliveryElement>().FirstOrDefault();
			}

			var parentElements = new List<InputElement>();

			while (parentElement != null)
			{
				parentElements.Add(parentElement);

				if (parentElement is Group { ProductType: true })
					break;

				parentElement = graph.GetParent(parentElement);
			}

			parentElements.Reverse();

			return parentElements;
		}

		/// <summary>
		/// Thirteen property names read through GetProperty on both elements; the iterator is
		/// rebuilt for each compared pair.
		/// </summary>
		private static IEnumerable<string> PropertiesRelevantForComparison()
		{
			yield return "Image";
			yield return "Description";
			yield return "Name";
			yield return "Text";
			yield return "Mlfb";
			yield return "Value";
			yield return "PriceCents";
			yield return "DeliveryPmd";
			yield return "DeliveryTst";
			yield return "IsNew";
			yield return "PreConfiguredOnly";
			yield return "TrunkMlfb";
			yield return "BasicEquipment";
		}

		/// <summary>
		/// collects the comparison results
		/// </summary>
		/// <param name="results"></param>
		/// <param name="newResults"></param>
		private static void StoreComparisonResult(List<GraphElementComparisonResult> results, IEnumerable<GraphElementComparisonResult> newResults)
		{
			results.AddRange(newResults);
		}
	}
}
