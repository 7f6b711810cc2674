/*
 * Keeps the links between load feeders and their station devices and articles consistent when
 * project tree items are copied or cut and then pasted. OnCopy and OnCut hand the tree a state
 * string made of ListenerId, a flag and a fresh GUID, and OnPasted reads it back to choose a path.
 * The first paste of a cut rewrites feeder properties that still hold tracking ids to the pasted
 * ids. Copies, and later pastes of that cut, relink only feeders pasted alongside and strip the
 * other links.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Product.Common;

public class ET200SpMovedInProjectTreeListener : IProjectTreeListener
{
    public string ListenerId { get; } = new Guid("82CEDADF-B0C6-4E46-BC05-76931B848852").ToString();

    private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;
    private readonly IHybridStarterHelper m_HybridStarterHelper;
    /// <summary>
    /// Holds the operation ids of cuts whose first paste found matching devices; later pastes with
    /// the same id take the copy path, and entries are never removed here.
    /// </summary>
    private readonly HashSet<string> m_FirstHandledCutOperations = new();

    private readonly string m_CopiedFlag = "copied";
    private readonly string m_CutFlag = "cut";

    public ET200SpMovedInProjectTreeListener(ICpdMainCircuitEnvironments mainCircuitEnvironments,
        IHybridStarterHelper hybridStarterHelper)
    {
        m_MainCircuitEnvironments = mainCircuitEnvironments;
        m_HybridStarterHelper = hybridStarterHelper;
    }

    public object OnCopy(IEnumerable<IProjectTreeItem> items)
    {
        return $"{ListenerId};{m_CopiedFlag};{Guid.NewGuid()}";
    }

    public object OnCut(IEnumerable<IProjectTreeItem> items)
    {
          // The third segment is a fresh GUID per cut, which OnPasted extracts as the operation
          // id, so repeated pastes from one cut share it.
          return $"{ListenerId};{m_CutFlag};{Guid.NewGuid()}";
    }

    public void OnMoved(IGraph graph,
        IEnumerable<IProjectTreeItem> items,
        IProjectTreeGroup source,
        IProjectTreeGroup target)
    {
        
    }

    public void OnPasted(IGraph graph, IEnumerable<IProjectTreeItem> items, IProjectTreeGroup target, IEnumerable<object> states)
    {
        ArgumentValidator.AssertNotNull(() => graph);
        // Only the first state string starting with this listener's id is used; a paste without
        // one does nothing.
        string? listenerId = states.OfType<string>().FirstOrDefault(s => s.StartsWith(ListenerId ?? "", StringComparison.OrdinalIgnoreCase));
        if (listenerId == null)
        {
            return;
        }

        // These Contains checks can match only the flag segment, since GUID strings hold just hex
        // digits and dashes and cannot contain copied or cut.
        if (listenerId.Contains(m_CopiedFlag, StringComparison.OrdinalIgnoreCase))
        {
            HandleCopiedET200SPs(graph, items);
        }
        else if (listenerId.Contains(m_CutFlag, StringComparison.OrdinalIgnoreCase))
        {
            // For example "{ListenerId};cut;{guid}" yields {guid}.
            string operationId = listenerId.Split(';')[2];
            HandleCutPastedET200SPs(graph, items, operationId);
        }
    }

    private void HandleCutPastedET200SPs(IGraph graph, IEnumerable<IProjectTreeItem> items, string operationId)
    {
        // A repeat paste of an already handled cut takes the copy path instead of restoring ids a
        // second time.
        if (m_FirstHandledCutOperations.Contains(operationId))
        {
            HandleCopiedET200SPs(graph, items);
            return;
        }

        IEnumerable<IReadOnlyDevice> et200sSps = m_HybridStarterHelper.GetEt200SpDevicesUsedByCpd(items);
        if (et200sSps.IsEmpty())
        {
            return;
        }

        // The id is recorded only after devices were found, so a paste that found none leaves the
        // next paste of the same cut on this path.
        m_FirstHandledCutOperations.Add(operationId);
        foreach (IReadOnlyDevice et200sSp in et200sSps)
        {
            foreach (IReadOnlyArticle article in et200sSp
                .GetArticles().OfType<IReadOnlyRack>().SelectMany(rack => rack.GetSlots()).
                SelectWhereNotNull(slot => slot.GetPluggedArticle()))
            {
                ICpdFeeder? loadFeeder = GetHybridFeederOrNullFromArticle(article, graph);

                if (loadFeeder == null)
                {
                    continue;
                }

                // A feeder whose station id still equals the device's TrackingId is pointed at the
                // pasted device's Id; the next check does the same for the article, and feeders
                // holding other values are left alone.
                if (loadFeeder.GetProperty(Constants.ET200SPStationIdKey) == et200sSp.GetProperty(Constants.TrackingId))
                {
                    loadFeeder.SetProperty(Constants.ET200SPStationIdKey, et200sSp.Id, graph);
                }

                if (loadFeeder.GetProperty(Constants.HybridStarterArticleId) == article.GetProperty(Constants.TrackingId))
                {
                    loadFeeder.SetProperty(Constants.HybridStarterArticleId, article.Id, graph);
                }
            }
        }
    }

    /// <summary>
    /// Yields the first feeder of the group named by the article's LoadFeederGroupIdKey, or null
    /// when the key is missing, the group is absent from the graph, it has no feeders or that
    /// feeder is not Hybrid.
    /// </summary>
    private ICpdFeeder? GetHybridFeederOrNullFromArticle(IReadOnlyArticle article, IGraph graph)
    {
        string? loadFeederGroupId = article.GetProperty(Constants.LoadFeederGroupIdKey);
        if (loadFeederGroupId == null)
        {
            return null;
        }

        IGroup? loadFeederGroup = graph.GetGroup(loadFeederGroupId);
        if (loadFeederGroup == null)
        {
            return null;
        }

        ICpdFeeder? loadFeeder = m_MainCircuitEnvironments.GetFeeders(loadFeederGroup).FirstOrDefault();
        if (loadFeeder?.SwitchingTechnology != FeederSwitchingTechnology.Hybrid)
        {
            return null;
        }

        return loadFeeder;
    }

    private void HandleCopiedET200SPs(IGraph graph, IEnumerable<IProjectTreeItem> items)
    {
        IEnumerable<IReadOnlyDevice> et200SPs = GetEt200SpDevicesUsedByCpd(items);
        if (et200SPs.IsEmpty())
        {
            return;
        }

        IEnumerable<IReadOnlyExtensibleGroup> affectedLoadFeederGroups = GetAffectedLoadFeederGroups(items);
        // Keyed by each feeder's LoadFeederGroup id; ToDictionary throws if two feeders share that
        // id.
        Dictionary<string, ICpdFeeder> loadFeederGroups = affectedLoadFeederGroups
            .SelectMany(group => m_MainCircuitEnvironments.GetFeeders(group))
            .ToDictionary(feeder => feeder.LoadFeederGroup.Id);

        foreach (IReadOnlyDevice et200SP in et200SPs)
        {
            bool atLeastOneUsed = false;
            IDevice et200SPWriter = graph.GetWriter(et200SP);
            foreach (IReadOnlyArticle article in et200SP
                .GetArticles().OfType<IReadOnlyRack>().SelectMany(rack => rack.GetSlots()).
                SelectWhereNotNull(slot => slot.GetPluggedArticle()))
            {
                IArticle articleWriter = graph.GetWriter(article);
                string? loadFeederGroupId = article.GetProperty(Constants.LoadFeederGroupIdKey);
                // An article whose feeder group was pasted with it gets that feeder relinked to
                // the pasted device and article; otherwise the article loses its group id and
                // RequiredAccessories, since its feeder is not in this paste.
                if (loadFeederGroupId != null && loadFeederGroups.TryGetValue(loadFeederGroupId, out ICpdFeeder? loadFeeder))
                {
                    atLeastOneUsed = true;
                    loadFeeder.SetProperty(Constants.ET200SPStationIdKey, et200SP.Id, graph);
                    loadFeeder.SetProperty(Constants.HybridStarterArticleId, article.Id, graph);
                }
                else
                {
                    articleWriter.RemoveProperty(Constants.LoadFeederGroupIdKey);
                    articleWriter.RemoveProperty(Constants.RequiredAccessories);
                }
            }

            // A device with no article linked to a pasted feeder loses its UsedByCpdKey mark.
            if (!atLeastOneUsed)
            {
                et200SPWriter.RemoveProperty(Constants.UsedByCpdKey);
            }
        }
    }

    private static IEnumerable<IReadOnlyDevice> GetEt200SpDevicesUsedByCpd(IEnumerable<IProjectTreeItem> items)
    {
        // Takes devices listed directly plus all devices nested in listed groups, filtered by type
        // id and a true UsedByCpdKey; Concat keeps duplicates, so a device both listed and nested
        // appears twice.
        return items.OfType<IProjectTreeDevice>().Select(d => d.Device)
            .Concat(items.OfType<IProjectTreeGroup>().Select(d => d.Group).SelectMany(group => group.GetAllNestedDevices()))
            .Where(item => item.DeviceType.DeviceTypeId == Constants.ET200SPDeviceTypeId)
            .Where(item => item.GetProperty(Constants.UsedByCpdKey).IsTrueString());
    }

    public void OnRemoved(IEnumerable<IProjectTreeItem> items)
    {
        
    }

    private static IEnumerable<IReadOnlyExtensibleGroup> GetAffectedLoadFeederGroups(
        IEnumerable<IProjectTreeItem> items)
    {
        return items.OfType<IProjectTreeGroup>()
            .Select(item => item.Group)
            .SelectMany(group => group.GetChildrensOfType<LoadFeederExtensibleGroupTypeBase>());
    }
}
