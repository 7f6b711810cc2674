/*
 * Builds an XML industry configuration tree from a solution graph, with the result left in
 * RootElement. Serialize stores the namespace, product service and locale component in fields. It
 * then creates the root, business and public elements, pushing each onto a stack. VisitSummary
 * attaches one component group under whichever element is on top of that stack. Finally, a private
 * element carrying the saved graph is added beside the public element under the business element.
 */
using Cyravex.Base.SelectionTool.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Base.Locale;
using static Cyravex.Base.SelectionTool.Services.IndustryConfigurationValues;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Runtime.Serialization;

namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration
{
	public class IndustryConfigurationSerializer
	{
		#region Fields

		/// <summary>
		/// Elements that are still open; the top of the stack is the parent that the next section
		/// attaches to.
		/// </summary>
		private readonly Stack<XElement> _elements = new Stack<XElement>();

		private readonly IndustryConfigurationFactory _factory = new IndustryConfigurationFactory();

		private ILocaleAppComponent _localAppComponent;

		private XNamespace _namespace;

		private string _namespacePrefix;

		private IProductService _productService;

		private const string NewlineCharacter = "###;###";
		#endregion

		#region Properties

		public XElement RootElement { get; set; }

		#endregion Properties

		#region Methods

		private XElement CreateComponentFromArticle(ISolutionGraph graph, Article article, int packs)
		{
			string articleText = string.Empty;
			// If either service is missing, the component still gets written, but with an empty
			// article text.
			if (_productService != null && _localAppComponent != null)
			{
				// When the article sits under a device, the device type id narrows the text
				// lookup; otherwise null is passed.
				var device = graph.GetParent<Device>(article);
				articleText = device == null
								  ? _productService.GetArticleText(article.Mlfb, _localAppComponent.CurrentCulture, null)
								  : _productService.GetArticleText(article.Mlfb, _localAppComponent.CurrentCulture, device.DeviceTypeId);
				articleText = ConvertSeparatorCharacter(articleText);
			}

			var component =
				_factory.CreateComponentElement(articleText, article.Mlfb, packs.ToString(CultureInfo.InvariantCulture));
			component.SetNamespace(_namespacePrefix, _namespace);
			return component.ToXElement(false);
		}

		/// <summary>
		/// Turns the "###;###" marker into "; " so the text stays on one line; null or empty text
		/// becomes an empty string.
		/// </summary>
		private static string ConvertSeparatorCharacter(string articleText)
		{
			if (string.IsNullOrEmpty(articleText))
			{
				return string.Empty;
			}

			return articleText.Replace(NewlineCharacter, "; ");
		}

		private XElement CreateComponentGroupElement(string name)
		{
			var group = _factory.CreateComponentGroupElement(name);
			group.SetNamespace(_namespacePrefix, _namespace);
			return group.ToXElement(false);
		}

		/// <summary>
		/// Rounds the total demand up to whole packs. For example, proposed quantities 3 and 4 plus
		/// a delta of 2 give 9; with a package unit of 5 that is ceil(9 / 5.0) = 2 packs. An empty
		/// Mlfb yields 0.
		/// </summary>
		private int GetArticlePackCount(string mlfb, IEnumerable<Article> articles, int orderDeltaCount)
		{
			if (string.IsNullOrEmpty(mlfb))
			{
				return 0;
			}

			var packageUnit = OrderHelper.GetPackageUnit(_productService, mlfb);
			// The cast to double keeps the fraction so that Math.Ceiling can round up; integer
			// division would truncate.
			return (int)Math.Ceiling((articles.Sum(article => article.ProposedOrderQuantity) + orderDeltaCount) / (double)packageUnit);
		}

		public void Serialize(ISolutionGraph graph, IProductService productService, ILocaleAppComponent localAppComponent,
							  CheckStates checkStatus, string configuratorName, string configuratorVersion, string xmlVersion = Xml.ElementValues.XmlVersion,
							  string namespacePrefix = null, XNamespace ns = null)
		{
			// Empty strings are rejected in the same way as null, and both throw
			// ArgumentNullException.
			if (string.IsNullOrEmpty(configuratorName))
			{
				throw new ArgumentNullException("configuratorName");
			}

			if (string.IsNullOrEmpty(configuratorVersion))
			{
				throw new ArgumentNullException("configuratorVersion");
			}

			if (string.IsNullOrEmpty(xmlVersion))
			{
				throw new ArgumentNullException("xmlVersion");
			}

			_namespacePrefix = namespacePrefix;
			_namespace = ns;

			_productService = productService;
			_localAppComponent = localAppComponent;

			var industryConfiguration = _factory.CreateIndustryConfigurationElement();
			industryConfiguration.SetNamespace(_namespacePrefix, _namespace);
			RootElement = industryConfiguration.ToXElement(true);
			_elements.Push(RootElement);

			var business = _factory.CreateBusinessElement(checkStatus, configuratorName, configuratorVersion, xmlVersion);
			business.SetNamespace(_namespacePrefix, _namespace);
			XElement xBusiness = business.ToXElement(false);
			RootElement.Add(xBusiness);
			_elements.Push(xBusiness);

			var element = _factory.CreatePublicElement();
			element.SetNamespace(_namespacePrefix, _namespace);
			XElement xPublic = element.ToXElement(false);
			xBusiness.Add(xPublic);
			_elements.Push(xPublic);

			// Must run after the public element is pushed, because VisitSummary peeks the stack to
			// find its parent.
			VisitSummary(graph);

			// The private section embeds the saved graph.
			var privateE = _factory.CreatePrivateElement(new SaveDataElement(graph));
			privateE.SetNamespace(_namespacePrefix, _namespace);
			XElement xPrivate = privateE.ToXElement(false);
			xBusiness.Add(xPrivate);
			_elements.Push(xPrivate);
		}

		private void VisitSummary(ISolutionGraph graph)
		{
			var parent = _elements.Peek();
			var group = CreateComponentGroupElement(((GraphElement)graph.GetSolution()).Name);
			// OrderDelta articles are left out of the groups here and are counted separately
			// through GetOrderDeltas.
			foreach (var articleGroup in graph.GetIdentifiables<Article>().Where(article => !(article is OrderDelta)).GroupBy(article => article.Mlfb))
			{
				var orderDeltas =
					OrderHelper.GetOrderDeltas(graph, articleGroup.ToList(), true).Select(item => item.Value).Distinct().ToArray();
				int orderDeltaCount = OrderHelper.SumOrderDelta(orderDeltas);
				int articlePackCount = GetArticlePackCount(articleGroup.Key, articleGroup.ToList(), orderDeltaCount);
				// The first article stands in for the whole group: its Mlfb and device decide the
				// component's text.
				var component = CreateComponentFromArticle(graph, articleGroup.FirstOrDefault(), articlePackCount);
				group.Add(component);
			}

			parent.Add(group);
			_elements.Push(group);
		}

		#endregion

		#region Internals

		/// <summary>
		/// Constant names and values used by the XML output; XmlVersion is also the default for
		/// Serialize.
		/// </summary>
		public struct Xml
		{
			#region nested types

			public struct AttributeValues
			{
				#region fields

				public const string Module = "Module";

				#endregion
			}

			public struct Attributes
			{
				#region fields

				public const string XElementType = "XElementType";

				#endregion
			}

			public struct ElementValues
			{
				#region fields

				public const string TiaSelectionTool = "TIA Selection Tool";

				public const string XmlVersion = "1.0";

				#endregion
			}

			#endregion
		}

		#endregion
	}
}
