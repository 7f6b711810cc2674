/*
 * Produces the order list for the software configurator from the user selection graph. The list
 * gives the article number of each chosen software row with quantity 1. The connection option
 * decides which list is read. With a device, the device-specific software list is used; otherwise
 * the list of all software is used. Each row becomes a pair of its article number option and its
 * chosen flag option.
 */
namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core.ArticleAction
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Cyravex.Graph;
	using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
	using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
	using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Helper;

	internal class SimaticNetSoftwareArticles : SimaticNetSoftwareConfiguratorArticleActions
	{
		/// <summary>
		/// Item1 of each tuple is the row's article number option and Item2 is its chosen flag. The
		/// Select is lazy, so nothing is read from the graph until the result is enumerated.
		/// </summary>
		private static IEnumerable<Tuple<UserSelectionConfiguratorOptionalString, UserSelectionConfiguratorOptionalBool>>
			CreateSoftwareChosenAndMlfbOptions(IGraph model, IEnumerable<UserSelectionConfiguratorListElement> articleRows) =>
			articleRows.Select(
				listElement => new Tuple<UserSelectionConfiguratorOptionalString, UserSelectionConfiguratorOptionalBool>(
					SimaticNetSoftwareConfiguratorStructureHelper.GetSoftwareMlfbOption(model, listElement),
					SimaticNetSoftwareConfiguratorStructureHelper.GetSoftwareChosenOption(model, listElement)));

		/// <summary>
		/// As an iterator, it does nothing until enumerated. Each row whose chosen flag equals true
		/// becomes one (article number, 1) pair, in row order; no chosen rows gives an empty
		/// sequence.
		/// </summary>
		public override IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
		{
			var chosenTupleMlfbProperties = GetSoftwareChosenAndMlfbOptions(model).Where(chosenMlfbOption => chosenMlfbOption.Item2.ValueIsEqualTo(true)).ToList();

			if (chosenTupleMlfbProperties.Any())
			{
				foreach (var tupleOptions in chosenTupleMlfbProperties)
				{
					yield return new Tuple<string, int>(tupleOptions.Item1.Value, 1);
				}
			}
		}

		private static IEnumerable<Tuple<UserSelectionConfiguratorOptionalString, UserSelectionConfiguratorOptionalBool>>
			GetSoftwareChosenAndMlfbOptions(IGraph model)
		{
			// Any connection value other than the with-device one, including no value, falls to
			// the all-software list.
			if (SimaticNetSoftwareConfiguratorStructureHelper.GetConnectionOption(model).ValueIsEqualTo(
					"SimaticNetSoftwareConfigurator.Connection.WithDevice"))
			{
				var list = SimaticNetSoftwareConfiguratorStructureHelper.GetSoftwareListOption(model);
				// GetOrderedChildren sets the row order, and the article pairs are returned in
				// that same order.
				var rowList = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, list).ToList();
				return CreateSoftwareChosenAndMlfbOptions(model, rowList);
			}
			else
			{
				var list = SimaticNetSoftwareConfiguratorStructureHelper.GetAllSoftwareListOption(model);
				var rowList = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, list).ToList();
				return CreateSoftwareChosenAndMlfbOptions(model, rowList);
			}
		}
	}
}
