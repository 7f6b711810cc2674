/*
 * Yields the antenna order lines, each an article number with a quantity, from the
 * transponder-and-reader page of an RFID configuration graph, and nothing when that page is
 * hidden. Otherwise the main antenna, an optional antenna, the antenna accessory list and the
 * antenna cable follow in that order. Each single option is emitted only when the base-class check
 * on it and its count passes.
 */
using System;
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.ArticleActions;

internal class AntennaArticles : IdentConfiguratorArticleActionBase
{
	public override IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
	{
		UserSelectionConfiguratorComposition page = UserSelectionStructureHelper.GetPage(model, "TransponderAndReaderPage");
		if (!page.Visible)
		{
			yield break;
		}
		UserSelectionConfiguratorOptionalString antennaMlfbOption = RfidStructureHelper.GetAntennaMlfbOption(model);
		UserSelectionConfiguratorOptionalInt antennaCountOption = RfidStructureHelper.GetAntennaCountOption(model);
		if (HasArticlesWithValues(antennaMlfbOption, antennaCountOption))
		{
			yield return Tuple.Create(antennaMlfbOption.Value, antennaCountOption.Value);
		}
		UserSelectionConfiguratorOptionalString optionalAntennaMlfbOption = RfidStructureHelper.GetOptionalAntennaMlfbOption(model);
		UserSelectionConfiguratorOptionalInt readerCountOption = RfidStructureHelper.GetReaderCountOption(model);
		if (HasArticlesWithValues(optionalAntennaMlfbOption, readerCountOption))
		{
			// The optional antenna takes the reader count, not the antenna count, as its quantity.
			yield return Tuple.Create(optionalAntennaMlfbOption.Value, readerCountOption.Value);
		}
		foreach (Tuple<string, int> article in GetArticlesForOrderedArticleList(model, RfidStructureHelper.GetAntennaAccessoryList(model)))
		{
			yield return article;
		}
		UserSelectionConfiguratorOptionalString antennaCable = RfidStructureHelper.GetAntennaCableOption(model);
		// The cable quantity is the antenna count, read again here, so one cable is ordered per
		// antenna.
		UserSelectionConfiguratorOptionalInt antennaCountOption2 = RfidStructureHelper.GetAntennaCountOption(model);
		if (HasArticlesWithValues(antennaCable, antennaCountOption2))
		{
			yield return Tuple.Create(antennaCable.Value, antennaCountOption2.Value);
		}
	}
}
