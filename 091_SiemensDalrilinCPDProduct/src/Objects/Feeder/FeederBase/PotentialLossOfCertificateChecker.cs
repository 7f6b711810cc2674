/*
 * Re-evaluates device status results under the result key Constants.DevicesArticleChangedGuid
 * whenever a graph change set creates, removes or changes articles and devices. OnChange runs five
 * checks in a fixed order: created and removed load feeder articles, Simocode devices, hybrid
 * motor starters with their accessories, and main switch devices. Most decisions compare an
 * article's Mlfb with information stored on its device: first a validation regex, then a
 * semicolon-separated list of saved Mlfbs, and otherwise an initial Mlfb. Results are written
 * through the status calculation service, and the hybrid check also writes tracking ids into the
 * graph.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroup;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.CPD.Common.Attributes;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase;

/// <summary>
/// Checker that invalidates feeders when contactor, overload relay, circuit-breaker, simocode in respective calculation result.
/// </summary>
public class PotentialLossOfCertificateChecker : ITransactionValidator
{
	/// <summary>
	/// IgnoreCase makes Mlfb matching case-insensitive, and ExplicitCapture stops unnamed groups in
	/// a stored pattern from capturing.
	/// </summary>
	private const RegexOptions m_RegexOptions = RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture;
	private readonly IStatusCalculationService m_StatusCalculationService;
	private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;
	private readonly Siemens.Dalrilin.CPD.Common.CommonInterfaces.IGraphHelper m_GraphHelper;

	/// <summary>
	/// Creates an instance of <see cref="PotentialLossOfCertificateChecker"/>.
	/// </summary>
	/// <param name="statusCalculationService">The status calculation service.</param>
	/// <param name="mainCircuitEnvironments">Main circuit environments.</param>
	/// <param name="graphHelper">Graph helper.</param>
	public PotentialLossOfCertificateChecker(IStatusCalculationService statusCalculationService, ICpdMainCircuitEnvironments mainCircuitEnvironments,
		Siemens.Dalrilin.CPD.Common.CommonInterfaces.IGraphHelper graphHelper)
	{
		m_StatusCalculationService = statusCalculationService;
		m_MainCircuitEnvironments = mainCircuitEnvironments;
		m_GraphHelper = graphHelper;
	}

	/// <summary>
	/// Method is triggered again when transactions are created.
	/// </summary>
	/// <param name="graph"> The graph.</param>
	/// <param name="changes">Change set.</param>
	public void OnChange(IGraph graph, GraphChangeSet changes)
	{
		// Only measures the run time for the debug log written at the end.
		var watch = Stopwatch.StartNew();

		// A null result means no load feeder article changes, and only the created and removed
		// article checks are skipped; the simocode, hybrid and main switch checks still run.
		var loadFeederGroupsWithArticleChanges = m_GraphHelper.GetLoadFeedersWithArticlesChanges<AllStandards>(changes);

		if (loadFeederGroupsWithArticleChanges != null)
		{
			CheckCreatedArticles(changes, loadFeederGroupsWithArticleChanges);
			CheckRemovedArticles(changes, loadFeederGroupsWithArticleChanges);
		}
		// These three checks run whatever the load feeder lookup returned; CheckSimocode and
		// CheckHybridArticles return early on their own when changes is null.
		CheckSimocode(changes);
		CheckHybridArticles(changes, graph);
		CheckMainSwitchProtectionDevices(changes);

		watch.Stop();
		CPDLogger.Debug($"{nameof(PotentialLossOfCertificateChecker)} took {watch.Elapsed}", writeToTrace: true);
	}
	/// <summary>
	/// A changed main switch device counts as valid when at least one of its articles matches the
	/// saved information of that article's own device. A result is written only when no article
	/// matches, and it is the invalid configuration result, with navigation to the device.
	/// </summary>
	private void CheckMainSwitchProtectionDevices(GraphChangeSet changes)
	{
		foreach (var device in m_GraphHelper.GetMainSwitchDeviceChanges(changes))
		{
			var articles = m_GraphHelper.GetAllArticlesFromMainSwitch(device);
			var isValid = false;
			foreach (var article in articles)
			{
				// When an article's device has neither a validation regex nor a saved Mlfb list,
				// TryCheckAgainstSavedInformation returns false, so that article never makes the
				// main switch valid.
				if (TryCheckAgainstSavedInformation(article.GetDevice(), article.Mlfb, out var isMatch)
						&& isMatch)
				{
					isValid = isMatch;
					break;
				}
			}

			if (!isValid)
			{
				m_StatusCalculationService.UpdateResult(device, Constants.DevicesArticleChangedGuid,
					DeviceStatusResult.GetInvalidConfigurationResult(nav => nav.Navigate(device)));
			}
		}
	}
	/// <summary>
	/// Newly created Simocode pro S or pro V devices in a feeder group of any standard get the
	/// potential loss of certificate result. A device is skipped when a current measure module
	/// article was created for it in the same change set, for example a pro V added together with
	/// its module.
	/// </summary>
	private void CheckSimocode(GraphChangeSet changes)
	{
		if (changes == null)
		{
			return;
		}
		// The list is built once so the Contains test in the loop below does not rerun the article
		// query for every device.
		var devicesWithCreatedCurrentMeasureModule = changes.CreatedArticles
			.Where(a => a.IsSimocodeCurrentMeasureModule())
			.Select(x => x.GetDevice())
			.Distinct()
			.ToList();

		foreach (var d in changes.CreatedDevices
			.Where(d => (d.DeviceType.Equals(DeviceType.SimocodeProS) || d.DeviceType.Equals(DeviceType.SimocodeProV))
				&& d.GetGroup().IsFeederAnyStandardGroup() && !devicesWithCreatedCurrentMeasureModule.Contains(d)))
		{
			FeederStatusHelpers.UpdateControlDeviceResult(m_StatusCalculationService, Constants.DevicesArticleChangedGuid,
				DeviceStatusResult.GetPotentialLossOfCertificateStatusResult(), d);
		}
	}

	/// <summary>
	/// Invalidates or clears feeders whose hybrid 3RK motor starter or its base unit or fan
	/// accessory was removed, created or changed, then stamps tracking ids on new motor starters
	/// and new ET200SP devices.
	/// </summary>
	private void CheckHybridArticles(GraphChangeSet changes, IGraph graph)
	{
		if (changes == null)
		{
			return;
		}
		// Removed 3RK motor starters that belonged to a load feeder group; they are handled on
		// their own and later excluded from the created or changed set.
		var onlyRemovedMotorStarterArticles = changes.RemovedArticles
			.Select(removal => removal.Article)
			.Where(article => article.Is3RKMotorStarter() && article.GetProperty(Constants.LoadFeederGroupIdKey) != null);

		foreach (var article in onlyRemovedMotorStarterArticles)
		{
			CheckFeedersWithRemovedHybridArticle(article);
		}

		// A removed base unit or fan refers to its motor starter through HybridStarterArticleId;
		// the starter is looked up in the current graph and dropped when it no longer exists.
		var onlyRemovedStarterBaseUnitsAndMotorStarterFansForFeedersWithHybridArticles = changes.RemovedArticles
			.Select(removal => removal.Article)
			.Where(article => article.Is3RKMotorStarterBaseUnit() || article.IsMotorStarterFan())
			.Select(article => article.GetProperty(Constants.HybridStarterArticleId))
			.Where(id => id != null)
			.Select(id => graph.GetArticle(id))
			.Where(article => article != null);

		var onlyNewMotorStarterArticles = changes.CreatedArticles.Where(article => article.Is3RKMotorStarter());
		var motorStarterArticleChanges = changes.ArticleChanges.Select(x => x.Article).Where(article => article.Is3RKMotorStarter());

		// Starters reached through removed accessories, new starters and changed starters are
		// merged, removed starters are taken out, only those with a load feeder group id are kept,
		// and duplicates are dropped so each starter is checked once.
		var newOrChangedAccessoriesAndArticlesToBeChecked = onlyRemovedStarterBaseUnitsAndMotorStarterFansForFeedersWithHybridArticles
			.Concat(onlyNewMotorStarterArticles)
			.Concat(motorStarterArticleChanges)
			.Except(onlyRemovedMotorStarterArticles)
			.Where(article => article.GetProperty(Constants.LoadFeederGroupIdKey) != null)
			.Distinct();

		foreach (var article in newOrChangedAccessoriesAndArticlesToBeChecked)
		{
			CheckFeedersWithCreatedOrChangedHybridArticle(article);
		}

		// Tracking ids are written only after all checks above have read the graph, and each one
		// is the article's own Id.
		foreach (var article in onlyNewMotorStarterArticles)
		{
			graph.GetWriter(article).SetProperty(Constants.TrackingId, article.Id);
		}

		// New ET200SP devices, found by device type id, get their own Id as tracking id as well.
		foreach (var device in
			 changes.CreatedDevices
			 .Where(device => device.DeviceType.DeviceTypeId == Constants.ET200SPDeviceTypeId))
		{
			graph.GetWriter(device).SetProperty(Constants.TrackingId, device.Id);
		}
	}

	/// <summary>
	/// A removed starter only affects a feeder whose HybridStarterArticleId still names that
	/// starter; such a feeder's control devices group gets the user defined control device changed
	/// result.
	/// </summary>
	private void CheckFeedersWithRemovedHybridArticle(IReadOnlyArticle article)
	{
		var loadFeederGroupId = article.GetProperty(Constants.LoadFeederGroupIdKey);
		var feeder = m_MainCircuitEnvironments.GetFeeder(loadFeederGroupId);

		if (feeder == null || feeder.GetProperty(Constants.HybridStarterArticleId) != article.Id)
		{
			return;
		}

		m_StatusCalculationService.UpdateResult(feeder.ControlDevicesGroup, Constants.DevicesArticleChangedGuid,
			DeviceStatusResult.GetUserDefinedControlDeviceChangedResult(navigationService => navigationService.Navigate(feeder)));
	}

	/// <summary>
	/// Unlike the removal case, a starter that still names its feeder can also be set back to Ok
	/// when all required accessories are present again, so adding a missing fan clears an earlier
	/// changed result.
	/// </summary>
	private void CheckFeedersWithCreatedOrChangedHybridArticle(IReadOnlyArticle article)
	{
		var loadFeederGroupId = article.GetProperty(Constants.LoadFeederGroupIdKey);

		if (loadFeederGroupId == null)
		{
			return;
		}

		var feeder = m_MainCircuitEnvironments.GetFeeder(loadFeederGroupId);

		if (feeder == null || feeder.GetProperty(Constants.HybridStarterArticleId) != article.Id)
		{
			return;
		}

		if (AreRequiredHybridMotorStarterAccessoriesMissing(article))
		{
			m_StatusCalculationService.UpdateResult(feeder.ControlDevicesGroup, Constants.DevicesArticleChangedGuid,
				DeviceStatusResult.GetUserDefinedControlDeviceChangedResult(navigationService => navigationService.Navigate(feeder)));
		}
		else
		{
			m_StatusCalculationService.UpdateResult(feeder.ControlDevicesGroup, Constants.DevicesArticleChangedGuid,
				DeviceStatusResult.Ok);
		}
	}

	/// <summary>
	/// The second-level group is the parent of the group that holds the article's device; articles
	/// without a device, group or parent are skipped.
	/// </summary>
	private void CheckCreatedArticles(GraphChangeSet changes, IEnumerable<IReadOnlyExtensibleGroup> loadFeederGroupsWithArticleChanges)
	{
		var loadFeedersCreatedThroughCalcualte = m_GraphHelper.GetLoadFeedersCreatedThroughCalculate<AllStandards>(changes);
		var createdArticles = m_GraphHelper.GetCreatedArticles(changes).EmptyIfNull();

		foreach (var createdArticle in createdArticles)
		{
			var secondLevelGroup = createdArticle.GetDevice()?.GetGroup()?.GetParent();

			if (secondLevelGroup == null)
			{
				continue;
			}

			// Load group groups are always checked, while load feeders are checked only under the
			// rules in IsInLoadFeederToCheck.
			if (IsInLoadFeederToCheck(loadFeederGroupsWithArticleChanges, loadFeedersCreatedThroughCalcualte, secondLevelGroup)
				|| secondLevelGroup.IsLoadGroupGroupType())
			{
				CheckCreatedArticle(createdArticle);
			}
		}
	}

	/// <summary>
	/// True only for a load feeder group that the graph helper reports with article changes and not
	/// among the load feeders created through calculate.
	/// </summary>
	private static bool IsInLoadFeederToCheck(IEnumerable<IReadOnlyExtensibleGroup> loadFeederGroupsWithArticleChanges, IEnumerable<IReadOnlyExtensibleGroup> loadFeedersCreatedThroughCalcualte, IReadOnlyGroup secondLevelParentGroup)
	=> secondLevelParentGroup.IsLoadFeederGroup()
		&& loadFeederGroupsWithArticleChanges.Contains(secondLevelParentGroup)
		&& !loadFeedersCreatedThroughCalcualte.Contains(secondLevelParentGroup);

	/// <summary>
	/// Works on pairs of a device and one article removed from it, listed once so both loops below
	/// reuse them.
	/// </summary>
	private void CheckRemovedArticles(GraphChangeSet changes, IEnumerable<IReadOnlyExtensibleGroup> loadFeederGroupsWithArticleChanges)
	{
		var devicesWithRemovedArticles = m_GraphHelper.GetDevicesWithRemovedArticles(changes).ToList();
		var removedSimocodeArticles = devicesWithRemovedArticles
			.Where(d => d.Item2.IsSimocodeCurrentMeasureModule()).EmptyIfNull();

		foreach (var (articleDevice, _) in removedSimocodeArticles)
		{
			var parentFeederGroup = articleDevice?.GetGroup()?.GetParent();
			if (parentFeederGroup == null)
			{
				continue;
			}
			// A removed Simocode current measure module marks its device only when the parent is a
			// load feeder group with article changes.
			if (parentFeederGroup.IsLoadFeederGroup() && loadFeederGroupsWithArticleChanges.Contains(parentFeederGroup))
			{
				FeederStatusHelpers.UpdateControlDeviceResult(m_StatusCalculationService, Constants.DevicesArticleChangedGuid,
				DeviceStatusResult.GetPotentialLossOfCertificateStatusResult(), articleDevice);
			}
		}

		// Removing any 3RW accessory re-evaluates its soft starter device; no load feeder filter
		// is applied here.
		var softstartersWithChangedAccessories = devicesWithRemovedArticles
			.Where(d => d.Item2.Is3RWAccessory());

		foreach (var (softstarterDevice, _) in softstartersWithChangedAccessories)
		{
			if (softstarterDevice != null && AreRequiredSoftStarterAccessoriesMissing(softstarterDevice))
			{
				FeederStatusHelpers.UpdateControlDeviceResult(m_StatusCalculationService, Constants.DevicesArticleChangedGuid,
				DeviceStatusResult.GetPotentialLossOfCertificateStatusResult(), softstarterDevice);
			}
		}
	}

	/// <summary>
	/// RequiredAccessories holds comma-separated "Mlfb:Count" entries, each of which must equal one
	/// of the device's current 3RW accessories exactly. Example: required "A:1,B:2" with
	/// accessories A count 1 and B count 1 yields true because "B:2" is absent. A missing property
	/// yields false, and extra accessories never matter.
	/// </summary>
	private static bool AreRequiredSoftStarterAccessoriesMissing(IReadOnlyDevice device)
	{
		var requiredAccessoriesString = device.GetProperty(Constants.RequiredAccessories);
		if (requiredAccessoriesString != null)
		{
			var requiredAccessories = requiredAccessoriesString.Split(",", StringSplitOptions.RemoveEmptyEntries);
			var currentAccessories = device.GetArticles()
				.Where(a => a.Is3RWAccessory())
				.Select(x => $"{x.Mlfb}:{x.Count}");
			foreach (var requiredAccessory in requiredAccessories)
			{
				if (!currentAccessories.Contains(requiredAccessory))
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Same rule as for soft starters, but read from the motor starter article and compared with
	/// its base unit and fan accessories only.
	/// </summary>
	private static bool AreRequiredHybridMotorStarterAccessoriesMissing(IReadOnlyArticle motorStarterArticle)
	{
		var requiredAccessoriesString = motorStarterArticle.GetProperty(Constants.RequiredAccessories);
		if (requiredAccessoriesString != null)
		{
			var requiredAccessories = requiredAccessoriesString.Split(",", StringSplitOptions.RemoveEmptyEntries);
			var currentAccessories = motorStarterArticle.GetAccessories()
				.Where(a => a.Is3RKMotorStarterBaseUnit() || a.IsMotorStarterFan())
				.Select(x => $"{x.Mlfb}:{x.Count}");
			foreach (var requiredAccessory in requiredAccessories)
			{
				if (!currentAccessories.Contains(requiredAccessory))
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Checks created articles. If the device has at least one valid article, try update status to invalid
	/// if resulting Mlfb differs from stored initial Mlfb of the device.
	/// Updates the device status message from "OK" to potential loss of certificate
	/// if the article mlfb has been changed for circuit-breakers, overload relays, fuses, contactors and soft starters.
	/// </summary>
	/// <param name="article">Created article.</param>
	protected virtual void CheckCreatedArticle(IReadOnlyArticle article)
	{
		// Null articles, articles with an empty Mlfb and non-main articles return without touching
		// any status.
		var invalidationExpected = false;
		var articleDevice = article?.GetDevice();
		if (IsArticleInvalid(article) || articleDevice == null)
		{
			return;
		}

		var initialMlfb = articleDevice.GetProperty(Constants.InitialMlfbKey);

		// The first matching article kind picks the rule; any other kind returns without writing a
		// status.
		if (article.Is3VACircuitBreaker() || article.IsOverloadRelay() || article.Is5SYMiniatureCircuitBreaker() || article.Is5SU5SVRcbo() || article.IsFuse())
		{
			invalidationExpected = ShouldInvalidateFeederDevice(articleDevice, article.Mlfb, initialMlfb);
		}
		else if (article.Is3RVCircuitBreaker())
		{
			invalidationExpected = ShouldInvalidate3RVCircuitBreaker(articleDevice, article.Mlfb, initialMlfb);
		}
		else if (article.Is3RTContactor())
		{
			invalidationExpected = ShouldInvalidate3RTContactor(articleDevice, article.Mlfb, initialMlfb);
		}
		else if (article.Is3RWSoftStarter())
		{
			// A soft starter is also invalidated when its Mlfb is accepted but a required
			// accessory is missing.
			invalidationExpected = ShouldInvalidateFeederDevice(articleDevice, article.Mlfb, initialMlfb)
				|| AreRequiredSoftStarterAccessoriesMissing(articleDevice);
		}
		else
		{
			return;
		}

		SetStatus(articleDevice, invalidationExpected);
	}

	private static bool IsArticleInvalid(IReadOnlyArticle article)
	{
		return article == null || string.IsNullOrEmpty(article.Mlfb) || !article.IsMainArticle();
	}

	/// <summary>
	/// A false flag writes Ok, so returning to an accepted Mlfb clears an earlier result. User
	/// defined control devices and load group protection devices get the user defined changed
	/// result with navigation; all other devices get potential loss of certificate.
	/// </summary>
	private void SetStatus(IReadOnlyDevice articleDevice, bool shouldInvalidate)
	{
		if (shouldInvalidate)
		{
			if (Utility.IsTrueString(articleDevice.GetProperty(Constants.IsUserDefinedControlDevice)) ||
				Utility.IsTrueString(articleDevice.GetProperty(Constants.IsLoadgroupProtectionDevice)))
			{
				FeederStatusHelpers.UpdateControlDeviceResult(m_StatusCalculationService, Constants.DevicesArticleChangedGuid,
					DeviceStatusResult.GetUserDefinedControlDeviceChangedResult(navigationService => navigationService.Navigate(articleDevice)),
					articleDevice);
			}
			else
			{
				FeederStatusHelpers.UpdateControlDeviceResult(m_StatusCalculationService, Constants.DevicesArticleChangedGuid,
					DeviceStatusResult.GetPotentialLossOfCertificateStatusResult(), articleDevice);
			}
		}
		else
		{
			FeederStatusHelpers.UpdateControlDeviceResult(m_StatusCalculationService, Constants.DevicesArticleChangedGuid, DeviceStatusResult.Ok, articleDevice);
		}
	}

	/// <summary>
	/// Saved information decides when present; otherwise the Mlfb must equal the initial Mlfb
	/// ignoring case, so a device without an initial Mlfb is always invalidated.
	/// </summary>
	private static bool ShouldInvalidateFeederDevice(IReadOnlyDevice articleDevice, string mlfb, string initialMlfb)
	{
		if (TryCheckAgainstSavedInformation(articleDevice, mlfb, out var isMatch))
		{
			return !isMatch;
		}

		return !string.Equals(initialMlfb, mlfb, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Saved information still decides first; only when there is none is a star contactor without
	/// an initial Mlfb left valid.
	/// </summary>
	private static bool ShouldInvalidate3RTContactor(IReadOnlyDevice articleDevice, string mlfb, string initialMlfb)
	{
		if (TryCheckAgainstSavedInformation(articleDevice, mlfb, out var isMatch))
		{
			return !isMatch;
		}

		bool isStarContactor;
		if (initialMlfb == null && articleDevice.GetProperty("FeederRole") == nameof(Cyravex.Plugin.Product.LoadFeeder.FeederRole.StarContactor))
		{
			isStarContactor = true;
		}
		else
		{
			isStarContactor = false;
		}

		if (isStarContactor)
		{
			return false;
		}

		return IsDalrilinCircuitBreakerOrContactorMlfbChangeInRelevantPostions(initialMlfb, mlfb);
	}

	private static bool ShouldInvalidate3RVCircuitBreaker(IReadOnlyDevice articleDevice, string mlfb, string initialMlfb)
	{
		if (TryCheckAgainstSavedInformation(articleDevice, mlfb, out var isMatch))
		{
			return !isMatch;
		}

		return IsDalrilinCircuitBreakerOrContactorMlfbChangeInRelevantPostions(initialMlfb, mlfb);
	}

	/// <summary>
	/// A change counts only when both the full Mlfbs and the prefixes MaxSubString(0, 12) returns
	/// differ, ignoring case. When those prefixes are the first 12 characters, "3RT2026-1BB40"
	/// against "3RT2026-1BB44" counts as no change. A null initial Mlfb always counts as a change.
	/// </summary>
	private static bool IsDalrilinCircuitBreakerOrContactorMlfbChangeInRelevantPostions(string initialMlfb, string actualMlfb)
	{
		return !string.Equals(initialMlfb, actualMlfb, StringComparison.OrdinalIgnoreCase)
			&& !string.Equals(initialMlfb?.MaxSubString(0, 12), actualMlfb.MaxSubString(0, 12), StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// The regex wins when present and valid; the saved Mlfb list is consulted only when there is
	/// no regex or matching it threw.
	/// </summary>
	private static bool TryCheckAgainstSavedInformation(IReadOnlyDevice articleDevice, string mlfb, out bool isMatch)
	{
		if (TryMatchMlfbValidationRegex(articleDevice, mlfb, out isMatch))
		{
			return true;
		}

		if (TryFindInSavedMlfbResults(articleDevice, mlfb, out isMatch))
		{
			return true;
		}

		isMatch = false;
		return false;
	}

	private static bool TryFindInSavedMlfbResults(IReadOnlyDevice articleDevice, string mlfb, out bool wasIncluded)
	{
		var savedMlfbs = articleDevice.GetProperty(Constants.MlfbResults);
		if (savedMlfbs == null)
		{
			wasIncluded = false;
			return false;
		}

		// Entries are split on ';' with empty ones dropped and compared ignoring case, so "A;B;"
		// contains "b".
		var savedMlfbResults = savedMlfbs.Split(';', StringSplitOptions.RemoveEmptyEntries);
		wasIncluded = savedMlfbResults.Contains(mlfb, StringComparer.OrdinalIgnoreCase);

		return true;
	}

	/// <summary>
	/// A pattern that fails when matching is logged and treated like a missing regex, so the caller
	/// falls back to the saved Mlfb list.
	/// </summary>
	private static bool TryMatchMlfbValidationRegex(IReadOnlyPropertyContainer articleDevice, string mlfb, out bool isMatch)
	{
		var regex = articleDevice.GetProperty(Constants.MlfbValidationRegexKey);
		if (regex != null)
		{
			try
			{
				isMatch = Regex.IsMatch(mlfb, regex, m_RegexOptions);
				return true;
			}
			catch (Exception ex)
			{
				CPDLogger.Error(ex, $"Error matching mlfb to regex (mlfb: {mlfb}, regex: {regex}", writeToTrace: true);
			}
		}

		isMatch = false;
		return false;
	}
}
