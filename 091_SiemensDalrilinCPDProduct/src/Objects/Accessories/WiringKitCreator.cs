/*
 * Adds wiring kit articles to a load feeder's accessories device for reversing and star-delta
 * feeders. The switching devices' order numbers are matched against regex patterns from an
 * embedded table, and the first matching row names the kit and its extra parts. CreateAccessories
 * rebuilds the kit container on every call. The other methods read that container or the
 * contactors to report conflicts, compatibility with other accessory types, and which devices the
 * kit is tied to. An article on a contactor whose number matches no switching device counts as a
 * non-Cpd accessory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories.Resources;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public class WiringKitCreator : IAccessoryCreator {
    private const int m_ReversingStarterContactorCount = 2;

    private const int m_StarDeltaStaterContactorCount = 3;

    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;

    private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;

    /// <summary>
    /// The table is parsed on first access to Value and then reused. The field is per instance, so
    /// each creator parses it once. The default Lazy mode lets only one thread run the parse.
    /// </summary>
    private readonly Lazy<IReadOnlyList<WiringKitAssociation>> m_WiringKitAssociations = new Lazy<IReadOnlyList<WiringKitAssociation>>(ReadAssociationTable);

    public AccessoryType AccessoryType => AccessoryType.WiringKit;

    public WiringKitCreator(ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec, ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl) {
        m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
        m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
    }

    /// <summary>
    /// Returns NothingCreated when the group has no accessories device, when the start type is
    /// unsupported, or when no table row matches. The old kit container is removed before the start
    /// type check, so a feeder switched to an unsupported type loses its kits. A new container,
    /// possibly left empty, is created before matching.
    /// </summary>
    public AccessoryCreationResult CreateAccessories(IFeederCommon feeder, IGraph graph) {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);
        IDevice accessoriesDevice = graph.GetWriter(feeder.LoadFeederGroup).GetDevices().FirstOrDefault((IDevice x) => AccessoriesDeviceType.IsAccessoriesDeviceType(x));
        if (accessoriesDevice == null) {
            return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
        }
        accessoriesDevice.RemoveArticleContainer(Constants.WiringKitsAccessoryContainerKey);
        if (!IsSupportedStartType(feeder.StartType)) {
            return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
        }
        IArticleContainer newContainer = accessoriesDevice.CreateContainer(Constants.WiringKitsAccessoryContainerKey);
        IEnumerable<IDevice> devices = from d in DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, m_MainCircuitEnvironmentUl)
            where DeviceWithRole.IsContactor(d)
            select d.Device;
        // Collects articles on the contactors that are not the contactors themselves. For example,
        // with switching order numbers A and B, a contactor holding A and X yields only X.
        List<IArticle> existingNonCpdAccessories = GetNonCpdAccessories(feeder, devices);
        WiringKitAssociation association = FindWiringKitAssociation(feeder);
        if (association != null) {
            string wiringKitMlfb = association.WiringKit;
            List<IReadOnlyArticle> newArticles = new List<IReadOnlyArticle>();
            // The kit is not created again when it already sits on a contactor. Such an article is
            // also not treated as a conflict at the check below.
            if (!existingNonCpdAccessories.Any((IArticle article) => article.Mlfb == wiringKitMlfb)) {
                IArticle wiringKitArticle = newContainer.CreateArticle(wiringKitMlfb);
                wiringKitArticle.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
                newArticles.Add(wiringKitArticle);
            }
            foreach (string accessoryMlfb in association.WiringKitAccessories) {
                if (!ShouldPreventFunctionalModule(feeder, accessoryMlfb)) {
                    IArticle accessoryArticle = newContainer.CreateArticle(accessoryMlfb);
                    accessoryArticle.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
                    newArticles.Add(accessoryArticle);
                }
            }
            // Any other article on a contactor may clash with the new kit, so the result carries
            // the conflict status together with the created articles.
            if (existingNonCpdAccessories.Any((IArticle article) => article.Mlfb != wiringKitMlfb)) {
                return new AccessoryCreationResult(AccessoryCreationStatus.AccessoryCreatedWithPossibleConflict, newArticles);
            }
            return new AccessoryCreationResult(AccessoryCreationStatus.AccessoryCreated, newArticles);
        }
        return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
    }

    /// <summary>
    /// True only when the kit container already holds articles and a contactor also carries a
    /// non-Cpd article; either condition alone is not a conflict. No articles are added or removed
    /// here.
    /// </summary>
    public bool HasAccessoriesConflict(IFeederCommon feeder, IGraph graph) {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);
        IGroup loadFeederGroup = graph.GetWriter(feeder.LoadFeederGroup);
        IEnumerable<IDevice> devices = from d in DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, m_MainCircuitEnvironmentUl)
            where DeviceWithRole.IsContactor(d)
            select d.Device;
        List<IArticle> nonCpdAccessories = GetNonCpdAccessories(feeder, devices);
        bool existingCpdAccessories = GetArticles(loadFeederGroup).Any();
        if (existingCpdAccessories && nonCpdAccessories.Any()) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Null-safe on both the group and the container: a missing group, accessories device or
    /// container gives an empty sequence rather than null.
    /// </summary>
    public IEnumerable<IReadOnlyArticle> GetArticles(IReadOnlyGroup loadFeederGroup) {
        IReadOnlyDevice accessoriesDevice = loadFeederGroup?.GetDevices().FirstOrDefault((IReadOnlyDevice d) => AccessoriesDeviceType.IsAccessoriesDeviceType(d));
        if (accessoriesDevice != null) {
            return accessoriesDevice.GetArticleContainer(Constants.WiringKitsAccessoryContainerKey)?.GetArticles() ?? Enumerable.Empty<IReadOnlyArticle>();
        }
        return Enumerable.Empty<IReadOnlyArticle>();
    }

    public IEnumerable<string> GetArticleMlfbs(IReadOnlyGroup loadFeederGroup) {
        return from article in GetArticles(loadFeederGroup)
            select article.Mlfb;
    }

    /// <summary>
    /// Removes the whole wiring kit container; when there is no group or accessories device, it
    /// does nothing.
    /// </summary>
    public void DeleteAccessories(IFeederCommon feeder, IGraph graph) {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);
        IDevice accessoriesDevice = graph.GetWriter(feeder.LoadFeederGroup)?.GetDevices().FirstOrDefault((IDevice d) => AccessoriesDeviceType.IsAccessoriesDeviceType(d));
        accessoriesDevice?.RemoveArticleContainer(Constants.WiringKitsAccessoryContainerKey);
    }

    /// <summary>
    /// Applies the same tests as CreateAccessories without touching the graph: a supported start
    /// type and a matching table row.
    /// </summary>
    public bool AreAccessoriesPossible(IFeederCommon feeder) {
        ArgumentValidator.AssertNotNull(() => feeder);
        if (!IsSupportedStartType(feeder.StartType)) {
            return false;
        }
        if (FindWiringKitAssociation(feeder) == null) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Standalone support follows the matched row's LinkModulePossible flag and is allowed when no
    /// row matches. Link modules are never compatible; every other type is.
    /// </summary>
    public bool AreAccessoriesCompatibleWith(IFeederCommon feeder, AccessoryType accessoryTypeToTest) {
        switch (accessoryTypeToTest) {
        case AccessoryType.StandaloneSupport:
            return FindWiringKitAssociation(feeder)?.LinkModulePossible ?? true;
        case AccessoryType.LinkModule:
            return false;
        default:
            return true;
        }
    }

    public bool IsDeviceConnectedToAccessory(IFeederCommon feeder, IReadOnlyDevice device, IGraph graph) {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => device);
        ArgumentValidator.AssertNotNull(() => graph);
        IGroup loadFeederGroup = graph.GetWriter(feeder.LoadFeederGroup);
        if (loadFeederGroup == null || GetArticleMlfbs(loadFeederGroup).IsEmpty()) {
            return false;
        }
        // Matches by Id against the feeder's contactor devices only, and only once kit articles
        // exist.
        return (from d in DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, m_MainCircuitEnvironmentUl)
                where DeviceWithRole.IsContactor(d)
                select d.Device).Any((IDevice c) => c?.Id == device.Id);
    }

    /// <summary>
    /// Returns null when any switching device or its order number is null, which keeps null order
    /// numbers away from MatchesMlfb and ShouldPreventFunctionalModule. Only two or three switching
    /// devices are looked up; any other count gives null.
    /// </summary>
    private WiringKitAssociation FindWiringKitAssociation(IFeederCommon feeder) {
        int contactorCount = feeder.SwitchingDevices.Count();
        if (feeder.SwitchingDevices.Any((ICpdFeederDeviceProperties c) => c?.OrderNumber == null)) {
            return null;
        }
        WiringKitAssociation association = null;
        switch (contactorCount) {
        case 2: {
                // With two devices, only the first is tested against Contactor1. Table order
                // decides, because the first matching row wins.
                ICpdFeederDeviceProperties mainContactor = feeder.SwitchingDevices.First();
                association = m_WiringKitAssociations.Value.Where((WiringKitAssociation association) => MatchesMlfb(mainContactor.OrderNumber, association.Contactor1)).FirstOrDefault();
                break;
            }
        case 3: {
                ICpdFeederDeviceProperties mainContactor = feeder.SwitchingDevices.First();
                // With three devices, the first must match Contactor1 and the third (index 2) must
                // match StarContactor; the second is not checked. A row with a blank StarContactor
                // can never match here.
                ICpdFeederDeviceProperties starContactor = feeder.SwitchingDevices.ElementAt(2);
                association = m_WiringKitAssociations.Value.Where((WiringKitAssociation association) => MatchesMlfb(mainContactor.OrderNumber, association.Contactor1) && MatchesMlfb(starContactor.OrderNumber, association.StarContactor)).FirstOrDefault();
                break;
            }
        }
        return association;
    }

    private static bool IsSupportedStartType(StartType startType) {
        switch (startType) {
        case StartType.Reversing:
        case StartType.StarDelta:
            return true;
        default:
            return false;
        }
    }

    /// <summary>
    /// ToList materialises the result, so CreateAccessories can run Any on it twice without
    /// repeating the query.
    /// </summary>
    private static List<IArticle> GetNonCpdAccessories(IFeederCommon feeder, IEnumerable<IDevice> contactors) {
        return contactors.SelectMany((IDevice d) => d.GetArticles()).Where(delegate(IArticle article) {
            return feeder.SwitchingDevices.All((ICpdFeederDeviceProperties contactor) => contactor?.OrderNumber != article.Mlfb);
        }).ToList();
    }

    /// <summary>
    /// A blank or whitespace pattern never matches, so an empty cell cannot select a row.
    /// Regex.IsMatch is unanchored, so a pattern without ^ or $ may match anywhere in the number.
    /// </summary>
    private static bool MatchesMlfb(string mlfb, string regexPattern) {
        if (!string.IsNullOrWhiteSpace(regexPattern)) {
            return Regex.IsMatch(mlfb, regexPattern);
        }
        return false;
    }

    /// <summary>
    /// Skips the header row and splits each line on ';', reading columns 4, 6, 7, 8 and 9; a line
    /// with fewer than ten columns throws IndexOutOfRangeException. Column 8 lists accessories
    /// separated by '#', with empty pieces dropped, so "A##B" gives A and B. A column 9 value that
    /// bool.TryParse rejects leaves LinkModulePossible false.
    /// </summary>
    private static IReadOnlyList<WiringKitAssociation> ReadAssociationTable() {
        List<WiringKitAssociation> associations = new List<WiringKitAssociation>();
        foreach (string line in AccessoriesResources.ReadResourceFile(AccessoriesResources.WiringKitAssociationTableResourcePath).Skip(1)) {
            string[] columns = line.Split(';');
            bool.TryParse(columns[9], out var result);
            associations.Add(new WiringKitAssociation {
                Contactor1 = columns[4],
                StarContactor = columns[6],
                WiringKit = columns[7],
                WiringKitAccessories = columns[8].Split(new char[1] { '#' }, StringSplitOptions.RemoveEmptyEntries).ToList(),
                LinkModulePossible = result
            });
        }
        return associations;
    }

    /// <summary>
    /// Drops one fixed accessory number from the kit when any switching device order number ends
    /// with the given suffix, ignoring case; every other accessory passes. The order numbers are
    /// non-null here because a matching row was found first.
    /// </summary>
    private static bool ShouldPreventFunctionalModule(IFeederCommon feeder, string wiringkitAccessoryMlfb) {
        if (wiringkitAccessoryMlfb == "3RA2816-0EW20") {
            return feeder.SwitchingDevices.Any((ICpdFeederDeviceProperties c) => c.OrderNumber.EndsWith("3MA0", StringComparison.OrdinalIgnoreCase));
        }
        return false;
    }
}
}
