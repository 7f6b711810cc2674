/*
 * Finds order articles that can be replaced by a ten-pack article and applies such replacements to
 * order items. Candidates come either from the solution graph (at least ten of one MLFB with a
 * packaging unit of one piece) or from order items ordered ten times or more. Each candidate is
 * mapped through the product property 10PackOptimizationMlfb, and an optional EAN check can filter
 * the result. ApplyOptimizationToOrderItems works on clones of the order items.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OptimizeOrderList.Models;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers
{
	public static class TenPackOptimizationHelper
	{
		/// <summary>
		/// If optimization items are null, or none of them is selected and matches an order item's
		/// Mlfb, the items are returned as a new list unchanged. Otherwise, for each selected item
		/// whose target has a preferred packaging unit, ChangeOrderItemsWithPreferredPackagingUnit
		/// rewrites the clones, and the items it reports are collected.
		/// </summary>
		public static IList<OrderListItem> ApplyOptimizationToOrderItems(IEnumerable<OptimizationItem> optimizationItems, IEnumerable<OrderListItem> orderItems, IProductService productService)
		{
			if (null == optimizationItems)
			{
				return orderItems.ToList();
			}

			var optimizationItemsList = optimizationItems.Where(o => o.ShouldOptimize && orderItems.Any(oi => oi.Mlfb == o.OriginalMlfb)).ToList();
			if (!optimizationItemsList.Any())
			{
				return orderItems.ToList();
			}

			var cloneOrderItems = orderItems.Select(item => item.Clone()).ToList();
			var toBeRemoved = new List<OrderListItem>();

			// Lazy query: it runs over the clones only when Except evaluates it, after the
			// rewrites below.
			var itemsToBeOptimized = cloneOrderItems.Where(coi => optimizationItemsList.Any(oi => coi.Mlfb == oi.OriginalMlfb));
			foreach (var optimizationItem in optimizationItemsList)
			{
				var value = OptimizeOrderListHelper.GetArticlePreferredPackagingUnit(productService, optimizationItem.OptimizationMlfb);
				if (value.HasValue)
				{
					toBeRemoved.AddRange(OptimizeOrderListHelper.ChangeOrderItemsWithPreferredPackagingUnit(cloneOrderItems, optimizationItem.OriginalMlfb, optimizationItem.OptimizationMlfb, value.Value));
				}
			}

			// Returns the collected items minus those clones that still carry the original MLFB of
			// a selected optimization.
			return toBeRemoved.Except(itemsToBeOptimized).ToList();
		}

		public static bool CanOptimizeAsTenPack(IEnumerable<OrderListItem> orderListItems, IProductService productService, bool eanAsArticleNumber = false)
		{
			// Keyed by Uid, so two qualifying items with the same Uid make ToDictionary throw.
			// Items whose article has no 10PackOptimizationMlfb drop out.
			var orderListItemsAmounts = orderListItems.Where(o => o.OrderQuantity >= 10).ToDictionary(o => o.Uid, o => productService.GetArticlePropertyValue(o.Mlfb, "10PackOptimizationMlfb").AsString()).Where(oli => !string.IsNullOrEmpty(oli.Value));
			if (eanAsArticleNumber)
			{
				// A candidate stays only when HasArticleEanNumber is false, that is, when its
				// ten-pack article's EAN value is non-empty.
				orderListItemsAmounts = orderListItemsAmounts.Where(t => !HasArticleEanNumber(productService, t.Value));
			}

			return orderListItemsAmounts.Any();
		}

		public static IEnumerable<Article> GetArticlesForOptimizeOrderQuantity(ISolutionGraph solutionGraph, IProductService productService)
		{
			var articlesList = OptimizeOrderListHelper.GetArticlesWithPreferredPackagingUnit(solutionGraph, productService).ToList();
			if (!articlesList.Any())
			{
				yield break;
			}

			var articlesGroup = articlesList.GroupBy(a => a.Mlfb);
			foreach (var article in articlesGroup)
			{
				var numberOfEquivalentArticles = OptimizeOrderListHelper.GetArticlesCount(article.ToList(), article.Key);
				var packagingUnitProperty = productService.GetArticlePropertyValue(article.Key, "PackagingUnit");
				// Needs at least ten equivalent articles of the MLFB and a PackagingUnit equal to
				// one piece. Because grouping is by MLFB, one new Article is yielded per MLFB.
				if (null != packagingUnitProperty && numberOfEquivalentArticles >= 10 && packagingUnitProperty == 1.As(Unit.Number))
				{
					yield return new Article(article.Key);
				}
			}
		}

		public static IEnumerable<OptimizationItem> GetTenPackOptimization(ISolutionGraph solutionGraph, IProductService productService, bool eanAsArticleNumber = false)
		{
			var originalMlfbs = GetArticlesForOptimizeOrderQuantity(solutionGraph, productService).Distinct().Select(mod => mod.Mlfb).Distinct();
			return GetTenPackOptimizationForMlfbs(originalMlfbs, productService, eanAsArticleNumber);
		}

		public static IEnumerable<OptimizationItem> GetTenPackOptimizationForMlfbs(IEnumerable<string> originalMlfbs, IProductService productService, bool eanAsArticleNumber)
		{
			foreach (var mlfb in originalMlfbs)
			{
				var optimalizationMlfb = productService.GetArticlePropertyValue(mlfb, "10PackOptimizationMlfb").AsString();
				// Only a packaging unit of exactly -1 excludes the MLFB here; a null result still
				// passes.
				if (OptimizeOrderListHelper.GetArticlePreferredPackagingUnit(productService, optimalizationMlfb) != -1)
				{
					if (!eanAsArticleNumber || !HasArticleEanNumber(productService, optimalizationMlfb))
					{
						yield return new OptimizationItem
						{
							OriginalMlfb = mlfb,
							OptimizationMlfb = optimalizationMlfb
						};
					}
				}
			}
		}

		private static bool HasArticleEanNumber(IProductService productService, string mlfb)
		{
			var eanNumber = productService.GetArticlePropertyValue(mlfb, "EAN").AsString();
			// True when the EAN value is null or empty.
			return string.IsNullOrEmpty(eanNumber);
		}
	}
}
