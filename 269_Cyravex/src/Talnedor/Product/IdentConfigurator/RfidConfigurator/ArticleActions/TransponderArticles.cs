/*
 * Yields the transponder order lines from the transponder-and-reader page, or nothing if that page
 * is hidden. The chosen transponder comes first with its count, then the transponder accessories.
 */
using System;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.ArticleActions;

internal class TransponderArticles : IdentConfiguratorArticleActionBase
{
	public override IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
	{
		UserSelectionConfiguratorComposition page = UserSelectionStructureHelper.GetPage(model, "TransponderAndReaderPage");
		if (!page.Visible)
		{
			yield break;
		}
		UserSelectionConfiguratorOptionalString transponderMlfbOption = RfidStructureHelper.GetTransponderMlfbOption(model);
		UserSelectionConfiguratorOptionalInt transponderCountOption = RfidStructureHelper.GetTransponderCountOption(model);
		// Unlike the reader and antenna actions, this gate uses HasArticles instead of
		// HasArticlesWithValues. The accessories below likewise use GetArticlesForArticleList
		// instead of the ordered variant. How the two pairs differ is decided inside those
		// base-class helpers.
		if (HasArticles(transponderMlfbOption, transponderCountOption))
		{
			yield return Tuple.Create(transponderMlfbOption.Value, transponderCountOption.Value);
		}
		foreach (Tuple<string, int> article in GetArticlesForArticleList(model, RfidStructureHelper.GetTransponderAccessoryList(model)))
		{
			yield return article;
		}
	}
}
