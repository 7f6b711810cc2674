/*
 * Adds mounting-kit accessories to reversing feeders and removes them again. Matching rows come
 * from a semicolon-separated resource table that is parsed lazily, once per instance.
 * CreateAccessories clears old containers, checks that the feeder qualifies and looks up a row by
 * the contactor and circuit-breaker order numbers. It then puts the mounting kit on the feeder's
 * accessories device and the link module (plus its optional accessory) on the circuit breaker. The
 * query methods locate the same devices and the mounting-kit container to report conflicts, linked
 * devices and existing articles.
 */
using System.Globalization;
using System.Text.RegularExpressions;

using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories.Resources;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories;

public class MountingKitCreator : IAccessoryCreator
{
    /// <summary>
    /// Both environments are handed only to DeviceWithRole.GetDevicesWithRoles, which assigns roles
    /// to the feeder's devices.
    /// </summary>
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
    private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;
    public AccessoryType AccessoryType => AccessoryType.MountingKit;

    /// <summary>
    /// The table is parsed on the first access to Value and reused afterwards; every lookup in
    /// FindMountingKitAssociation reads it.
    /// </summary>
    private readonly Lazy<IReadOnlyList<MountingKitAssociation>> m_MountingKitAssociations =
        new(ReadAssociationTable);

    public MountingKitCreator(ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec,
        ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl)
    {
        m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
        m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
    }


    /// <summary>
    /// Builds the accessory articles for one feeder and reports whether they may clash with
    /// accessories already attached to the contactors or circuit breaker.
    /// </summary>
    public AccessoryCreationResult CreateAccessories(IFeederCommon feeder, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);

