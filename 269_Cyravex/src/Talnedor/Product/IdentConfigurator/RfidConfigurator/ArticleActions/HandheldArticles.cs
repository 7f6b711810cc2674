/*
 * Yields the handheld RFID reader order lines from the transponder-and-reader page, or nothing
 * when that page is hidden. A base handheld unit is looked up through the constructor-injected
 * service wrapper. It comes first with quantity 1, and only when the head-module rows yield at
 * least one article. Those rows follow, then the handheld antenna, its cable and the handheld
 * accessory list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.ArticleActions;

internal class HandheldArticles : IdentConfiguratorArticleActionBase
{
	private readonly ServiceWrapper _serviceWrapper;

	public HandheldArticles(ServiceWrapper serviceWrapper)
	{
		_serviceWrapper = serviceWrapper;
	}

	public override IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
	{
		UserSelectionConfiguratorComposition page = UserSelectionStructureHelper.GetPage(model, "TransponderAndReaderPage");
		if (!page.Visible)
		{
			yield break;
		}
		UserSelectionConfiguratorList headModules = RfidStructureHelper.GetHandheldReaderHeadModulesRows(model);
		// The list is built in full so it can be tested for emptiness and then yielded without
		// running the helper a second time.
		List<Tuple<string, int>> list = GetArticlesForOrderedArticleList(model, headModules).ToList();
		if (list.Any())
		{
			yield return Tuple.Create(GetHandheldBase(), 1);
		}
		foreach (Tuple<string, int> item in list)
		{
			yield return item;
		}
		UserSelectionConfiguratorOptionalString handheldAntennaMlfb = RfidStructureHelper.GetHandheldAntennaMlfbOption(model);
		// The antenna and the cable each have a fixed quantity of 1 and are added only when their
		// option is both visible and filled.
		if (handheldAntennaMlfb.Visible && handheldAntennaMlfb.HasValue)
		{
			yield return Tuple.Create(handheldAntennaMlfb.Value, 1);
		}
		UserSelectionConfiguratorOptionalString handheldCable = RfidStructureHelper.GetHandheldAntennaCableList(model);
		if (handheldCable.Visible && handheldCable.HasValue)
		{
			yield return Tuple.Create(handheldCable.Value, 1);
		}
		foreach (Tuple<string, int> article in GetArticlesForOrderedArticleList(model, RfidStructureHelper.GetHandheldReaderAccessoryList(model)))
		{
			yield return article;
		}
	}

	private string GetHandheldBase()
	{
		// Takes the first member of the handheld reader group, and First throws if the group is
		// empty.
		return _serviceWrapper.ProductService.GetArticleGroupMembers("HandheldSystems", EditionsFilterMode.Default, "HandheldReader").First();
	}
}
