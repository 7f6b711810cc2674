/*
 * Creates, reads back and deletes bus bar adapter accessories for IEC load feeders. Each feeder is
 * matched to a row of a semicolon-separated association table, using the order numbers of its
 * contactor and circuit breaker, its start type and its load current. CreateAccessories first
 * removes and then recreates three article containers: two on the short-circuit protection device
 * and one on the accessories-type device of the feeder group. It then fills them from the matching
 * row, skipping parts already attached to the devices. GetArticles reads back only the bus bar
 * adapter container, and the conflict and connection queries use that result as their "accessories
 * exist" test.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories.Resources;
using static Siemens.Dalrilin.CPD.Product.Objects.Accessories.Resources.AccessoriesResources;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.Creators;

/// <summary>
/// The injected environment resolves feeder devices by role. It is used both for device lookup
/// during creation and for finding the short-circuit protection device in a group's first subgroup.
/// </summary>
public class BusBarAdapterCreator(ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec) : IAccessoryCreator
{
    /// <summary>
    /// Parsed from the embedded resource each time an instance is constructed. Each data row
    /// becomes one association, and row order later decides which association wins when several
    /// match.
    /// </summary>
    private readonly IReadOnlyList<BusBarAdapterAssociation> m_BusBarAdapterAssociatons = ReadAssociationTable();
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;

    /// <inheritdoc/>
    public CPD.Common.Enums.AccessoryType AccessoryType { get; } = CPD.Common.Enums.AccessoryType.BusBarAdapter;

    /// <inheritdoc/>
    public AccessoryCreationResult CreateAccessories(IFeederCommon feeder, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);

        IGroup feederGroup = graph.GetWriter(feeder.LoadFeederGroup);
        IReadOnlyList<DeviceWithRole> devicesWithRoles = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec);

        IDevice circuitBreaker = devicesWithRoles
            .Where(d => d.Role == FeederRole.ShortCircuitProtection)
            .Select(d => d.Device)
            .FirstOrDefault();
        // The first device in the feeder group that passes the accessories device type check. It
        // is used as the link module device and is the owner of the mounting kit container.
        IDevice linkModuleDevice = feederGroup.GetDevices().FirstOrDefault(AccessoriesDeviceType.IsAccessoriesDeviceType);

        // Nothing is touched unless both devices exist and the feeder passes the standard, start
        // type, limiter and protection type checks.
        if (linkModuleDevice == null || circuitBreaker == null || !AreAccessoriesPossibleInternal(feeder))
        {
            return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
        }

        // Removing before creating makes every call start from empty containers, so repeated calls
        // replace earlier results instead of adding duplicates.
        circuitBreaker.RemoveArticleContainer(Constants.BusBarAdapterContainerKey);
        linkModuleDevice.RemoveArticleContainer(Constants.MountingKitContainerKey);
        circuitBreaker.RemoveArticleContainer(Constants.CpdAccessoriesContainerKey);
        IArticleContainer busBarAdapterContainer = circuitBreaker.CreateContainer(Constants.BusBarAdapterContainerKey);
        IArticleContainer mountingKitContainer = linkModuleDevice.CreateContainer(Constants.MountingKitContainerKey);
        IArticleContainer cpdAccessoriesContainer = circuitBreaker.CreateContainer(Constants.CpdAccessoriesContainerKey);
        IEnumerable<IDevice> contactors = devicesWithRoles.Where(DeviceWithRole.IsContactor).Select(d => d.Device);
        // Collects the accessories already on the contactors and breaker, then drops those in the
        // bus bar adapter slot. RemoveAccessoriesOnBusBarAdapterSlot also detaches those articles
        // from the breaker as a side effect. The first list is materialised before the removal
        // runs, so Except still sees the removed articles and excludes them.
        List<IArticle> nonCpdAccessories =
            GetNonCpdAccessories(feeder, circuitBreaker, contactors).Except(
                RemoveAccessoriesOnBusBarAdapterSlot(circuitBreaker)).ToList();

        if (FindBusBarAdapterAssociation(feeder) is BusBarAdapterAssociation busBarAdapterAssociation)
        {
            List<IReadOnlyArticle> createdArticles = [];
            var articleContainerList = new Dictionary<string, IArticleContainer>
            {
                [Constants.BusBarAdapterContainerKey] = busBarAdapterContainer,
                [Constants.MountingKitContainerKey] = mountingKitContainer,
                [Constants.CpdAccessoriesContainerKey] = cpdAccessoriesContainer
            };
            createdArticles = AddBusBarAndItsAccessories(busBarAdapterAssociation, articleContainerList, nonCpdAccessories);

            // If any remaining accessory has an MLFB missing from the created list, the result is
            // flagged as a possible conflict. An empty accessory list always yields
            // AccessoryCreated.
            return nonCpdAccessories.Any(article => !createdArticles.Select(a => a.Mlfb).Contains(article.Mlfb))
                ? new AccessoryCreationResult(
                    AccessoryCreationStatus.AccessoryCreatedWithPossibleConflict,
                    createdArticles)
                : new AccessoryCreationResult(AccessoryCreationStatus.AccessoryCreated, createdArticles);
        }

        // At this point the containers have already been recreated empty and the old slot articles
        // removed, even though nothing is reported as created.
        return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
    }

    /// <inheritdoc/>
    public bool AreAccessoriesCompatibleWith(IFeederCommon feeder, CPD.Common.Enums.AccessoryType accessoryTypeToTest)
    {
        // Returns true for every feeder and accessory type.
        return true;
    }

    /// <inheritdoc/>
    public bool AreAccessoriesPossible(IFeederCommon feeder)
    {
        ArgumentValidator.AssertNotNull(() => feeder);

        if (!AreAccessoriesPossibleInternal(feeder))
        {
            return false;
        }

        // A feeder that passes the basic checks still fails when no table row matches it or its
        // load current exceeds the row's limit.
        if (FindBusBarAdapterAssociation(feeder) == null)
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc/>
    public void DeleteAccessories(IFeederCommon feeder, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);
        IGroup feederGroup = graph.GetWriter(feeder.LoadFeederGroup);
        // Requires at least one subgroup, because First throws on an empty sequence. The
        // protection device is searched only in that first subgroup.
        IGroup subGroup = feederGroup!.GetGroups().First();
        if (m_MainCircuitEnvironmentIec.GetFeederDevices(subGroup, FeederRole.ShortCircuitProtection)
                .FirstOrDefault() is IReadOnlyDevice shortCircuitProtectionDevice)
        {
            IDevice shortCircuitProtectionDeviceWriter = graph.GetWriter(shortCircuitProtectionDevice);

            shortCircuitProtectionDeviceWriter.RemoveArticleContainer(Constants.BusBarAdapterContainerKey);
            shortCircuitProtectionDeviceWriter.RemoveArticleContainer(Constants.CpdAccessoriesContainerKey);
        }

        // The mounting kit container is removed whether or not a protection device was found.
        IDevice linkModuleDevice = feederGroup?.GetDevices().FirstOrDefault(AccessoriesDeviceType.IsAccessoriesDeviceType);

        linkModuleDevice?.RemoveArticleContainer(Constants.MountingKitContainerKey);
    }

    /// <inheritdoc />
    public IEnumerable<string> GetArticleMlfbs(IReadOnlyGroup loadFeederGroup)
    {
        return GetArticles(loadFeederGroup).Select(article => article.Mlfb);
    }

    /// <inheritdoc/>
    public IEnumerable<IReadOnlyArticle> GetArticles(IReadOnlyGroup loadFeederGroup)
    {
        ArgumentValidator.AssertNotNull(() => loadFeederGroup);
        IReadOnlyGroup subGroup = loadFeederGroup!.GetGroups().First();

        if (m_MainCircuitEnvironmentIec.GetFeederDevices(subGroup, FeederRole.ShortCircuitProtection)
                .FirstOrDefault() is IReadOnlyDevice shortCircuitProtectionDevice)
        {
            // Only the bus bar adapter container is read, so link module, spacer disc and mounting
            // kit articles are not returned. A missing container yields an empty sequence.
            IEnumerable<IReadOnlyArticle> articles =
                shortCircuitProtectionDevice?.GetArticleContainer(Constants.BusBarAdapterContainerKey)?.GetArticles();
            return articles ?? [];
        }

        return [];
    }

    /// <inheritdoc/>
    public bool HasAccessoriesConflict(IFeederCommon feeder, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);

        IGroup feederGroup = graph.GetWriter(feeder.LoadFeederGroup);
        IReadOnlyList<DeviceWithRole> devicesWithRoles = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec);
        IDevice circuitBreaker = devicesWithRoles
            .Where(d => d.Role == FeederRole.ShortCircuitProtection)
            .Select(d => d.Device)
            .FirstOrDefault();
        IEnumerable<IDevice> contactors = devicesWithRoles.Where(DeviceWithRole.IsContactor).Select(d => d.Device);
        // Articles in the bus bar adapter slot are the ones this creator placed, so they are not
        // counted as competing accessories.
        IEnumerable<IArticle> nonCpdAccessories = GetNonCpdAccessories(feeder, circuitBreaker, contactors)
            .Where(article => article.GetProperty(AccessorySlots.Slot) != AccessorySlots.BusBarAdapterSlot);

        // A conflict needs both this creator's articles and at least one other accessory on the
        // breaker or contactors.
        return GetArticles(feederGroup).Any() && nonCpdAccessories.Any();
    }

    /// <inheritdoc />
    public bool IsDeviceConnectedToAccessory(IFeederCommon feeder, IReadOnlyDevice device, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => device);
        ArgumentValidator.AssertNotNull(() => graph);
        IGroup feederGroup = graph.GetWriter(feeder.LoadFeederGroup);

        // Devices count as connected only while bus bar adapter articles exist for the feeder.
        if (feederGroup == null || !GetArticles(feederGroup).Any())
        {
            return false;
        }

        IReadOnlyList<DeviceWithRole> devicesWithRoles = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec);
        IDevice circuitBreaker = devicesWithRoles
            .Where(d => d.Role == FeederRole.ShortCircuitProtection)
            .Select(d => d.Device)
            .FirstOrDefault();
        IEnumerable<IDevice> contactors = devicesWithRoles.Where(DeviceWithRole.IsContactor).Select(d => d.Device);

        // Compared by Id. The null-conditional operators let a missing breaker or a null contactor
        // entry simply fail to match.
        return circuitBreaker?.Id == device.Id || contactors.Any(c => c?.Id == device.Id);
    }

    private static IReadOnlyList<BusBarAdapterAssociation> ReadAssociationTable()
    {
        List<BusBarAdapterAssociation> associations = [];
        // The first line is a header and is skipped. Each row needs at least 15 fields; fields 1,
        // 2 and 13 are never read.
        IEnumerable<string> rows = AccessoriesResources.ReadResourceFile(BuBarAdapterTableResourcePath).Skip(1);

        foreach (string row in rows)
        {
            string[] values = row.Split(';');

            var association = new BusBarAdapterAssociation
            {
                StartType = ParseStartType(values[0]),
                CircuitBreaker = values[3],
                Contactor = values[4],
                BusBarAdapter = values[5],
                DeviceHolder = values[6],
                CompleteKit = values[7],
                MountingKit = values[8],
                MechanicalInterlocking = values[9],
                LinkModule = values[10],
                SpacerDisc = values[11],
                SideModule = values[12],
                MaxCurrent = values[14]
            };

            associations.Add(association);
        }

        return associations;
    }

    private static StartType ParseStartType(string startTypeString)
    {
        // Any value other than "direct", ignoring case and including an empty field, maps to
        // StarDelta.
        return string.Equals(startTypeString, "direct", StringComparison.OrdinalIgnoreCase)
            ? StartType.Direct
            : StartType.StarDelta;
    }

    private static List<IReadOnlyArticle> AddBusBarAndItsAccessories(BusBarAdapterAssociation busBarAdapterAssociation,
        Dictionary<string, IArticleContainer> articleContainerList, IEnumerable<IArticle> existingAccessories)
    {
        // An empty BusBarAdapter field falls back to the CompleteKit MLFB.
        string busBarAdapterMlfb = string.IsNullOrEmpty(busBarAdapterAssociation.BusBarAdapter)
            ? busBarAdapterAssociation.CompleteKit
            : busBarAdapterAssociation.BusBarAdapter;
        string linkModuleMlfb = busBarAdapterAssociation.LinkModule;
        string mountingKitMlfb = busBarAdapterAssociation.MountingKit;
        IArticleContainer busBarAdapterContainer = articleContainerList[Constants.BusBarAdapterContainerKey];
        IArticleContainer cpdAccessoriesContainer = articleContainerList[Constants.CpdAccessoriesContainerKey];
        IArticleContainer mountingKitContainer = articleContainerList[Constants.MountingKitContainerKey];
        List<IReadOnlyArticle> createdArticles = [];

        // Skipped when an existing accessory already has this MLFB. Only this article gets the
        // slot and group properties that the slot removal and conflict check filter on.
        if (existingAccessories.All(article => article.Mlfb != busBarAdapterMlfb))
        {
            IArticle busBarAdapterArticle = busBarAdapterContainer.CreateArticle(busBarAdapterMlfb);
            // The container key is reused here as a property name with the value "true" to mark
            // articles created by this creator.
            busBarAdapterArticle.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
            busBarAdapterArticle.SetProperty(AccessorySlots.Slot, AccessorySlots.BusBarAdapterSlot);
            busBarAdapterArticle.SetProperty(AccessoryGroups.AccessoryGroup, AccessoryGroups.BusBarAdapter);
            createdArticles.Add(busBarAdapterArticle);
        }

        if (!string.IsNullOrEmpty(linkModuleMlfb) &&
            existingAccessories.All(article => article.Mlfb != linkModuleMlfb))
        {
            IArticle linkModuleArticle = cpdAccessoriesContainer.CreateArticle(linkModuleMlfb);
            linkModuleArticle.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
            createdArticles.Add(linkModuleArticle);
        }

        // Unlike the adapter, link module and mounting kit, the spacer disc is added without
        // checking existing accessories.
        if (!string.IsNullOrEmpty(busBarAdapterAssociation.SpacerDisc))
        {
            IArticle spacerDiscArticle = cpdAccessoriesContainer.CreateArticle(busBarAdapterAssociation.SpacerDisc);
            spacerDiscArticle.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
            createdArticles.Add(spacerDiscArticle);
        }

        if (!string.IsNullOrEmpty(mountingKitMlfb) &&
            existingAccessories.All(article => article.Mlfb != mountingKitMlfb))
        {
            IArticle mountingKitArticle = mountingKitContainer.CreateArticle(mountingKitMlfb);
            mountingKitArticle.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
            createdArticles.Add(mountingKitArticle);
        }

        // Device holder, mechanical interlocking and side module all go into the bus bar adapter
        // container. Empty fields are skipped and none are checked against existing accessories.
        List<string> additionalAccessories = [];
        additionalAccessories.Add(busBarAdapterAssociation.DeviceHolder);
        additionalAccessories.Add(busBarAdapterAssociation.MechanicalInterlocking);
        additionalAccessories.Add(busBarAdapterAssociation.SideModule);

        foreach (string mlfb in additionalAccessories)
        {
            if (!string.IsNullOrEmpty(mlfb))
            {
                IArticle additionalArticle = busBarAdapterContainer.CreateArticle(mlfb);
                additionalArticle.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
                createdArticles.Add(additionalArticle);
            }
        }

        return createdArticles;
    }

    private BusBarAdapterAssociation FindBusBarAdapterAssociation(IFeederCommon feeder)
    {
        // The first switching device is treated as the main contactor that is matched against the
        // table.
        ICpdFeederDeviceProperties mainContactor = feeder.SwitchingDevices.FirstOrDefault();
        ICpdFeederDeviceProperties circuitBreaker = feeder.ShortCircuitProtectionDevice;
        double current = feeder.LoadCurrent;

        // Without both order numbers no row can match, so null is returned before the table is
        // searched.
        if (circuitBreaker?.OrderNumber == null || mainContactor?.OrderNumber == null)
        {
            return null;
        }

        // The table's contactor and breaker fields are regex patterns, and an unanchored pattern
        // matches anywhere in the order number. Only the first row meeting all three conditions is
        // taken.
        BusBarAdapterAssociation busBarAdapterAssociation = m_BusBarAdapterAssociatons.Where(association =>
                MatchesMlfb(mainContactor.OrderNumber, association.Contactor) &&
                MatchesMlfb(circuitBreaker.OrderNumber, association.CircuitBreaker) &&
                feeder.StartType == association.StartType).FirstOrDefault();
        // Only that first match is tested against the current limit, and later rows are not tried.
        // For example, MaxCurrent "32" with a load of 40 returns null, while a load of exactly 32
        // keeps the row.
        return ViolatesMaxCurrentConstraint(current, busBarAdapterAssociation) ? null : busBarAdapterAssociation;
    }

    private static bool ViolatesMaxCurrentConstraint(double current, BusBarAdapterAssociation linkModulesAssociation)
    {
        // MaxCurrent is parsed with the invariant culture. An empty or unparseable value, or a
        // null association, means no limit applies.
        if (double.TryParse(linkModulesAssociation?.MaxCurrent, CultureInfo.InvariantCulture, out double maxCurrent) && current > maxCurrent)
        {
            return true;
        }

        return false;
    }

    private static bool AreAccessoriesPossibleInternal(IFeederCommon feeder)
    {
        // True only for Direct and StarDelta; every other start type disables these accessories.
        bool isNotStarConvertedToDeltaStartingFeeder = feeder.StartType == StartType.Direct || feeder.StartType == StartType.StarDelta;

        // Also requires the IEC standard, no short-circuit limiter, and one of three protection
        // types.
        return feeder.Standard == ElectricalStandard.Iec && isNotStarConvertedToDeltaStartingFeeder &&
               feeder.ShortCircuitLimiterDevice == null &&
               feeder.ProtectionType is ProtectionType.Fuseless or ProtectionType.MotorProtectiveCircuitBreaker or ProtectionType.CircuitBreakerAndOverloadRelay;
    }

    private static IEnumerable<IArticle> GetNonCpdAccessories(IFeederCommon feeder, IDevice circuitBreaker, IEnumerable<IDevice> contactors)
    {
        // Null devices are dropped, shared articles are deduplicated, and articles whose MLFB
        // equals the feeder's breaker or any switching device order number are excluded. This
        // keeps the main devices' own articles from counting as accessories. ToList takes a
        // snapshot so later removals from the breaker do not change the result.
        return contactors.Concat([circuitBreaker]).Where(device => device != null).SelectMany(d => d.GetArticles())
            .Distinct().Where(
                article => feeder.ShortCircuitProtectionDevice?.OrderNumber != article.Mlfb &&
                           feeder.SwitchingDevices.All(contactor => contactor?.OrderNumber != article.Mlfb)).ToList();
    }

    private static IEnumerable<IArticle> RemoveAccessoriesOnBusBarAdapterSlot(IDevice circuitBreaker)
    {
        if (circuitBreaker == null)
        {
            return [];
        }

        // ToArray materialises the selection before Remove, so the breaker's articles are not
        // enumerated while they are being changed. The returned array still lists the removed
        // articles.
        var articles = circuitBreaker.GetArticles().Where(a => a.GetProperty(AccessorySlots.Slot) == AccessorySlots.BusBarAdapterSlot).ToArray();

        circuitBreaker.Remove(articles);

        return articles;
    }

    private static bool MatchesMlfb(string mlfb, string regexPattern)
    {
        // A blank or whitespace pattern never matches. Otherwise the order number is searched with
        // the pattern.
        return !string.IsNullOrWhiteSpace(regexPattern) && Regex.IsMatch(mlfb, regexPattern);
    }
}
