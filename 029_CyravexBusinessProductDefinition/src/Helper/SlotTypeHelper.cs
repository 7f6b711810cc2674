/*
 * Decides which slot types an article may occupy and hides article option values that fail those
 * checks. Slot links come from the graph's mapping containers: a mapping whose MlfbRegex matches
 * the article's Mlfb points to slot types, and the filter and IsAllowed methods compare those slot
 * types by name. Filtering only sets DefaultVisible to false and never turns it back on.
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.AccessoryMatrix;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.Text.RegularExpressions;

namespace Cyravex.Business.ProductDefinition.Helper;

public static class SlotTypeHelper
{
	/// <summary>
	/// Hides each option value whose article shares no slot name with allowedSlots; an empty
	/// allowedSlots hides every value.
	/// </summary>
	public static void FilterAccessories(IProductDefinitionGraph graph, ArticleOption articleOption, IEnumerable<string> allowedSlots)
	{
		var allowed = new HashSet<string>(allowedSlots);

		var valuesToFilter = articleOption.Edges
			.Select(e => e.Target)
			.OfType<ArticleOptionValue>()
			.Where(articleOptionValue => !IsAllowed(graph, allowed, articleOptionValue));

		foreach (var articleOptionValue in valuesToFilter)
		{
			articleOptionValue.DefaultVisible = false;
		}
	}
	/// <summary>
	/// Hides every value whose article is not a loose accessory, so only loose accessories keep
	/// their current visibility.
	/// </summary>
	public static void FilterLooseAccessories(IProductDefinitionGraph graph, ArticleOption articleOption)
	{
		var valuesToFilter = articleOption.Edges
			.Select(e => e.Target)
			.OfType<ArticleOptionValue>()
			.Where(articleOptionValue => !IsLooseAccessory(graph, articleOptionValue));

		foreach (var articleOptionValue in valuesToFilter)
		{
			articleOptionValue.DefaultVisible = false;
		}
	}

	/// <summary>
	/// Collects every accessory-matrix mapping whose MlfbRegex matches the article's Mlfb, anywhere
	/// in it unless the pattern is anchored; a new Regex is built for each mapping on each call.
	/// </summary>
	private static IEnumerable<ArticleMapping>? GetMappingForAccessory(IProductDefinitionGraph graph, Model.Article.Article article)
	{
		return graph.GetAllMappingContainers(ArticleMappingContainerType.AccessoryMatrix)
				.SelectMany(graph.GetAllAccessoryMappingsForContainer)
				.Where(m => new Regex(m.MlfbRegex).IsMatch(article.Mlfb));
	}

	/// <summary>
	/// Uses the Sorting of the first SlotType among the incoming edge sources, or 0 when there is
	/// none.
	/// </summary>
	private static int GetParentSorting(SlotType slot)
	{
		return slot.GetIncomingEdges().Select(e => e.Source)
			.OfType<SlotType>().FirstOrDefault()?.Sorting ?? 0;
	}

	public static IEnumerable<SlotType> GetSlotTypes(IProductDefinitionGraph graph, Model.Article.Article article)
	{
		// Accessory articles get the slot types that their matching accessory-matrix mappings
		// point to.
		if (article.ArticleType == ArticleTypes.A)
		{
			return GetMappingForAccessory(graph, article).SelectMany(graph.GetSlotTypesForArticleMapping).Distinct();
		}

		// Other articles start from all slot types and lose those linked to matching
		// slot-container mappings: with slots X, Y and Z and one match pointing to Y, the result
		// is X and Z.
		var mappings = graph.GetAllMappingContainers(ArticleMappingContainerType.Slots).SelectMany(graph.GetAllModuleMappingsForContainer);
		var slots = graph.GetAllSlotTypes();
		var forbiddenSlots = mappings.Where(m => new Regex(m.MlfbRegex).IsMatch(article.Mlfb))
			.SelectMany(graph.GetSlotTypesForArticleMapping).Distinct();

		return slots.Except(forbiddenSlots);
	}

	/// <summary>
	/// Ties on a slot's own Sorting are broken by its parent slot type's Sorting.
	/// </summary>
	public static IOrderedEnumerable<SlotType> GetSortedSlots(IProductDefinitionGraph graph)
	{
		return graph.GetAllSlotTypes()
			.OrderBy(s => s.Sorting)
			.ThenBy(GetParentSorting);
	}

	public static bool IsAllowed(IProductDefinitionGraph graph, IEnumerable<string> allowedSlots, ArticleOptionValue articleOptionValue)
	{
		// First throws when the value has no edge to an Article.
		var article = articleOptionValue.Edges.Select(e => e.Target).OfType<Model.Article.Article>().First();
		return IsAllowed(graph, allowedSlots, article);
	}

	public static bool IsAllowed(IProductDefinitionGraph graph, IEnumerable<string> allowedSlots, Model.Article.Article article)
	{
		var attachedSlots = GetSlotTypes(graph, article).Select(s => s.Name);
		return allowedSlots.Intersect(attachedSlots).Any();
	}

	/// <summary>
	/// Walks the module-to-accessory links in the accessory matrix. It returns true as soon as an
	/// accessory mapping attached to a module mapping of moduleMlfb is also a mapping of
	/// accessoryMlfb and points to a slot type named slot.
	/// </summary>
	public static bool IsAllowed(IProductDefinitionGraph graph, string slot, string accessoryMlfb, string moduleMlfb)
	{
		// Materialized once because Contains is checked for each attached mapping.
		var accessoryMappings = graph.GetAllArticleMappingsForArticle(accessoryMlfb, ArticleMappingType.A, ArticleMappingContainerType.AccessoryMatrix).ToList();

		var moduleMappings = graph.GetAllArticleMappingsForArticle(moduleMlfb, ArticleMappingType.M, ArticleMappingContainerType.AccessoryMatrix);

		var slotId = slot;
		foreach (var moduleMapping in moduleMappings.ToList())
		{
			var attachedAccessoryMappings = graph.GetAttachedAccessoryMappings(moduleMapping, null);
			foreach (var attachedAccessoryMapping in attachedAccessoryMappings)
			{
				if (accessoryMappings.Contains(attachedAccessoryMapping))
				{
					var attachedSlots = graph.GetSlotTypesForArticleMapping(attachedAccessoryMapping).Select(s => s.Name).ToList();
					if (attachedSlots.Contains(slotId))
					{
						return true;
					}
				}
			}
		}

		return false;
	}

	public static bool IsLooseAccessory(IProductDefinitionGraph graph, ArticleOptionValue articleOptionValue)
	{
		var article = articleOptionValue.Edges.Select(e => e.Target).OfType<Model.Article.Article>().First();

		// Articles that are not accessories are never loose.
		if (article.ArticleType != ArticleTypes.A)
		{
			return false;
		}

		var accessoryMappings = GetMappingForAccessory(graph, article);

		return accessoryMappings?.Any(map => map.IsLooseArticle) ?? false;
	}


}
