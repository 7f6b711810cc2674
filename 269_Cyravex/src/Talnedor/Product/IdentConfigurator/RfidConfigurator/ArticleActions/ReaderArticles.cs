/*
 * Yields the reader order lines from the transponder-and-reader page, or nothing when that page is
 * hidden. The order is the chosen reader with its count, then the reader accessory list, then the
 * reader extension unit.
 */
using System;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.ArticleActions;

internal class ReaderArticles : IdentConfiguratorArticleActionBase
{
	public override IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
	{
		UserSelectionConfiguratorComposition page = UserSelectionStructureHelper.GetPage(model, "TransponderAndReaderPage");
		// GetArticles is an iterator, so this check runs on the first enumeration, not when the
		// method is called.
		if (!page.Visible)
		{
			yield break;
		}
		UserSelectionConfiguratorOptionalString readerMlfb = RfidStructureHelper.GetReaderMlfbOption(model);
		UserSelectionConfiguratorOptionalInt countOption = RfidStructureHelper.GetReaderCountOption(model);
		if (HasArticlesWithValues(readerMlfb, countOption))
		{
			yield return Tuple.Create(readerMlfb.Value, countOption.Value);
		}
		foreach (Tuple<string, int> article in GetArticlesForOrderedArticleList(model, RfidStructureHelper.GetReaderAccessoryList(model)))
		{
			yield return article;
		}
		UserSelectionConfiguratorOptionalString extensionUnit = RfidStructureHelper.GetReaderExtensionUnitOption(model);
		// The extension unit reuses the reader count option, so it is ordered once per reader and
		// is gated against the same count as the reader itself.
		if (HasArticlesWithValues(extensionUnit, countOption))
		{
			yield return Tuple.Create(extensionUnit.Value, countOption.Value);
		}
	}
}
