/*
 * Upgrades order deltas in solution graphs loaded from files older than version 2017.4.0.0. Repair
 * returns a deferred action. When that action runs, it first removes the articles paired with
 * deltas in the OrderCountChanges container. It then sets the EC string of each order delta that
 * GetArticlesUnpluggedWithOrderOnly returns for every device to the UId computed by
 * OrderDeltaHelper.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers
{
	public static class OrderListModernRepairer
	{
		private const string Version20174 = "2017.4.0.0";

		/// <summary>
		/// Removes the article from the graph so only the delta represents it, then zeroes the
		/// delta's proposed quantity and re-keys its EC string.
		/// </summary>
		private static void AdaptDeltaArticleCombinationToNewOrderList(ISolutionGraph solutionGraph, Article articleToBeRemoved, OrderDelta deltaToBeUpdated)
		{
			solutionGraph.Remove(articleToBeRemoved);
			deltaToBeUpdated.ProposedOrderQuantity = 0;
			UpdateEcString(deltaToBeUpdated);
		}

		/// <summary>
		/// Pairs each delta in the container with the first article of equal Mlfb and skips deltas
		/// with no such article. Articles are listed once up front; deltas are read lazily.
		/// </summary>
		private static System.Collections.Generic.IEnumerable<Tuple<Article, OrderDelta>> GetConnectedDeltas(ISolutionGraph solutionGraph, ArticleContainer container)
		{
			var articles = ArticleContainerHelper.GetArticles<Article>(solutionGraph, container, false).ToList();
			foreach (var deltaArticle in ArticleContainerHelper.GetOrderDeltas(solutionGraph, container))
			{
				var matchingArticle = articles.FirstOrDefault(art => art.Mlfb == deltaArticle.Mlfb);
				if (null != matchingArticle)
				{
					yield return new Tuple<Article, OrderDelta>(matchingArticle, deltaArticle);
				}
			}
		}

		/// <summary>
		/// Nothing is read or changed until the returned action is invoked.
		/// </summary>
		public static Action Repair(ISolutionGraph solutionGraph, string fileVersion)
		{
			return () => { RepairInternal(solutionGraph, fileVersion); };
		}

		private static void RepairContainerDeltas(ISolutionGraph solutionGraph)
		{
			var orderCountChangesArticleContainer = solutionGraph.GetArticleContainer("OrderCountChanges");
			if (null == orderCountChangesArticleContainer)
			{
				return;
			}

			// ToList finds every pair before the first article is removed from the graph.
			GetConnectedDeltas(solutionGraph, orderCountChangesArticleContainer)
				.ToList()
				.ForEach(tuple => { AdaptDeltaArticleCombinationToNewOrderList(solutionGraph, tuple.Item1, tuple.Item2); });
		}

		private static void RepairDeviceDeltas(ISolutionGraph solutionGraph)
		{
			solutionGraph
				.GetIdentifiables<Device>()
				.SelectMany(device => device.GetArticlesUnpluggedWithOrderOnly<OrderDelta>(solutionGraph, true))
				.ForEach(UpdateEcString);
		}

		private static void RepairInternal(ISolutionGraph solutionGraph, string fileVersion)
		{
			// Parsing throws on strings that are not dotted numbers. Missing parts compare lower:
			// "2017.4" parses with build -1, so it counts as older than 2017.4.0.0 and gets
			// repaired, while "2017.4.0.0" and later return unchanged.
			var fileVersionParsed = new Version(fileVersion);
			var version20174Parsed = new Version(Version20174);
			if (fileVersionParsed >= version20174Parsed)
			{
				return;
			}

			RepairContainerDeltas(solutionGraph);
			RepairDeviceDeltas(solutionGraph);
		}

		private static void UpdateEcString(OrderDelta deltaToBeUpdated)
		{ 
			var uid = OrderDeltaHelper.GetUId(deltaToBeUpdated);
			deltaToBeUpdated.EcString = uid;
		}
	}
}
