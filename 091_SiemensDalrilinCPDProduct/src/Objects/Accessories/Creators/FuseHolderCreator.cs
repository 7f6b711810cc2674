/*
 * Picks and writes the fuse holder accessory article for fused IEC feeders.
 * FindFuseHolderAssociation narrows the lazily loaded holder catalog by the protection device's
 * pole count, the infeed's IkMax and minimum nominal voltage, and the selected fuse. It then ranks
 * the holders that remain by preferred pole count and type. The create methods swap the article
 * container on the feeder's load-switching device for a single holder article with a computed
 * count. The read and delete methods reach that device through the first subgroup of the load
 * feeder group.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.Creators;

public class FuseHolderCreator : IFuseHolderCreator
{
    /// <summary>
    /// The catalog is read from the provider once, on first use, and then reused by every later
    /// lookup.
    /// </summary>
    private readonly Lazy<IReadOnlyList<IFuseHolder>> m_FuseHolders;
    private readonly IIecFuseSelector m_IecFuseSelector;
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;

    /// <summary>
    /// Ranking uses the index in this list, so 3-pole holders rank 0, 1-pole rank 1 and 4-pole rank
    /// 2.
    /// </summary>
    private readonly IList<int> m_PreferredOrderOfNumberOfPoles = [3, 1, 4]; // 3p first; 1p next; 4p last
    /// <summary>
    /// Applied only as a tie-breaker after the pole ranking, with the list index used as the rank.
    /// </summary>
    private readonly IList<string> m_PrefferedOrderOfTypes = ["3KF", "3NP", "3NH"]; // 3KF first; 3NP next; 3NH last


    public FuseHolderCreator(IIecFuseSelector iecFuseSelector, FuseHolderProvider fuseHolderProvider, ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec)
    {
        m_FuseHolders = new Lazy<IReadOnlyList<IFuseHolder>>(() => fuseHolderProvider.GetFuseHolders().ToArray());

        m_IecFuseSelector = iecFuseSelector;

        m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
    }

    public AccessoryType AccessoryType => AccessoryType.FuseHolder;

    /// <summary>
    /// Fuse holders place no limit on the feeder's other accessory types.
    /// </summary>
    public bool AreAccessoriesCompatibleWith(IFeederCommon feeder, AccessoryType accessoryTypeToTest) => true;

    public bool AreAccessoriesPossible(IFeederCommon feeder)
    {
        ArgumentValidator.AssertNotNull(() => feeder);

        // The cheap fused and IEC check runs first, so the infeed and fuse lookups happen only for
        // feeders that qualify.
        if (!AreAccessoriesPossibleInternal(feeder))
        {
            return false;
        }

        // With no infeed, FirstOrDefault returns null, FindFuseHolderAssociation returns null and
        // the answer is false.
        var infeed = m_MainCircuitEnvironmentIec.GetInfeeds(feeder.LoadFeederGroup).FirstOrDefault();
        if (FindFuseHolderAssociation(feeder, infeed) == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// ToList hands each caller a new list, so callers cannot change the cached catalog.
    /// </summary>
    public IEnumerable<IFuseHolder> GetAllFuseHolders() => m_FuseHolders.Value.ToList();

    public AccessoryCreationResult CreateAccessoryFromMlfb(IReadOnlyDevice fuseDevice, string mlfb, int numberOfFuses, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => fuseDevice);
        ArgumentValidator.AssertNotNull(() => graph);

        var accessorySwitchDevice = graph.GetWriter(fuseDevice);
        // The old container is removed before the lookup, so an MLFB not found in the catalog
        // leaves the device with no fuse holder container.
        accessorySwitchDevice.RemoveArticleContainer(Constants.FuseHolderAccessoryContainerKey);

        var fuseHolderByMlfb = m_FuseHolders.Value.FirstOrDefault(fh => fh.Mlfb == mlfb);
        if (fuseHolderByMlfb != null)
        {
            var articleContainer = accessorySwitchDevice.CreateContainer(Constants.FuseHolderAccessoryContainerKey);
            var accessoriesList = new List<IReadOnlyArticle>();

            var article = articleContainer.CreateArticle(mlfb);
            // A single-pole holder counts one per fuse: 3 fuses give 3, and 0 gives 1. A
            // multi-pole holder covers three fuses, so 6 gives 2 and 4 gives 1 by integer
            // division. Three or fewer keep the count CreateArticle set.
            if (fuseHolderByMlfb.NumberOfPoles == 1)
            {
                article.Count = numberOfFuses == 0 ? 1 : numberOfFuses;
            }
            else if (numberOfFuses > 3)
            {
                article.Count = numberOfFuses / 3;
            }

            // Tags the article as a CPD accessory of type FuseHolder.
            article.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
            article.SetProperty("AccessoryType", AccessoryType.FuseHolder.ToString());

            accessoriesList.Add(article);

            return new AccessoryCreationResult(AccessoryCreationStatus.AccessoryCreated, accessoriesList);
        }

        return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
    }

    public AccessoryCreationResult CreateAccessories(IFeederCommon feeder, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);

        // Fuse holder device, is the first device with the FeederRole.SwitchDevice role
        var fuseHolderDevice = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, null)
           .Where(d => d.Role == FeederRole.LoadSwitching)
           .Select(d => d.Device)
           .FirstOrDefault();
        // When this returns early, the device's existing container is left untouched, unlike the
        // path below.
        if (fuseHolderDevice == null || !AreAccessoriesPossibleInternal(feeder))
        {
            return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
        }

        // Cleared before matching, so a feeder whose fuse no longer fits any holder ends up with
        // no holder article.
        fuseHolderDevice.RemoveArticleContainer(Constants.FuseHolderAccessoryContainerKey);

        var infeed = m_MainCircuitEnvironmentIec.GetInfeeds(feeder.LoadFeederGroup).FirstOrDefault();
        var fuseHolder = FindFuseHolderAssociation(feeder, infeed);
        if (fuseHolder != null)
        {
            var fuseHolderMatnr = fuseHolder.Mlfb;
            var articleContainer = fuseHolderDevice.CreateContainer(Constants.FuseHolderAccessoryContainerKey);
            var accessoriesList = new List<IReadOnlyArticle>();

            var article = articleContainer.CreateArticle(fuseHolderMatnr);

            // Uses the protection device's order count. A count of 1 needs one holder. Multi-pole
            // protection with a 1-pole holder needs 3. Above 3 the count is multiplied per group
            // of three, so 6 poles with a 1-pole holder give 3 × 2 = 6.
            var poleCount = feeder.ShortCircuitProtectionDevice.OrderCount;
            if (poleCount == 1)
            {
                article.Count = 1;
            }
            else if (fuseHolder.NumberOfPoles == 1)
            {
                article.Count = 3;
            }

            if (poleCount > 3)
            {
                article.Count *= poleCount / 3;
            }

            article.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
            article.SetProperty("AccessoryType", AccessoryType.FuseHolder.ToString());

            accessoriesList.Add(article);

            return new AccessoryCreationResult(AccessoryCreationStatus.AccessoryCreated, accessoriesList);
        }

        return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
    }

    public void DeleteAccessories(IFeederCommon feeder, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);

        // First throws when the load feeder group has no subgroups, and the first subgroup is
        // taken as the control devices group.
        var loadFeederGroup = feeder.LoadFeederGroup.GetGroups().First();
        var fuseSwitchDevice = m_MainCircuitEnvironmentIec.GetFeederDevices(loadFeederGroup, FeederRole.LoadSwitching).FirstOrDefault();
        if (fuseSwitchDevice != null)
        {
            graph.GetWriter(fuseSwitchDevice).RemoveArticleContainer(Constants.FuseHolderAccessoryContainerKey);
        }
    }

    public IEnumerable<string> GetArticleMlfbs(IReadOnlyGroup loadFeederGroup) => GetArticles(loadFeederGroup).Select(article => article.Mlfb);

    public IEnumerable<IReadOnlyArticle> GetArticles(IReadOnlyGroup loadFeederGroup)
    {
        ArgumentValidator.AssertNotNull(() => loadFeederGroup);

        // Reaches the device through the same first-subgroup step as DeleteAccessories.
        var controlAndCommunicationDevicesGroup = loadFeederGroup.GetGroups().First();
        var fuseSwitchDevice = m_MainCircuitEnvironmentIec.GetFeederDevices(controlAndCommunicationDevicesGroup, FeederRole.LoadSwitching).FirstOrDefault();
        if (fuseSwitchDevice != null)
        {
            var container = fuseSwitchDevice?.GetArticleContainer(Constants.FuseHolderAccessoryContainerKey);

            var fuesHolderArticles = container?.GetArticles();

            // Falls back to an empty sequence when the device has no fuse holder container.
            return fuesHolderArticles ?? [];
        }
        else
        {
            return [];
        }
    }

    /// <summary>
    /// Fuse holders never report a conflict.
    /// </summary>
    public bool HasAccessoriesConflict(IFeederCommon feeder, IGraph graph) => false;

    public bool IsDeviceConnectedToAccessory(IFeederCommon feeder, IReadOnlyDevice device, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => device);
        ArgumentValidator.AssertNotNull(() => graph);

        // Returns early when there is no group or no holder article, so the device search runs
        // only when a holder exists.
        var isNotUsed = feeder.LoadFeederGroup == null || GetArticleMlfbs(feeder.LoadFeederGroup).IsEmpty();
        if (isNotUsed)
        {
            return false;
        }

        var fuseSwitch = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, null)
                                .Where(d => d.Role == FeederRole.LoadSwitching)
                                .Select(d => d.Device)
                                .FirstOrDefault();

        // Compares by Id, and when no load-switching device is found the null Id does not match.
        return fuseSwitch?.Id == device.Id;
    }

    private IFuseHolder? FindFuseHolderAssociation(IFeederCommon feeder, ICpdInfeed? infeed)
    {
        var fuseOrderNumber = feeder.ShortCircuitProtectionDevice?.OrderNumber;
        // Without a fuse order number or an infeed, no holder can be matched.
        if (string.IsNullOrEmpty(fuseOrderNumber) || infeed == null)
        {
            return null;
        }

        // An order number the fuse selector does not know also gives no holder.
        var fuse = m_IecFuseSelector.GetFuseDetails(fuseOrderNumber);
        if (fuse == null)
        {
            return null;
        }

        var fuseHolders = m_FuseHolders.Value.ToList();

        var ikMax = infeed.IkMax;
        var voltage = infeed.ElectricalNet.NominalVoltage.Minimum;
        // The minimum of the nominal voltage range is used, and the feeder counts as single-phase
        // only when the order count is 1.
        var isSinglePhase = feeder.ShortCircuitProtectionDevice!.OrderCount == 1;

        // The pole filter stops a holder from having more poles than the protection device: with
        // an order count of 3, both 1-pole and 3-pole holders pass and 4-pole ones are dropped.
        // The ranking then prefers 3-pole over 1-pole, then type 3KF over 3NP over 3NH.
        return fuseHolders
            .Where(fh => fh.NumberOfPoles <= feeder.ShortCircuitProtectionDevice!.OrderCount)
            .Where(fh => fh.FitsLoadFeeder(voltage, ikMax, isSinglePhase) && fh.FitsFuse(fuse, isSinglePhase, voltage))
            .ToList()
            .OrderBy(fh => m_PreferredOrderOfNumberOfPoles.IndexOf(fh.NumberOfPoles))
            .ThenBy(fh => m_PrefferedOrderOfTypes.IndexOf(fh.Type))
            .FirstOrDefault();
    }

    /// <summary>
    /// Holders apply only to feeders that are both fused and built to the IEC standard.
    /// </summary>
    private static bool AreAccessoriesPossibleInternal(IFeederCommon feeder) =>
        feeder.ProtectionType == ProtectionType.Fused
        && feeder.Standard == ElectricalStandard.Iec;
}
