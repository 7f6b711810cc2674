/*
 * Rebuilds the articles of a DalrilinAct device from configurator output, reusing the device and
 * article property helpers of the base command. After writing device properties and removing the
 * existing order articles, it takes one of two paths. If any extracted entry has an Id, every MLFB
 * is added through AddAccessories, and the accessories found on the device afterwards get
 * properties from matching entries. If no entry has an Id, entries are grouped by MallGroup, and
 * in each group the first entry is the main article and the rest are its accessories. The
 * transaction context then lists every order article now on the device.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	/// <summary>
	/// Variant for DalrilinAct data, which needs a different grouping because the configurator gives
	/// no ID for the main MLFB.
	/// </summary>
	public class CreateOrUpdateDalrilinActArticleCommand : CreateOrUpdateMallProductsArticleCommand
	{
		protected override CommandResult ExecuteInternal(object? parameter)
		{
			SetDeviceProperties();
			var deviceFactory = DeviceFactoryService.GetDeviceModifier(SolutionGraph, CurrentDevice);

			// remove old accessories and articles except EcOnly
			CurrentDevice.GetArticlesAllWithOrderOnly<Article>(SolutionGraph, false).ForEach(deviceFactory.Remove);

			// DalrilinActConfigurator does not return an ID for the mlfb itself
			if (ExtractedMlfbs.Any(dtMlfb => !string.IsNullOrEmpty(dtMlfb.Id)))
			{
				// Passes null as the first argument and every extracted full MLFB as an accessory
				// string.
				deviceFactory.AddAccessories(null, ExtractedMlfbs.Select(dtArt => dtArt.GetFullMlfb()));

				// ToList takes a snapshot of the device's accessories before properties are set.
				// An accessory is matched by full MLFB, so when two entries share an MLFB, the
				// first one supplies the properties. An accessory with no match is left unchanged,
				// because SetArticleProperties returns on null.
				foreach (var accessory in CurrentDevice.GetArticlesAllWithOrderOnly<Accessory>(SolutionGraph, false).ToList())
				{
					var dtArticle = ExtractedMlfbs.FirstOrDefault(a => a.GetFullMlfb() == accessory.Mlfb);
					SetArticleProperties(accessory, dtArticle, CurrentDevice.IsOrder);
				}
			}
			else
			{
				// GroupBy keeps the order in which groups first appear and the order of entries
				// within each group, so the first entry of each MallGroup becomes the main
				// article.
				var configGroups = ExtractedMlfbs.GroupBy(item => item.MallGroup);

				// spezielle Iteration aufgrund des fehlenden IDWerts
				foreach (var configGroup in configGroups)
				{
					AddConfigGroup(configGroup.ToList(), deviceFactory);
				}
			}

			// Unlike the base command, the context lists all order articles on the device after
			// the rebuild, not only those created in this run.
			var transactionContext = BuildContext(CurrentDevice.GetArticlesAllWithOrderOnly<Article>(SolutionGraph, false).ToList());

			return new CommandResult { TransactionContext = transactionContext, Facts = new[] { CurrentDevice } };
		}

		/// <summary>
		/// Follows the same steps as one pass of the base command's loop. A group whose first entry
		/// yields a blank MLFB is skipped whole, including its accessory entries.
		/// </summary>
		private void AddConfigGroup(List<DtMlfb> groupedMlfbs, IDeviceModifier deviceFactory)
		{
			var mainArticle = groupedMlfbs.FirstOrDefault();
			var mainMlfb = mainArticle?.GetFullMlfb();

			if (string.IsNullOrWhiteSpace(mainMlfb))
			{
				return;
			}

			var accessoryMlfbs = groupedMlfbs.Skip(1).ToList();
			var accessoryMlfbStrings = accessoryMlfbs.Select(dtArt => dtArt.GetFullMlfb());

			var article = deviceFactory.AddArticleWithAccessories(mainMlfb, accessoryMlfbStrings);

			SetArticleProperties(article, mainArticle, CurrentDevice.IsOrder);

			var accessories = article.GetAccessories(SolutionGraph).ToList();

			foreach (var accessory in accessories)
			{
				var dtArticle = accessoryMlfbs.FirstOrDefault(a => a.GetFullMlfb() == accessory.Mlfb);
				SetArticleProperties(accessory, dtArticle, CurrentDevice.IsOrder);
			}
		}
	}
}