        IGroup loadFeederGroup = graph.GetWriter(feeder.LoadFeederGroup);
        IReadOnlyList<DeviceWithRole> devicesWithRoles =
            DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec!, m_MainCircuitEnvironmentUl!);

        IDevice? circuitBreaker = devicesWithRoles.Where(d => d.Role == FeederRole.ShortCircuitProtection).Select(d => d.Device)
            .FirstOrDefault();

        if (circuitBreaker != null)
        {
            // The breaker's CPD accessories container is removed before any early return, so a
            // rerun on a feeder that no longer qualifies drops the old link module too.
            circuitBreaker.RemoveArticleContainer(Constants.CpdAccessoriesContainerKey);
        }

        IDevice? accessoriesDevice = loadFeederGroup.GetDevices().FirstOrDefault(AccessoriesDeviceType.IsAccessoriesDeviceType);

        if (accessoriesDevice == null || circuitBreaker == null)
        {
            // Without both an accessories device and a short-circuit protection device there is
            // nowhere to place the two article groups.
            return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
        }

        // Clear existing MountingKit container
        accessoriesDevice.RemoveArticleContainer(Constants.MountingKitContainerKey);

        // Stale mounting-kit articles are already cleared at this point, so a feeder that stopped
        // qualifying ends up with no kit.
        if (!AreAccessoriesPossibleInternal(feeder))
        {
            return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
        }

        // From here the containers exist even when no table row matches below; in that case they
        // stay empty and NothingCreated is returned.
        IArticleContainer mountingKitContainer = accessoriesDevice.CreateContainer(Constants.MountingKitContainerKey);
        IArticleContainer cpdAccessoriesContainer =
            circuitBreaker.CreateContainer(Constants.CpdAccessoriesContainerKey);

        IEnumerable<IDevice> contactorDevices = devicesWithRoles.Where(DeviceWithRole.IsContactor).Select(d => d.Device);
        // Gathered before the new articles are added, so an MLFB that is already present is not
        // created a second time.
        List<IArticle> nonCpdAccessories = GetNonCpdAccessories(feeder, circuitBreaker, contactorDevices);

        MountingKitAssociation? mountingKitAssociation = FindMountingKitAssociation(feeder);

        if (mountingKitAssociation != null)
        {
            string mountingKitMlfb = mountingKitAssociation.MountingKit;
            string linkModuleMlfb = mountingKitAssociation.LinkModule;

            List<IArticle> createdArticles = new();

            if (!nonCpdAccessories.Any(article => article.Mlfb == mountingKitMlfb))
            {
                IArticle mountingKit = mountingKitContainer.CreateArticle(mountingKitMlfb);
                // The flag marks the article as one added by this creator.
                mountingKit.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
                createdArticles.Add(mountingKit);
            }

            if (!nonCpdAccessories.Any(article => article.Mlfb == linkModuleMlfb))
            {
                IArticle linkModule = cpdAccessoriesContainer.CreateArticle(linkModuleMlfb);
                linkModule.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
                createdArticles.Add(linkModule);
            }

            // Unlike the kit and link module, the optional link-module accessory is added without
            // checking for an existing article with the same MLFB.
            if (!string.IsNullOrEmpty(mountingKitAssociation.LinkModuleAccessory))
            {
                IArticle accessoryOfLinkModule =
                    cpdAccessoriesContainer.CreateArticle(mountingKitAssociation.LinkModuleAccessory);
                accessoryOfLinkModule.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
                createdArticles.Add(accessoryOfLinkModule);
            }

            // For example, if the contactors carry articles A and K and the kit K was therefore
            // skipped, A is not among the created MLFBs, so the result is a possible conflict.
            bool anyNonCpdAccessoryNotCpdAccessory = nonCpdAccessories.Any(article =>
                !createdArticles.Select(a => a.Mlfb).Contains(article.Mlfb));

            return anyNonCpdAccessoryNotCpdAccessory
                ? new AccessoryCreationResult(AccessoryCreationStatus.AccessoryCreatedWithPossibleConflict,
                    createdArticles)
                : new AccessoryCreationResult(AccessoryCreationStatus.AccessoryCreated, createdArticles);
        }

        return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
    }

    /// <summary>
    /// Reports a conflict only when mounting-kit articles already exist and at least one other
    /// accessory sits on the circuit breaker or a contactor; cb may be null, which
    /// GetNonCpdAccessories filters out.
    /// </summary>
    public bool HasAccessoriesConflict(IFeederCommon feeder, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);

        IGroup loadFeederGroup = graph.GetWriter(feeder.LoadFeederGroup);

        IReadOnlyList<DeviceWithRole> devicesWithRoles =
            DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec!, m_MainCircuitEnvironmentUl!);

        IDevice? cb = devicesWithRoles.Where(d => d.Role == FeederRole.ShortCircuitProtection).Select(d => d.Device)
            .FirstOrDefault();
        IEnumerable<IDevice> contactors = devicesWithRoles.Where(DeviceWithRole.IsContactor).Select(d => d.Device);

        List<IArticle> nonCpdAccessories = GetNonCpdAccessories(feeder, cb, contactors);

        if (GetArticles(loadFeederGroup).Any() && nonCpdAccessories.Any())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the articles in the mounting-kit container, or an empty sequence when the group, the
    /// accessories device or the container is missing.
    /// </summary>
    public IEnumerable<IReadOnlyArticle> GetArticles(IReadOnlyGroup loadFeederGroup)
    {
        IReadOnlyDevice? accessoriesDevice = loadFeederGroup?.GetDevices().FirstOrDefault(AccessoriesDeviceType.IsAccessoriesDeviceType);
        if (accessoriesDevice != null)
        {
            IEnumerable<IReadOnlyArticle>? articles =
                accessoriesDevice.GetArticleContainer(Constants.MountingKitContainerKey)?.GetArticles();
            return articles ?? Enumerable.Empty<IReadOnlyArticle>();
        }

        return Enumerable.Empty<IReadOnlyArticle>();
    }

    public IEnumerable<string> GetArticleMlfbs(IReadOnlyGroup loadFeederGroup)
    {
        return GetArticles(loadFeederGroup).Select(article => article.Mlfb);
    }

    /// <summary>
    /// Only the mounting-kit container is removed here; the breaker's CPD accessories container is
    /// left untouched.
    /// </summary>
    public void DeleteAccessories(IFeederCommon feeder, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);

        IGroup loadFeederGroup = graph.GetWriter(feeder.LoadFeederGroup);
        IDevice? accessoriesDevice =
            loadFeederGroup?.GetDevices().FirstOrDefault(AccessoriesDeviceType.IsAccessoriesDeviceType);

        accessoriesDevice?.RemoveArticleContainer(Constants.MountingKitContainerKey);
    }

    /// <summary>
    /// True only when the feeder passes the structural checks and a table row matches within its
    /// current limit.
    /// </summary>
    public bool AreAccessoriesPossible(IFeederCommon feeder)
    {
        ArgumentValidator.AssertNotNull(() => feeder);

        if (!AreAccessoriesPossibleInternal(feeder))
        {
            return false;
        }

        if (FindMountingKitAssociation(feeder) == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Mounting kits rule out bus-bar adapters; any other type, including another mounting kit,
    /// counts as compatible.
    /// </summary>
    public bool AreAccessoriesCompatibleWith(IFeederCommon feeder, AccessoryType accessoryTypeToTest)
    {
        switch (accessoryTypeToTest)
        {
            case AccessoryType.MountingKit:
                return true;
            case AccessoryType.BusBarAdapter:
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// A device counts as connected only while mounting-kit articles exist and the device's Id
    /// equals that of the short-circuit protection device or of one of the contactors.
    /// </summary>
    public bool IsDeviceConnectedToAccessory(IFeederCommon feeder, IReadOnlyDevice device, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => device);
        ArgumentValidator.AssertNotNull(() => graph);

        var loadFeederGroup = graph.GetWriter(feeder.LoadFeederGroup);

        if (loadFeederGroup == null || GetArticleMlfbs(loadFeederGroup).IsEmpty())
        {
            return false;
        }

        IReadOnlyList<DeviceWithRole> devicesWithRoles =
            DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec!, m_MainCircuitEnvironmentUl!);

        IDevice? cb = devicesWithRoles.Where(d => d.Role == FeederRole.ShortCircuitProtection).Select(d => d.Device)
            .FirstOrDefault();
        var contactors = devicesWithRoles.Where(DeviceWithRole.IsContactor).Select(d => d.Device);

        return cb?.Id == device.Id || contactors.Any(c => c?.Id == device.Id);
    }

    /// <summary>
    /// A row is searched only for exactly two switching devices; the first is treated as the main
    /// contactor. The first table row whose contactor and breaker patterns both match wins.
    /// </summary>
    private MountingKitAssociation? FindMountingKitAssociation(IFeederCommon feeder)
    {
        var numberOfContactors = feeder.SwitchingDevices.Count();
        MountingKitAssociation? mountingKitAssociation = null;
        if (numberOfContactors == 2)
        {
            var mainContactor = feeder.SwitchingDevices.FirstOrDefault();
            var circuitBreaker = feeder.ShortCircuitProtectionDevice;
            if (circuitBreaker?.OrderNumber == null || mainContactor?.OrderNumber == null)
            {
                return null;
            }

            mountingKitAssociation = m_MountingKitAssociations.Value
                .Where(association =>
                    MatchesMlfb(mainContactor.OrderNumber, association.Contactor) &&
                    MatchesMlfb(circuitBreaker.OrderNumber, association.CircuitBreaker))
                .FirstOrDefault();
        }

        // A null association passes through here unchanged, because TryParse fails on null.
        return ViolatesMaxCurrentConstraint(feeder, mountingKitAssociation)
            ? null
            : mountingKitAssociation;
    }

    /// <summary>
    /// Requires a reversing start, no short-circuit limiter, one of three protection types and a
    /// short-circuit protection device.
    /// </summary>
    private static bool AreAccessoriesPossibleInternal(IFeederCommon feeder)
    {
        if (feeder.StartType != StartType.Reversing)
        {
            return false;
        }

        if (feeder.ShortCircuitLimiterDevice != null)
        {
            return false;
        }

        if (feeder.ProtectionType is not (ProtectionType.Fuseless or ProtectionType.MotorProtectiveCircuitBreaker or ProtectionType.CircuitBreakerAndOverloadRelay))
        {
            return false;
        }

        if (feeder.ShortCircuitProtectionDevice == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Collects the distinct articles on the contactors and the breaker, minus any whose MLFB
    /// equals the order number of the feeder's protection device or switching devices; those count
    /// as the devices themselves.
    /// </summary>
    private static List<IArticle> GetNonCpdAccessories(IFeederCommon feeder, IDevice? circuitBreaker,
        IEnumerable<IDevice?> contactors)
    {
        return contactors
            .Concat([circuitBreaker])
            .Where(device => device != null)
            .SelectMany(d => d!.GetArticles())
            .Distinct()
            .Where(article => feeder.ShortCircuitProtectionDevice?.OrderNumber != article.Mlfb &&
                              feeder.SwitchingDevices.All(contactor => contactor?.OrderNumber != article.Mlfb))
            .ToList();
    }

    /// <summary>
    /// An empty or non-numeric MaxCurrent means no limit. With MaxCurrent "12.5" a load of 15
    /// violates it, while a load of 12.5 does not.
    /// </summary>
    private static bool ViolatesMaxCurrentConstraint(IFeederCommon feeder,
        MountingKitAssociation? mountingKitAssociation)
    {
        return double.TryParse(mountingKitAssociation?.MaxCurrent, CultureInfo.InvariantCulture, out var maxCurrent) &&
               feeder.LoadCurrent > maxCurrent;
    }

    /// <summary>
    /// Table cells are regular expressions. Regex.IsMatch looks for a match anywhere in the string
    /// unless the pattern is anchored, and a blank cell never matches.
    /// </summary>
    private static bool MatchesMlfb(string mlfb, string regexPattern) =>
        !string.IsNullOrWhiteSpace(regexPattern) && Regex.IsMatch(mlfb, regexPattern);

    private static IReadOnlyList<MountingKitAssociation> ReadAssociationTable()
    {
        List<MountingKitAssociation> associations = new();

        // The first line is a header and is skipped.
        var lines = AccessoriesResources.ReadResourceFile(AccessoriesResources.MountingKitAssociationTableResourcePath)
            .Skip(1);

        foreach (var line in lines)
        {
            var parts = line.Split(';');

            // Only columns 3 to 8 are read. A line with fewer than nine fields throws
            // IndexOutOfRangeException, which surfaces on the first access to the lazy table.
            var association =
                new MountingKitAssociation
                {
                    CircuitBreaker = parts[3],
                    Contactor = parts[4],
                    MountingKit = parts[5],
                    LinkModule = parts[6],
                    LinkModuleAccessory = parts[7],
                    MaxCurrent = parts[8]
                };
            associations.Add(association);
        }

        return associations;
    }
}
