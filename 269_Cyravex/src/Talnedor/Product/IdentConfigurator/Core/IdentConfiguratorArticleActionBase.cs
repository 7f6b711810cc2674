using System;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Core
{
	/// <summary>
	///     Base class for all actions that return articles for article counting.
	/// </summary>
	internal abstract class IdentConfiguratorArticleActionBase : IArticleAction
	{
		#region Public Methods

		/// <inheritdoc />
		public abstract IEnumerable<Tuple<string, int>> GetArticles(IGraph model);

		#endregion Public Methods

		#region Protected Methods

		/// <summary>
		///     Gets the articles for article list.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="articleList">The article list.</param>
		/// <returns></returns>
		protected IEnumerable<Tuple<string, int>> GetArticlesForArticleList(IGraph model, UserSelectionConfiguratorList articleList)
		{
			// Check if the articleList is visible. If not, none of the articles is needed for countings
			if (!articleList.Visible)
			{
				yield break;
			}

			// Rows are walked in their stored order, so articles are yielded in the same order as
			// the list shows them.
			var articleListRows = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, articleList);
			foreach (var row in articleListRows)
			{
				var articleMlfbOption = CommonStructureHelper.GetArticleMlfbOption(model, row);
				var unorderedArticleCountOption = CommonStructureHelper.GetArticleCountOption(model, row);

				// A row only counts when its article and count are both visible and set and the
				// count is above zero. Empty rows and rows with a count of zero are skipped.
				if (HasArticles(articleMlfbOption, unorderedArticleCountOption))
				{
					// The pair is the article and the quantity the user entered, for example ("X",
					// 3) for three units.
					yield return Tuple.Create(articleMlfbOption.Value, unorderedArticleCountOption.Value);
				}
			}
		}

		/// <summary>
		///     Gets the articles for cable group.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="cableGroup">The cable group.</param>
		/// <returns></returns>
		protected IEnumerable<Tuple<string, int>> GetArticlesForCableGroup(IGraph model, UserSelectionConfiguratorComposition cableGroup)
		{
			// A hidden cable group adds nothing, even if its lists or options still hold values
			// from an earlier selection.
			if (!cableGroup.Visible)
			{
				yield break;
			}

			// Returns articles from ordered plug list
			var plugList = CommonStructureHelper.GetOrderedPlugsList(model, cableGroup);
			// Plugs come first, then cable accessories, then the four cable options, and callers
			// receive them in that order.
			foreach (var article in GetArticlesForOrderedArticleList(model, plugList))
			{
				yield return article;
			}

			// Returns articles from ordered cable accessory list
			var cableAccessoryList = CommonStructureHelper.GetOrderedCableAccessoryList(model, cableGroup);
			foreach (var article in GetArticlesForOrderedArticleList(model, cableAccessoryList))
			{
				yield return article;
			}

			var unassembledCable = CommonStructureHelper.GetUnassembledCablesOption(model, cableGroup);
			// A cable option is counted only when it is both visible and set. A value that was
			// left behind after the option was hidden is ignored.
			if (unassembledCable.Visible && unassembledCable.HasValue)
			{
				// Each chosen cable option always counts as exactly one article.
				yield return Tuple.Create(unassembledCable.Value, 1);
			}

			var preassembledCable = CommonStructureHelper.GetPreassembledCablesOption(model, cableGroup);
			if (preassembledCable.Visible && preassembledCable.HasValue)
			{
				yield return Tuple.Create(preassembledCable.Value, 1);
			}

			var extensionCable = CommonStructureHelper.GetExtensionCablesOption(model, cableGroup);
			if (extensionCable.Visible && extensionCable.HasValue)
			{
				yield return Tuple.Create(extensionCable.Value, 1);
			}

			var adaptingCable = CommonStructureHelper.GetAdaptingCablesOption(model, cableGroup);
			if (adaptingCable.Visible && adaptingCable.HasValue)
			{
				yield return Tuple.Create(adaptingCable.Value, 1);
			}
		}

		/// <summary>
		///     Gets the articles for ordered article list.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="articleList">The article list.</param>
		/// <returns></returns>
		protected IEnumerable<Tuple<string, int>> GetArticlesForOrderedArticleList(IGraph model, UserSelectionConfiguratorList articleList)
		{
			// Check if the articleList is visible. If not, none of the articles is needed for countings
			if (!articleList.Visible)
			{
				// A hidden list yields nothing, whatever ordered flags its rows still hold.
				yield break;
			}

			var articleListRows = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, articleList);
			foreach (var row in articleListRows)
			{
				var articleMlfbOption = CommonStructureHelper.GetArticleMlfbOption(model, row);
				var orderedArticleOrderedOption = CommonStructureHelper.GetOrderedArticleOrderedOption(model, row);

				// A row counts only when its ordered flag is set and true. A false or unset flag
				// drops it.
				if (orderedArticleOrderedOption.HasValue && orderedArticleOrderedOption.Value)
				{
					// Ordered lists have no count option, so each ticked row adds one unit of its
					// article.
					yield return Tuple.Create(articleMlfbOption.Value, 1);
				}
			}
		}

		/// <summary>
		///     Checks if the mlfbOption and the countOption are visible and have valid values.
		/// </summary>
		/// <param name="mlfbOption">The MLFB option.</param>
		/// <param name="countOption">The count option.</param>
		/// <returns></returns>
		protected static bool HasArticles(UserSelectionConfiguratorOptionalString mlfbOption, UserSelectionConfiguratorOptionalInt countOption)
		{
			// Every condition must hold. A count of zero or less, or any hidden or unset option,
			// means no article.
			return mlfbOption.Visible && mlfbOption.HasValue && countOption.Visible && countOption.HasValue && countOption.Value > 0;
		}

		/// <summary>
		///     Checks if the mlfbOption and the countOption have valid values. The countOption doesn't need to be visible.
		/// </summary>
		/// <param name="mlfbOption">The MLFB option.</param>
		/// <param name="countOption">The count option.</param>
		/// <returns></returns>
		protected static bool HasArticlesWithValues(UserSelectionConfiguratorOptionalString mlfbOption, UserSelectionConfiguratorOptionalInt countOption)
		{
			// This differs from HasArticles only in that the count option may be hidden. Its value
			// still has to be set and above zero.
			return mlfbOption.Visible && mlfbOption.HasValue && countOption.HasValue && countOption.Value > 0;
		}

		#endregion Protected Methods
	}
}
