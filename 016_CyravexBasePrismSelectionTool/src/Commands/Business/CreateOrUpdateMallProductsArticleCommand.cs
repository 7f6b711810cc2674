/*
 * Replaces a device's order articles with the articles described by configurator output.
 * SetDeviceProperties stores the saved data, the completion flag and a Kmat on the device, and
 * every existing order article is then removed through the device modifier. Extracted entries are
 * grouped by ConfigId; in each group the first entry becomes the main article and the rest become
 * its accessories. Quantity, order flag, ConfigId and E/C row inputs are copied from the matching
 * entries. The created articles go into a transaction context that holds both a creation message
 * and a removal message. Subclasses reuse the property helpers and BuildContext.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	public class CreateOrUpdateMallProductsArticleCommand : BusinessCommand
	{
		/// <summary>
		/// Maps a DeviceTypeId to Kmat candidates. ResolveKmat reads only the first candidate:
		/// "MoldedCaseCircuitBreakers3Va" resolves to "3VA", and "3VA27" and "3VAU" are not read
		/// here.
		/// </summary>
		private static readonly Dictionary<string, string[]> DeviceTypeKmat = new()
		{
			{ "Drives", ["PSM_DTU"] },
			{ "Motors", ["MPSM"] },
			{ "MoldedCaseCircuitBreakers3Va", ["3VA", "3VA27", "3VAU"] },
			{ "DalrilinActConfigurator", ["3SU1"] },
			{ "OpenPowerSwitches3Wl", ["3WLPLUS"] },
			{ "OpenPowerSwitches3Wl10", ["3WL10"] },
			{ "SwitchConnector3KF", ["3KF"] },
			{ "SwitchDisconnector3LD", ["3LD"] },
			{ "3NP1FuseSwitch", ["3NP1"] },
			{ "MotorStarter3RM1", ["3RM1"] },
			{ "AirCircuitBreakers3WA", ["3WA"] },
			{ "Dalrilin3SK", ["Dalrilin3SK"] },
			{ "VacuumContactor_3TF6", ["VacuumContactor_3TF6"] }
		};

		protected const string ArticlesCreate = "SGA.ArticlesCreate";
		protected override string CommandActionContext => "CreateOrUpdate.DtArticle";

		public Device CurrentDevice { get; set; } = null!;

		/// <summary>
		/// Must be set before execution. The DalrilinAct subclass enumerates it several times, so a
		/// lazy sequence would be evaluated again on each pass.
		/// </summary>
		public IEnumerable<DtMlfb> ExtractedMlfbs { get; set; } = null!;

		public string? ExtractedSaveData { get; set; }

		public bool IsCompleted { get; set; }

		public string Kmat { get; set; } = null!;

		protected override void ActionAfterTransactionContextAction() { }

		/// <summary>
		/// Each input whose RowType is ERow or CRow is stored under its KagName, inside a
		/// dictionary kept in the article property of the same name. Any other row type is logged
		/// with the whole input list and skipped.
		/// </summary>
		protected static void AddEcRowInformation(Article? article, IEnumerable<DtUserInput>? userInputs)
		{
			if (article == null)
			{
				return;
			}

			// Null inputs become an empty list, so the loop does nothing.
			var userInputsSafe = userInputs?.ToList() ?? new List<DtUserInput>();

			foreach (var input in userInputsSafe)
			{
				string propertyName;

				switch (input.RowType)
				{
					case RowTypes.ERow:
						propertyName = "ERow";
						break;

					case RowTypes.CRow:
						propertyName = "CRow";
						break;

					default:
						GLog.Warning($"invalid format of 'DtUserInput':\r\nData: {input}", userInputsSafe);
						continue;
				}

				// The existing dictionary is reused, so inputs of the same row type accumulate:
				// two ERow inputs with KagNames "A" and "B" end up in one ERow dictionary. A
				// missing property, or a value of another type, starts a new dictionary.
				var rowData = (article.GetProperty(propertyName) as ScalarTypeDictionary<string, object>) ?? new ScalarTypeDictionary<string, object>();
				rowData.Add(input.KagName, input.UserText);
				// Written back on every input, because the dictionary may have just been created.
				article.SetProperty(propertyName, rowData, false);
			}
		}

		protected override bool CanExecuteInternal(object? parameter) => true;

		protected override bool CheckExecuteParameter(object? parameter)
		{
			return CurrentDevice != null ? true : throw new CommandException("device not set as command property");
		}

		protected override CommandResult ExecuteInternal(object? parameter)
		{
			SetDeviceProperties();
			var deviceFactory = DeviceFactoryService.GetDeviceModifier(SolutionGraph, CurrentDevice);

			// remove old accessories and articles except EcOnly
			CurrentDevice.GetArticlesAllWithOrderOnly<Article>(SolutionGraph, false).ForEach(deviceFactory.Remove);

			// Groups keep their first-seen order: entries A(c1), B(c1), C(c2) give main article A
			// with accessory B, then main article C with no accessories.
			var configGroups = ExtractedMlfbs.GroupBy(x => x.ConfigId);

			var list = new List<Article>();
			foreach (var configGroup in configGroups)
			{
				var mainArticle = configGroup.FirstOrDefault();
				var mainMlfb = mainArticle?.GetFullMlfb();

				// A blank main MLFB drops the whole group, including its accessory entries.
				if (string.IsNullOrWhiteSpace(mainMlfb))
				{
					continue;
				}

				var accessoryMlfbs = configGroup.Skip(1).ToList();
				var accessoryMlfbStrings = accessoryMlfbs.Select(dtArt => dtArt.GetFullMlfb());

				var article = deviceFactory.AddArticleWithAccessories(mainMlfb, accessoryMlfbStrings);

				SetArticleProperties(article, mainArticle, CurrentDevice.IsOrder);

				var accessories = article.GetAccessories(SolutionGraph).ToList();

				foreach (var accessory in accessories)
				{
					// Matched by full MLFB, and the first entry wins for duplicates. An unmatched
					// accessory keeps its defaults.
					var dtArticle = accessoryMlfbs.FirstOrDefault(a => a.GetFullMlfb() == accessory.Mlfb);
					SetArticleProperties(accessory, dtArticle, CurrentDevice.IsOrder);
				}

				// Each group contributes its main article first, then its accessories.
				var newArticles = EnumerableExtensions.Yield(article).Concat(accessories).ToList();

				list.AddRange(newArticles);
			}

			var transactionContext = BuildContext(list);

			return new CommandResult { TransactionContext = transactionContext, Facts = new[] { CurrentDevice } };
		}

		protected TransactionContext BuildContext(List<Article> newArticles)
		{
			var createMessage = new ArticleCreatedMessage(this, newArticles);
			// Both messages get the same list, so the context can announce the creation and its
			// reversal.
			var removeMessage = new ArticleRemovedMessage(this, newArticles);
			return new TransactionContext(ArticlesCreate, createMessage, removeMessage);
		}

		protected void SetDeviceProperties()
		{
			CurrentDevice.SetProperty("DtSavedData", ExtractedSaveData, true);
			CurrentDevice.SetProperty("IsDtCompleted", IsCompleted, true);
			// Runs before Kmat is written, so the stored value is the resolved one.
			ResolveKmat();
			CurrentDevice.SetProperty("Kmat", Kmat, true);
		}

		/// <summary>
		/// Does nothing if either argument is null. The order flag comes from the caller (the
		/// device's IsOrder), and ConfigId is added only when present.
		/// </summary>
		protected static void SetArticleProperties(Article? article, DtMlfb? dtArticle, bool isOrder)
		{
			if (article == null || dtArticle == null)
			{
				return;
			}

			article.IsOrder = isOrder;
			article.ProposedOrderQuantity = dtArticle.Quantity;

			if (dtArticle.ConfigId != null)
			{
				article.AddProperty("ConfigId", dtArticle.ConfigId);
			}

			AddEcRowInformation(article, dtArticle.UserInputs);
		}

		protected void ResolveKmat()
		{
			if (string.IsNullOrEmpty(Kmat))
			{
				// Only an empty Kmat is filled in. An unknown DeviceTypeId yields null through
				// GetValueOrDefault and the null-conditional call.
				Kmat = DeviceTypeKmat.GetValueOrDefault(CurrentDevice.DeviceTypeId)?.FirstOrDefault()!;
			}
		}
	}
}
