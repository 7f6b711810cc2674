/*
 * Runs graph comparisons for a product family and its product types, writes the results to an XML
 * delta file and reads such files back. CompareProductTypeGraphs pairs current and old graphs and
 * collects GraphComparisonHelper results in a dictionary keyed by family or product type name.
 * ExportToXml serializes that dictionary as one DeliveryFileComparison, and DeserializeXml
 * rebuilds DeliveryFileComparisonResult objects, recreating elements and parents through a product
 * type level graph factory. The element names written by ComparisonResultsToXmlElements are the
 * ones the Parse methods look up.
 */
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Graph;
using Cyravex.XGraph;
using System.Collections;
using System.Xml.Linq;
using Cyravex.Business.ProductDefinition.Model.Structure;

namespace Cyravex.Business.ProductDefinition.GraphComparison
{
	public static class GraphComparisonResultXmlHelper
	{
		/// <summary>
		/// The family result is stored even when it is empty, unlike product type results; if
		/// either family graph is missing nothing is stored.
		/// </summary>
		private static void CompareFamilyGraphs(IEnumerable<IProductDefinitionGraph> graphCurrent
			, IEnumerable<IProductDefinitionGraph> graphOld
			, Dictionary<string, IEnumerable<GraphElementComparisonResult>> resultDict)
		{
			var refProductFamilyGraph = graphOld.FirstOrDefault(g => g.ProductLevel == ProductLevels.ProductFamily);
			var productFamilyGraph = graphCurrent.FirstOrDefault(g => g.ProductLevel == ProductLevels.ProductFamily);
			if (productFamilyGraph is not null && refProductFamilyGraph != null)
			{
				var comparisonResults = GraphComparisonHelper.CompareGraphs(productFamilyGraph, refProductFamilyGraph);
				resultDict[productFamilyGraph.GetProductDefinition().ProductFamily.ToString()] = comparisonResults;
			}
		}

		public static Dictionary<string, IEnumerable<GraphElementComparisonResult>> CompareProductTypeGraphs(IEnumerable<IProductDefinitionGraph> graphCurrent, IEnumerable<IProductDefinitionGraph> graphOld)
		{
			var resultsForAllProductTypes = new Dictionary<string, IEnumerable<GraphElementComparisonResult>>();

			// Family results are stored first, so a product type whose name equals the family key
			// would replace them.
			CompareFamilyGraphs(graphCurrent, graphOld, resultsForAllProductTypes);
			CompareProductTypeGraphs(graphCurrent, graphOld, resultsForAllProductTypes);

			return resultsForAllProductTypes;
		}

		private static void CompareProductTypeGraphs(IEnumerable<IProductDefinitionGraph> graphCurrent
			, IEnumerable<IProductDefinitionGraph> graphOld
			, Dictionary<string, IEnumerable<GraphElementComparisonResult>> resultDict)
		{
			foreach (var productDefinitionGraph in graphCurrent.Where(g => g.GetSelectedProductType() is not null))
			{
				// The reference graph is the first old graph whose selected product type equals
				// this one by ==; product types without a counterpart are skipped.
				var refGraph = graphOld.FirstOrDefault(g => productDefinitionGraph.GetSelectedProductType() == g.GetSelectedProductType());

				if (refGraph is null)
					continue;

				var comparisonResults = GraphComparisonHelper.CompareGraphs(productDefinitionGraph, refGraph);

				if (!comparisonResults.Any())
					continue;

				var productTypeOfGraph = productDefinitionGraph.GetSelectedProductType()!;
				resultDict[productTypeOfGraph.Name] = comparisonResults;
			}
		}

		private static XElement ComparisonResultsToXmlElements(string productTypeGroup, IEnumerable<GraphElementComparisonResult> results)
		{
			// Each result becomes a GraphComparisonResult element holding Result, the serialized
			// element as node, Property and the parent nodes in root-first order; a null property
			// name yields an empty Property element.
			var productTypeXmlElements = results.Select(gcr => new XElement("GraphComparisonResult"
				, new XElement("Result", gcr.ResultType)
				, XGraphXmlSerializer.CreateElement("node", gcr.Element)
				, new XElement("Property", gcr.PropertyName)
				, new XElement("Parents", gcr.ParentElements.Select(pe => XGraphXmlSerializer.CreateElement("node", pe)))));

			return new XElement("ProductType", new XAttribute("Name", productTypeGroup), productTypeXmlElements);
		}

		private static IEnumerable<GraphElementComparisonResult> DeserializeProductTypeComparison(IEnumerable<XElement> comparisonResults)
		{
			var factory = new ProductDefinitionGraphFactory(ProductLevels.ProductType);
			var results = new List<GraphElementComparisonResult>();

			foreach (var comparisonResult in comparisonResults.ToList())
			{
				var changeType = ParseResultNode(comparisonResult);
				var propertyName = ParsePropertyNode(comparisonResult);
				// ComparisonResultsToXmlElements writes the element's node before Parents, so the
				// first node in document order is the changed element; a node that is not a
				// DeliveryElement becomes null.
				var element = ParseDeliveryElement(comparisonResult.Descendants("node").FirstOrDefault(), factory) as DeliveryElement;
				var parentElements = ParseParentsElement(comparisonResult, factory);

				var result = new GraphElementComparisonResult(changeType, element, parentElements, propertyName);

				results.Add(result);
			}

			return results;
		}

