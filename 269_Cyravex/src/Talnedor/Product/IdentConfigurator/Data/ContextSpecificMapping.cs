/*
 * Loads Mappings.xml from the IdentificationSystems resource folder and checks its structure once,
 * in the constructor. It then answers queries about which Mlfbs, values, text ids and numeric
 * limits apply to a named context, given the current selection. Every query goes through
 * GetItemsWithSatisfiedRequirements. That method keeps the Mapping elements whose AnySelected
 * groups each have at least one satisfied condition, and returns their child entries named after
 * the context. Conditions are evaluated by IsSatisfied against an IIdentModel; the public
 * overloads build one by wrapping an IGraph in IdentModelWrapper. Results are deduplicated lazily,
 * so each enumeration re-evaluates the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Xml;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Data;

internal class ContextSpecificMapping
{
	private readonly IProductService _productService;

	private const string MappingElementName = "Mapping";
	private const string AnySelectedElementName = "AnySelected";
	private const string AvailableElementName = "Available";
	private const string LimitElementName = "Limit";
	private const string TextElementName = "Text";

	private const string MlfbAttributeName = "Mlfb";
	private const string GroupAttributeName = "Group";

	/// <summary>
	/// A condition inside AnySelected must carry at least one of these attributes with non-empty
	/// text (see HasInvalidAttributeName). ValueAttributeName is a const, so it is usable here
	/// although it is declared below.
	/// </summary>
	private static readonly string[] ValidAttributeNames = [MlfbAttributeName, GroupAttributeName, ValueAttributeName];

	private const string MappingsFileBaseFolder = "IdentificationSystems";
	private const string MappingsFileName = "Mappings.xml";

	private readonly XElement _root;
	private const string ValueAttributeName = "Value";

	/// <exception cref="InvalidXmlException"></exception>
	public ContextSpecificMapping(IXmlResourceService xml, IProductService productService)
	{
		_productService = productService;
		// The file is parsed and validated here, before any query. A file with an unknown category
		// or an incomplete entry therefore fails construction with InvalidXmlException instead of
		// failing at query time.
		_root = XElement.Load(xml.GetXmlReader(MappingsFileName, MappingsFileBaseFolder, true));
		Validate();
	}

	private bool AllRequirementsSatisfied(ISolutionGraph graph, IIdentModel model, XElement mapping)
	{
		// Groups are ANDed, while the conditions inside each group are ORed. A mapping with no
		// AnySelected group is unconditional, because All over an empty set is true.
		return mapping.Elements(AnySelectedElementName).All(e => ConditionSatisfied(graph, model, e));
	}

	private bool ConditionSatisfied(ISolutionGraph graph, IIdentModel model, XElement anySelected)
	{
		// An empty AnySelected element is never satisfied, because Any over no children is false.
		// It therefore blocks its whole mapping.
		return anySelected.Elements().Any(element => IsSatisfied(graph, model, element));
	}

	public IEnumerable<string> GetAvailableMlfbs(ISolutionGraph graph, IGraph model, string context)
	{
		// The public overloads take the raw graph and wrap it. The internal overloads accept any
		// IIdentModel directly.
		return GetAvailableMlfbs(graph, new IdentModelWrapper(model), context);
	}

	internal IEnumerable<string> GetAvailableMlfbs(ISolutionGraph graph, IIdentModel model, string context)
	{
		var returned = new HashSet<string>();

		IEnumerable<XElement> available = GetItemsWithSatisfiedRequirements(graph, model, AvailableElementName,
			context);
		foreach (var e in available)
		{
			var c = e.Attribute(MlfbAttributeName)?.Value;
			// Entries without an Mlfb are skipped; validation allows entries that carry only a
			// Value. HashSet.Add returns false for a repeat, so each Mlfb is yielded only at its
			// first occurrence.
			if (c == null || !returned.Add(c))
			{
				continue;
			}

			yield return c;
		}
	}

	public IEnumerable<string> GetAvailableValues(ISolutionGraph graph, IGraph model, string context)
	{
		return GetAvailableValues(graph, new IdentModelWrapper(model), context);
	}

	internal IEnumerable<string> GetAvailableValues(ISolutionGraph graph, IIdentModel model, string context)
	{
		var returned = new HashSet<string>();

		IEnumerable<XElement> available = GetItemsWithSatisfiedRequirements(graph, model, AvailableElementName,
			context);

		foreach (var e in available)
		{
			// Mirrors GetAvailableMlfbs but reads the Value attribute, so entries that carry only
			// an Mlfb are skipped here.
			var c = e.Attribute(ValueAttributeName)?.Value;
			if (c == null || !returned.Add(c))
			{
				continue;
			}

			yield return c;
		}
	}

	public int GetMax(ISolutionGraph graph, IGraph model, string context)
	{
		return GetMax(graph, new IdentModelWrapper(model), context);
	}

	internal int GetMax(ISolutionGraph graph, IIdentModel model, string context)
	{
		// Returns the smallest parsable Value among the matching Limit entries, and int.MaxValue
		// when none applies. For example, entries 8, abc and 4 give 4.
		var lowest = int.MaxValue;
		foreach (XElement limit in GetItemsWithSatisfiedRequirements(graph, model, LimitElementName, context))
		{
			// ValidateLimit requires a non-empty Value on each limit entry, so the attribute is
			// dereferenced directly. Non-numeric text is skipped.
			if (!int.TryParse(limit.Attribute(ValueAttributeName).Value, out var value) || value >= lowest)
			{
				continue;
			}

			lowest = value;
		}

		return lowest;
	}

	public IEnumerable<string> GetTextIds(ISolutionGraph graph, IGraph model, string context)
	{
		return GetTextIds(graph, new IdentModelWrapper(model), context);
	}

	internal IEnumerable<string> GetTextIds(ISolutionGraph graph, IIdentModel model, string context)
	{
		var returned = new HashSet<string>();
		IEnumerable<XElement> available = GetItemsWithSatisfiedRequirements(graph, model, TextElementName,
			context);

		foreach (XElement a in available)
		{
			// Text entries are validated to carry a non-empty Value. Duplicate ids are yielded
			// only once.
			var textId = a.Attribute(ValueAttributeName).Value;
			if (returned.Add(textId))
			{
				yield return textId;
			}
		}
	}

	private IEnumerable<XElement> GetItemsWithSatisfiedRequirements(ISolutionGraph graph, IIdentModel model,
		string categoryName, string context)
	{
		// iterate mappings
		foreach (XElement mapping in _root.Descendants(MappingElementName))
		{
			// Collects, across every category element of this name in the mapping, the children
			// whose element name equals the context. The requirements are checked only when this
			// list is non-empty, so mappings unrelated to the context never evaluate conditions.
			List<XElement> requested = mapping
				.Elements(categoryName).SelectMany(a => a.Elements())
				.Where(e => e.Name == context)
				.ToList();

			// ok if no item for context defined in item
			if (requested.Any())
			{
				// if items are defined, they have to have their requirements satisfied
				if (AllRequirementsSatisfied(graph, model, mapping))
				{
					foreach (XElement requestedMlfb in requested)
					{
						yield return requestedMlfb;
					}
				}
			}
		}
	}

	private bool IsSatisfied(ISolutionGraph graph, IIdentModel model, XElement condition)
	{
		// Dispatches on the condition element's local name. Any other name throws
		// InvalidOperationException, so a context that is newly allowed inside AnySelected needs a
		// case here.
		switch (condition.Name.LocalName)
		{
			case "CommunicationModule":
				// A concrete Mlfb on the model takes precedence. Only when it is null is the
				// article id resolved through the solution graph and that article's Mlfb compared.
				var mlfb = condition.Attribute(MlfbAttributeName).Value;

				string communicationModuleMlfb = model.CommunicationModuleMlfb;
				if (communicationModuleMlfb != null)
				{
					return communicationModuleMlfb == mlfb;
				}

				string communicationModuleArticleId = model.CommunicationModuleArticleId;
				if (communicationModuleArticleId == null)
				{
					return false;
				}

				Article a = graph.GetIdentifiable<Article>(communicationModuleArticleId);
				return a != null && a.Mlfb == mlfb;
			case "NonModuleConnection":
				string current = model.GetNonModuleConnection;
				// Compares against the Value attribute, so a condition without Value never
				// matches.
				string expected = condition.Attribute(ValueAttributeName)?.Value;

				return expected != null && current == expected;
			case "OpticalReader":
				return IsSatisfied(condition, model.CodeReaderMlfb);
			case "RfidReader":
				return IsSatisfied(condition, model.RfidReaderMlfb);
			case "PowerCable.Preassembled.Accessory":
				var mlfbCable = condition.Attribute(MlfbAttributeName).Value;
				string cableMlfb = model.PreassembledPowerCableMlfb;
				return cableMlfb != null && cableMlfb == mlfbCable;
			case "Handheld.HeadModule":
				// True when any ordered head module matches the condition; an empty sequence gives
				// false.
				return model.HandheldReaderHeadModules.Any(headModuleMlfb => IsSatisfied(condition, headModuleMlfb));
			case "Handheld.Antenna":
				return IsSatisfied(condition, model.HandheldReaderAntenna);
			default:
				throw new InvalidOperationException();
		}
	}

	/// <summary>
	/// Mlfb takes precedence over Group. With neither attribute, the condition holds for any
	/// non-null model Mlfb. For example, Group "X" with model Mlfb "A" is true only if the product
	/// service reports A as a member of X.
	/// </summary>
	private bool IsSatisfied(XElement condition, string existingMlfb)
	{
		if (existingMlfb == null)
		{
			return false;
		}

		var mlfb = condition.Attribute(MlfbAttributeName)?.Value;
		if (mlfb != null)
		{
			return existingMlfb == mlfb;
		}

		var cableGroup = condition.Attribute(GroupAttributeName)?.Value;
		return cableGroup == null || _productService.IsMemberOfArticleGroup(existingMlfb, cableGroup);
	}

	/// <summary>
	/// Each direct Mapping child of the root may contain only the four known category elements; any
	/// other child throws.
	/// </summary>
	private void Validate()
	{
		foreach (XElement element in _root.Elements(MappingElementName))
		{
			foreach (XElement category in element.Elements())
			{
				switch (category.Name.LocalName)
				{
					case AnySelectedElementName:
						ValidateAnySelected(category);
						continue;
					case AvailableElementName:
						ValidateAvailable(category);
						continue;
					case LimitElementName:
						ValidateLimit(category);
						continue;
					case TextElementName:
						ValidateText(category);
						continue;
					default:
						throw new InvalidXmlException("Unknown element " + category.Name.LocalName + ".");
				}
			}
		}
	}

	private static void ValidateAnySelected(XElement category)
	{
		foreach (XElement condition in category.Elements())
		{
			if (!Contexts.All.Contains(condition.Name.LocalName))
			{
				throw new InvalidXmlException("No name of condition element is not a known context.");
			}

			if (HasInvalidAttributeName(condition))
			{
				throw new InvalidXmlException("No mlfb for condition element.");
			}
		}
	}

	private static void ValidateAvailable(XElement category)
	{
		List<XElement> available = category.Elements().ToList();
		if (!available.Any())
		{
			throw new InvalidXmlException("No available elements.");
		}

		foreach (XElement a in available)
		{
			if (!Contexts.All.Contains(a.Name.LocalName))
			{
				throw new InvalidXmlException("No name of available element is not a known context.");
			}

			// Mlfb or Value must have non-empty text. All over an empty attribute set is true, so
			// an entry with neither attribute throws.
			if (a.Attributes(MlfbAttributeName).Concat(a.Attributes(ValueAttributeName)).All(m => string.IsNullOrEmpty(m.Value)))
			{
				throw new InvalidXmlException("No mlfb or value for available element.");
			}
		}
	}

	private static void ValidateLimit(XElement category)
	{
		List<XElement> limit = category.Elements().ToList();
		if (!limit.Any())
		{
			throw new InvalidXmlException("No limit elements.");
		}

		foreach (XElement a in limit)
		{
			if (!Contexts.All.Contains(a.Name.LocalName))
			{
				throw new InvalidXmlException("No name of limit element is not a known context.");
			}

			// A Limit entry needs a non-empty Value; GetMax relies on this when it dereferences
			// the attribute.
			if (a.Attributes(ValueAttributeName).All(m => string.IsNullOrEmpty(m.Value)))
			{
				throw new InvalidXmlException("No value for limit element.");
			}
		}
	}

	private static void ValidateText(XElement category)
	{
		List<XElement> available = category.Elements().ToList();
		if (!available.Any())
		{
			throw new InvalidXmlException("No text elements.");
		}

		foreach (XElement a in available)
		{
			if (!Contexts.All.Contains(a.Name.LocalName))
			{
				throw new InvalidXmlException("No name of text element is not a known context.");
			}

			if (a.Attributes(ValueAttributeName).All(m => string.IsNullOrEmpty(m.Value)))
			{
				throw new InvalidXmlException("No value for text element.");
			}
		}
	}

	/// <summary>
	/// Starts true and becomes false once any of Mlfb, Group or Value has non-empty text. Later
	/// attributes can never switch it back.
	/// </summary>
	private static bool HasInvalidAttributeName(XElement condition)
	{
		var hasInvalidAttributeName = true;
		foreach (var attributeName in ValidAttributeNames)
		{
			if (condition.Attributes(attributeName).Any(m => !string.IsNullOrEmpty(m.Value)))
			{
				hasInvalidAttributeName = false;
			}
		}

		return hasInvalidAttributeName;
	}
}