		public static IEnumerable<DeliveryFileComparisonResult> DeserializeXml(string destinationPath)
		{
			// The file is loaded now, but each DeliveryFileComparison is converted only when the
			// returned sequence is enumerated, and again on each enumeration.
			var changeDateNode = XDocument.Load(destinationPath)
							   .Descendants("DeliveryFileComparisons")
							   .Descendants("DeliveryFileComparison");
			return changeDateNode.Select(GetDeliveryFileComparisonResults);
		}

		public static void ExportToXml(Dictionary<string, IEnumerable<GraphElementComparisonResult>> resultsForAllTypes, string destinationPath, string sourceCapdPath, string referenceCapdPath)
		{
			var comparisonResultXmlElements = resultsForAllTypes.Select(kvp => ComparisonResultsToXmlElements(kvp.Key, kvp.Value));

			// CreationDate uses round-trip format so GetDeliveryFileComparisonResults can parse it
			// back, falling back to the current time when parsing fails; the header comments note
			// the export time and source path.
			var xDocument = new XDocument(new XDeclaration("1.0", "UTF-8", null)
				, new XComment("Automatisch generiertes Delta zur Auslieferungsdatei vom " + DateTime.Now)
				, new XComment("Aktuelle Auslieferungsdatei: " + sourceCapdPath)
				, new XElement("DeliveryFileComparisons", new XElement("DeliveryFileComparison"
						, new XAttribute("FileName", Path.GetFileName(sourceCapdPath))
						, new XAttribute("CreationDate", DateTime.Now.ToString("o"))
						, comparisonResultXmlElements)));

			xDocument.Save(destinationPath);
		}

		private static DeliveryFileComparisonResult GetDeliveryFileComparisonResults(XElement currentGraphComparisonResults)
		{
			var nameAttribute = currentGraphComparisonResults.Attributes("FileName").FirstOrDefault();
			var fileNameToBeCompared = nameAttribute != null ? nameAttribute.Value : string.Empty;

			var dateAttribute = currentGraphComparisonResults.Attributes("CreationDate").FirstOrDefault();
			var generationDate = dateAttribute != null ? dateAttribute.Value : string.Empty;

			var comparisonResults = new Dictionary<string, IEnumerable<GraphElementComparisonResult>>();

			foreach (var productTypeNode in currentGraphComparisonResults.Descendants("ProductType"))
			{
				var nameProductTypeAttributes = productTypeNode.Attributes("Name");
				// A ProductType without a Name gets the empty key, and a repeated name replaces
				// the earlier entry.
				var productType = nameProductTypeAttributes.Any() ? nameProductTypeAttributes.First().Value : string.Empty;

				var deliveryFileComparisonResults = productTypeNode.Descendants("GraphComparisonResult");
				comparisonResults[productType] = DeserializeProductTypeComparison(deliveryFileComparisonResults);
			}

			if (!DateTime.TryParse(generationDate, out var dateTime))
				dateTime = DateTime.Now;

			return new DeliveryFileComparisonResult(fileNameToBeCompared, dateTime, comparisonResults);
		}

		private static InputElement ParseDeliveryElement(XElement? elementNode, ProductDefinitionGraphFactory factory)
		{
			// A node the factory does not create as an input element comes back as null rather
			// than failing.
			var element = factory.CreateNode(GraphElementXmlSerializer.Deserialize(elementNode).GetPropertyDictionary().ToDictionary(x => x.Key, x => x.Value)) as InputElement;
			return element;
		}

		private static List<InputElement> ParseParentsElement(XElement comparisonResult, ProductDefinitionGraphFactory factory)
		{
			var parentsNode = comparisonResult.Descendants("Parents").FirstOrDefault();
			// A result without Parents gets an empty chain rather than null.
			if (parentsNode == null)
			{
				return new List<InputElement>();
			}

			return parentsNode.Descendants("node").Select(nd => ParseDeliveryElement(nd, factory)).ToList();
		}

		private static string ParsePropertyNode(XElement comparisonResult) => comparisonResult.Descendants("Property").FirstOrDefault()?.Value ?? string.Empty;

		private static GraphComparisonResultTypes ParseResultNode(XElement comparisonResult)
		{
			var resultNode = comparisonResult.Descendants("Result").FirstOrDefault();

			// A missing Result maps to None; otherwise the text is the enum name written on
			// export, and Enum.Parse throws on text it does not recognize.
			if (resultNode == null)
			{
				return GraphComparisonResultTypes.None;
			}

			return (GraphComparisonResultTypes)Enum.Parse(typeof(GraphComparisonResultTypes), resultNode.Value);
		}
	}
}
