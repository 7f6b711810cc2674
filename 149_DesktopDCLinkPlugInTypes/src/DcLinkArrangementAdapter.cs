/*
 * Reads, writes and repairs the grid positions (column and row) of the parts of a DC link group.
 * Positions live on several owners: the primary containers of line modules, the group's axis
 * logical connections, a JSON clearance list on the group, the braking module container, devices
 * in the CSM subgroup, and capacitor module articles. GetArrangementOrder gathers every stored
 * position from these owners into one list sorted by row, then by column. The add, save and fix
 * methods then route each entry back to whichever owner holds that Id. Each repair method rebuilds
 * the list from stored data on every call instead of caching it.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Converter.PlugIn.Types.LineModule;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.Plugin.Mediator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.DCLink.PlugIn.Types;

/// <summary>
/// Stateless aside from the stored properties. Each public method reads the group's current
/// properties, so calls can come in any order, and each write is visible to the next
/// GetArrangementOrder call.
/// </summary>
public sealed class DcLinkArrangementAdapter : IDcLinkArrangementAdapter
{
    /// <summary>
    /// Orders entries row-major: the row decides first and the column only breaks ties, so (column
    /// 2, row 0) sorts before (column 0, row 1).
    /// </summary>
    private static int CompareArrangements(ArrangementOrderData x, ArrangementOrderData y)
    {
        if (x.Row == y.Row)
        {
            return x.Column.CompareTo(y.Column);
        }
        return x.Row.CompareTo(y.Row);
    }

    /// <summary>
    /// Both maxima start at 0, so an empty sequence or one holding only negative values yields (0,
    /// 0). The two maxima come from different entries, not from the same cell.
    /// </summary>
    private static (int maxColumn, int maxRow) GetMaxColumnAndRow(
        IEnumerable<ArrangementOrderData> items)
    {
        if (items == null)
        {
            throw new ArgumentNullException("items");
        }

        var maxColumn = 0;
        var maxRow = 0;
        foreach (var item in items)
        {
            if (item.Column > maxColumn)
            {
                maxColumn = item.Column;
            }

            if (item.Row > maxRow)
            {
                maxRow = item.Row;
            }
        }

        return (maxColumn, maxRow);
    }

    /// <summary>
    /// The clearance list is the JSON list stored on the group under the clearance-order key, not a
    /// set of devices.
    /// </summary>
    private static List<ArrangementOrderData> GetClearances(IReadOnlyExtensibleGroup dcLink)
    {
        return dcLink.RestoreListJson<ArrangementOrderData>("DcLinkClearanceOrder");
    }

    /// <summary>
    /// Only the first subgroup flagged as a CSM group is searched, and only its devices of the CSM
    /// device type count. An empty array replaces the null that a missing subgroup would give, so
    /// callers can iterate without checking.
    /// </summary>
    private static IReadOnlyDevice[] GetCsmDevices(IReadOnlyGroup dcLink)
    {
        var csmGroup = dcLink.GetGroups().FirstOrDefault((IReadOnlyGroup x) => x.IsCsmGroup());

        return csmGroup?.GetDevices()
            .Where(d => d.DeviceType.DeviceTypeId == Guids4Plugin.CsmDeviceTypeId.ToString()).ToArray()
         ?? [];
    }    
    
    private static IDevice[] GetCsmDevices(IGroup dcLink)
    {
        var csmGroup = dcLink.GetGroups().FirstOrDefault((IGroup x) => x.IsCsmGroup());

        return csmGroup?.GetDevices()
            .Where(d => d.DeviceType.DeviceTypeId == Guids4Plugin.CsmDeviceTypeId.ToString()).ToArray()
            ?? [];
    }

    private static IReadOnlyDevice[] GetLineModuleDevices(IReadOnlyGroup dcLink)
    {
        return dcLink.GetDevices().Where((IReadOnlyDevice d) => d.DeviceType.DeviceTypeId == Guids4Plugin.LineModuleDeviceTypeId.ToString()).ToArray();
    }

    private static IDevice[] GetLineModuleDevices(IGroup dcLink)
    {
        return dcLink.GetDevices().Where((IDevice d) => d.DeviceType.DeviceTypeId == Guids4Plugin.LineModuleDeviceTypeId.ToString()).ToArray();
    }

    /// <summary>
    /// Capacitor modules are the articles of the first container typed "CapacitorModule". If there
    /// is no such container, the result is empty.
    /// </summary>
    private static IArticle[] GetCapacitorModules(IExtensibleGroup dcLink)
    {
        var articleContainer = dcLink.GetContainers().FirstOrDefault((IArticleContainer ac) => ac.ContainerType == "CapacitorModule");
        return articleContainer?.GetArticles().ToArray() ?? [];
    }

    private static IReadOnlyArticle[] GetCapacitorModules(IReadOnlyExtensibleGroup dcLink)
    {
        var readOnlyArticleContainer = dcLink.GetContainers().FirstOrDefault((IReadOnlyArticleContainer ac) => ac.ContainerType == "CapacitorModule");
        return readOnlyArticleContainer?.GetArticles().ToArray() ?? [];
    }

    /// <summary>
    /// One line module device can hold several primary containers, and each one with both a stored
    /// column and a stored row becomes its own entry, keyed by the container Id rather than the
    /// device Id.
    /// </summary>
    private IEnumerable<ArrangementOrderData> GetLineModules(IReadOnlyGroup dcLink)
    {
        foreach (var lineModule in GetLineModuleDevices(dcLink))
        {
            var primaryContainers = ParallelLineModuleArticleHelper.GetPrimaryContainers(lineModule);
            foreach (var primaryContainer in primaryContainers)
            {
                var column = primaryContainer.RestoreInt("DcLinkArrangementColumn");
                var row = primaryContainer.RestoreInt("DcLinkArrangementRow");
                if (row.HasValue && column.HasValue)
                {
                    yield return new ArrangementOrderData(column.Value, row.Value, primaryContainer.Id);
                }
            }
        }
    }

    private void RemoveLineModule(IGroup dcLink)
    {
        foreach (var lineModule in GetLineModuleDevices(dcLink))
        {
            foreach (var primaryContainer in ParallelLineModuleArticleHelper.GetPrimaryContainers(lineModule))
            {
                primaryContainer.DeleteInt("DcLinkArrangementColumn");
                primaryContainer.DeleteInt("DcLinkArrangementRow");
            }
        }
    }

    /// <summary>
    /// A CSM device gets an entry only when both coordinates are stored, so a device that was never
    /// placed is left out of the order.
    /// </summary>
    private static IEnumerable<ArrangementOrderData> GetCsms(IReadOnlyGroup dcLink)
    {
        foreach (var device in GetCsmDevices(dcLink))
        {
            var column = device.RestoreInt("DcLinkArrangementColumn");
            var row = device.RestoreInt("DcLinkArrangementRow");
            if (row.HasValue && column.HasValue)
            {
                yield return new ArrangementOrderData(column.Value, row.Value, device.Id);
            }
        }
    }

    private static IEnumerable<ArrangementOrderData> GetCapacitorModulesForArrangementOrder(
        IReadOnlyExtensibleGroup dcLink)
    {
        foreach (var capacitorModule in GetCapacitorModules(dcLink))
        {
            var column = capacitorModule.RestoreInt("DcLinkArrangementColumn");
            var row = capacitorModule.RestoreInt("DcLinkArrangementRow");
            if (row.HasValue && column.HasValue)
            {
                yield return new ArrangementOrderData(column.Value, row.Value, capacitorModule.Id);
            }
        }
    }

    private static void RemoveCsms(IGroup dcLink)
    {
        foreach (var device in GetCsmDevices(dcLink))
        {
            device.DeleteInt("DcLinkArrangementColumn");
            device.DeleteInt("DcLinkArrangementRow");
        }
    }

    /// <summary>
    /// The entry's Id comes from the container's stored BrakingModuleId string, not from the
    /// container's own Id. With an empty id, or with either coordinate missing, no braking module
    /// entry is returned.
    /// </summary>
    private static ArrangementOrderData? GetBrakingModule(IReadOnlyExtensibleGroup dcLink)
    {
        var readOnlyArticleContainer = dcLink.GetContainers().FirstOrDefault((IReadOnlyArticleContainer ac) => ac.ContainerType == "BrakingModule");
        if (readOnlyArticleContainer == null)
        {
            return null;
        }

        var column = readOnlyArticleContainer.RestoreInt("DcLinkArrangementColumn");
        var row = readOnlyArticleContainer.RestoreInt("DcLinkArrangementRow");
        var brakingModuleId = readOnlyArticleContainer.RestoreString("BrakingModuleId");
        if (row.HasValue && column.HasValue && !string.IsNullOrEmpty(brakingModuleId))
        {
            return new ArrangementOrderData(column.Value, row.Value, brakingModuleId);
        }

        return null;
    }

    private static void RemoveBrakingModule(IExtensibleGroup dcLink)
    {
        var articleContainer = dcLink.GetContainers().FirstOrDefault((IArticleContainer ac) => ac.ContainerType == "BrakingModule");
        if (articleContainer != null)
        {
            articleContainer.DeleteInt("DcLinkArrangementColumn");
            articleContainer.DeleteInt("DcLinkArrangementRow");
        }
    }    
    
    private static void RemoveCapacitorModules(IExtensibleGroup dcLink)
    {
        foreach (var capacitorModule in GetCapacitorModules(dcLink))
        {
            capacitorModule.DeleteInt("DcLinkArrangementColumn");
            capacitorModule.DeleteInt("DcLinkArrangementRow");
        }
    }

    /// <summary>
    /// When the entry has no partner, the stored connected id is deleted rather than left in place,
    /// so a stale partner link from an earlier write cannot survive.
    /// </summary>
    private static void WriteArrangementInfo(IPropertyContainer container, ArrangementOrderData data)
    {
        container.StoreInt("DcLinkArrangementColumn", data.Column);
        container.StoreInt("DcLinkArrangementRow", data.Row);
        if (string.IsNullOrEmpty(data.ConnectedId))
        {
            container.DeleteString("DcLinkArrangementConnectedDeviceId");
            return;
        }

        container.StoreString("DcLinkArrangementConnectedDeviceId", data.ConnectedId);
    }

    private static void DeleteArrangementInfo(IPropertyContainer module)
    {
        module.DeleteInt("DcLinkArrangementColumn");
        module.DeleteInt("DcLinkArrangementRow");
        module.DeleteString("DcLinkArrangementConnectedDeviceId");
    }

    /// <summary>
    /// Entries are added in this order: line modules, axis connections, clearances, braking module,
    /// CSMs, capacitor modules. The final sort uses CompareArrangements, so the source order only
    /// matters for entries sharing the same cell. That happens with paired axes, which hold one
    /// position between them.
    /// </summary>
    public IList<ArrangementOrderData> GetArrangementOrder(IReadOnlyExtensibleGroup dcLink)
    {
        if (dcLink == null)
        {
            throw new ArgumentNullException(nameof(dcLink));
        }

        var list = new List<ArrangementOrderData>();
        list.AddRange(GetLineModules(dcLink));
        // For axis connections the entry Id is the connection's target Id, and the partner id is
        // read from the connection itself; the other sources leave the partner unset.
        foreach (var connection in new LogicalConnectionWrapper(dcLink, LogicalConnectionGuids.DcLinkAxisConnection).GetConnections())
        {
            var column = connection.RestoreInt("DcLinkArrangementColumn");
            var row = connection.RestoreInt("DcLinkArrangementRow");
            var connectedDeviceId = connection.RestoreString("DcLinkArrangementConnectedDeviceId");
            if (row.HasValue && column.HasValue)
            {
                list.Add(new ArrangementOrderData(column.Value, row.Value, connection.Target.Id, connectedDeviceId));
            }
        }

        list.AddRange(GetClearances(dcLink));
        var brakingModule = GetBrakingModule(dcLink);
        if (brakingModule != null)
        {
            list.Add(brakingModule);
        }

        list.AddRange(GetCsms(dcLink));
        list.AddRange(GetCapacitorModulesForArrangementOrder(dcLink));
        list.Sort(CompareArrangements);
        return list;
    }

    /// <summary>
    /// Clears positions from every owner that GetArrangementOrder reads, plus the group's second
    /// clearance list, so the next GetArrangementOrder returns an empty list.
    /// </summary>
    public void RemoveArrangementOrder(IExtensibleGroup dcLink)
    {
        ArgumentNullException.ThrowIfNull(dcLink, "dcLink");
        RemoveLineModule(dcLink);
        RemoveAxes(dcLink);
        dcLink.DeleteList("DcLinkClearanceOrder");
        dcLink.DeleteList("DcLinkClearances");
        RemoveBrakingModule(dcLink);
        RemoveCapacitorModules(dcLink);
        RemoveCsms(dcLink);
    }    
    
    private static void RemoveAxes(IExtensibleGroup dcLink)
    {
        foreach (var connection in new LogicalConnectionWrapper(dcLink, LogicalConnectionGuids.DcLinkAxisConnection).GetConnections())
        {
            connection.DeleteInt("DcLinkArrangementColumn");
            connection.DeleteInt("DcLinkArrangementRow");
            connection.DeleteString("DcLinkArrangementConnectedDeviceId");
        }
    }

    /// <summary>
    /// Does nothing when no positions are stored or when CheckIssues reports neither duplicate rows
    /// nor rows without articles. Otherwise it takes the repaired list from FixArrangementIssues
    /// and writes each entry back to its owner.
    /// </summary>
    public void FixArrangementIfItHasIssues(IExtensibleGroup dcLink)
    {
        if (dcLink == null)
        {
            throw new ArgumentNullException("dcLink");
        }

        var arrangementOrder = GetArrangementOrder(dcLink);
        if (arrangementOrder.Count == 0)
        {
            return;
        }

        var (rowsWithoutArticlesWorstCase, duplicateRows) = ArrangementOrderHelpers.CheckIssues(arrangementOrder);
        if (!duplicateRows && !rowsWithoutArticlesWorstCase)
        {
            return;
        }

        // Each owner below takes the entry matching its Id, and the entry is then removed. What is
        // left after all owners have been visited is treated as clearance data.
        var data = ArrangementOrderHelpers.FixArrangementIssues(arrangementOrder);
        
        foreach (var connection in new LogicalConnectionWrapper(dcLink, LogicalConnectionGuids.DcLinkAxisConnection).GetConnections())
        {
            // An axis connection with no entry in the fixed data (no stored position) is skipped;
            // removing matched entries leaves only the unmatched ones for the later steps.
            var orderData = data.FirstOrDefault((ArrangementOrderData x) => x.Id == connection.Target.Id);
            if (orderData == null)
            {
                continue;
            }

            WriteArrangementInfo(connection, orderData);
            data.Remove(orderData);
        }
        foreach (var lineModule in dcLink.GetDevices())
        {
            if (lineModule.DeviceType.DeviceTypeId != Guids4Plugin.LineModuleDeviceTypeId.ToString())
            {
                continue;
            }

            foreach (var primaryContainer in ParallelLineModuleArticleHelper.GetPrimaryContainers(lineModule))
            {
                var orderData = data.FirstOrDefault((ArrangementOrderData x) => x.Id == ((IReadOnlyAccessor)primaryContainer).Id);
                if (orderData != null)
                {
                    WriteArrangementInfo(primaryContainer, orderData);
                    data.Remove(orderData);
                }
            }
        }

        var brakingModuleContainer = dcLink.GetContainers().FirstOrDefault((IArticleContainer ac) => ac.ContainerType == "BrakingModule");
        if (brakingModuleContainer != null)
        {
            var brakingModuleId = brakingModuleContainer.RestoreString("BrakingModuleId");
            var orderData = data.FirstOrDefault((ArrangementOrderData x) => x.Id == brakingModuleId);
            if (orderData != null)
            {
                WriteArrangementInfo(brakingModuleContainer, orderData);
                data.Remove(orderData);
            }
        }

        // SingleOrDefault here throws if the group holds more than one CSM subgroup, while the
        // read path takes the first one.
        var csmGroup = dcLink.GetGroups().SingleOrDefault((IGroup x) => x.IsCsmGroup());

        if (csmGroup != null)
        {
            foreach (var csmDevice in csmGroup.GetDevices())
            {
                if (csmDevice.DeviceType.DeviceTypeId != Guids4Plugin.CsmDeviceTypeId.ToString())
                {
                    continue;
                }

                var orderData = data.FirstOrDefault((ArrangementOrderData x) => x.Id == csmDevice.Id);
                if (orderData != null)
                {
                    WriteArrangementInfo(csmDevice, orderData);
                    data.Remove(orderData);
                }
            }
        }

        foreach (var capacitorModule in GetCapacitorModules(dcLink))
        {
            var orderData = data.FirstOrDefault((ArrangementOrderData x) => x.Id == capacitorModule.Id);
            if (orderData != null)
            {
                WriteArrangementInfo(capacitorModule, orderData);
                data.Remove(orderData);
            }
        }
            
        // Leftover entries whose Id parses as a GUID replace the whole clearance list; leftovers
        // with other Ids are dropped. An entry with a GUID Id whose owner was not found is stored
        // as a clearance too.
        SaveClearanceOrderData(data.Where(aod => Guid.TryParse(aod.Id, out _)).ToList(), dcLink);
    }

    /// <summary>
    /// The changed motor module's group Id must be present in the order, because First throws
    /// InvalidOperationException otherwise. The old partner first loses its link, and that unpaired
    /// state is saved. Then either the new partner is linked to this axis, or, with no double-motor
    /// connection, the axis's own position is deleted and it is appended again as a single entry.
    /// </summary>
    public void FixMotorModulesWhenDMMConnectionChanged(IExtensibleGroup dcLink, IGraph graph,
        IReadOnlyDevice changedMotorModule)
    {
        var arrangementOrder = GetArrangementOrder(dcLink);
        if (!arrangementOrder.Any())
        {
            return;
        }

        var changedAxisId = changedMotorModule.GetGroup().Id;
        var orderData = arrangementOrder.First((ArrangementOrderData x) => x.Id == changedAxisId);
        var previousPartnerData = arrangementOrder.FirstOrDefault((ArrangementOrderData x) => x.Id == orderData.ConnectedId);
        if (previousPartnerData != null)
        {
            previousPartnerData.ConnectedId = null;
            SaveArrangementInfo(previousPartnerData, dcLink, null, null);
        }

        var logicalConnection =
            changedMotorModule.GetLogicalConnections(
                    LogicalConnectionGuids.DoubleMotorModuleConnection)
                .FirstOrDefault();
        if (logicalConnection != null)
        {
            // The connection targets a device, and its group's Id is the axis Id under which
            // arrangement entries are keyed.
            var axisId = graph.GetDevice(logicalConnection.Target.Id).GetGroup().Id;
            var newPartnerData = arrangementOrder.FirstOrDefault((ArrangementOrderData x) => x.Id == axisId);
            if (newPartnerData != null)
            {
                newPartnerData.ConnectedId = orderData.Id;
                // Saving the partner through SaveArrangementInfo also writes the mirrored entry
                // onto the changed axis's connection, so both axes end up in the partner's cell.
                SaveArrangementInfo(newPartnerData, dcLink, null, null);
            }
        }
        else
        {
            var connection = dcLink.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).FirstOrDefault(x => x.Target.Id == orderData.Id);
            DeleteArrangementInfo(connection);
            AddArrangementOrderInformation(dcLink, orderData.Id);
        }
    }

    /// <summary>
    /// A null group is ignored rather than rejected. Line modules that still have a stored base
    /// type keep their positions; only those without one lose the positions of all their primary
    /// containers.
    /// </summary>
    public void FixLineModulesWhenBaseTypeDeleted(IExtensibleGroup dcLink)
    {
        if (dcLink == null)
        {
            return;
        }

        var lineModules = GetLineModuleDevices(dcLink);
        foreach (var lineModule in lineModules)
        {
            if (lineModule.RestoreString("OrdNmb_Basetype") != null)
            {
                continue;
            }

            foreach (var primaryContainer in ParallelLineModuleArticleHelper.GetPrimaryContainers(lineModule))
            {
                DeleteArrangementInfo(primaryContainer);
            }
        }
    }

    /// <summary>
    /// Acts only when the braking module container exists but has no complete position. The whole
    /// arrangement is repaired before the module is appended, so the append works from a consistent
    /// grid.
    /// </summary>
    public void FixBrakingModuleWhenSelectionChanged(IExtensibleGroup dclink)
    {
        var articleContainer = dclink.GetContainers()
            .FirstOrDefault((IArticleContainer ac) => ac.ContainerType == "BrakingModule");
        if (articleContainer == null)
        {
            return;
        }

        var brakingModuleId = articleContainer.RestoreString("BrakingModuleId");
        var column = articleContainer.RestoreInt("DcLinkArrangementColumn");
        var row = articleContainer.RestoreInt("DcLinkArrangementRow");
        if (!column.HasValue || !row.HasValue)
        {
            FixArrangementIfItHasIssues(dclink);
            AddArrangementOrderInformation(dclink, brakingModuleId);
        }
    }    
    
    /// <summary>
    /// Each capacitor module missing a coordinate triggers a repair and then an append. With two
    /// unplaced modules the second append sees the first one already placed, so the two land in
    /// separate cells.
    /// </summary>
    public void FixCapacitorModuleWhenSelectionChanged(IExtensibleGroup dclink)
    {
        foreach (var capacitorModule in GetCapacitorModules(dclink))
        {
            var column = capacitorModule.RestoreInt("DcLinkArrangementColumn");
            var row = capacitorModule.RestoreInt("DcLinkArrangementRow");
            if (!column.HasValue || !row.HasValue)
            {
                FixArrangementIfItHasIssues(dclink);
                AddArrangementOrderInformation(dclink, capacitorModule.Id);
            }
        }
    }
    
    public void AddArrangementOrderInformation(IExtensibleGroup dcLink, string deviceId)
    {
        AddArrangementOrderInformation(dcLink, deviceId, null);
    }

    /// <summary>
    /// Nothing is placed when no arrangement exists yet or when deviceId is already in it; the
    /// duplicate check keeps repeated calls from adding the same device twice. If an entry is the
    /// intended partner, the new device shares that entry's cell and is linked to it.
    /// </summary>
    public void AddArrangementOrderInformation(IExtensibleGroup dcLink, string deviceId, string connectedDeviceId)
    {
        var arrangementOrder = GetArrangementOrder(dcLink);
        if (arrangementOrder.Count < 1 ||
            arrangementOrder.Any((ArrangementOrderData i) => i.Id == deviceId))
        {
            return;
        }

        var arrangementOrderData =
            arrangementOrder.FirstOrDefault((ArrangementOrderData x) => x.Id == connectedDeviceId || x.ConnectedId == deviceId);
        if (arrangementOrderData != null)
        {
            var order = new ArrangementOrderData(arrangementOrderData.Column, arrangementOrderData.Row, deviceId, arrangementOrderData.Id);
            SaveArrangementInfo(order, dcLink, null, null);
            return;
        }

        // The new device always goes into the last row. On an even row it is placed one column
        // right of the largest column in any row: with max column 3 and last row 2 it lands at (4,
        // 2).
        var (maxColumn, newRow) = GetMaxColumnAndRow(arrangementOrder);
        var newColumn = maxColumn + 1;
        if (newRow % 2 == 0)
        {
            var rightmostOrder = new ArrangementOrderData(newColumn, newRow, deviceId, connectedDeviceId);
            SaveArrangementInfo(rightmostOrder, dcLink, null, null);
            return;
        }

        // On an odd row the device is placed at column 0 and every item in that row shifts right:
        // columns 0, 1, 2 in row 1 become 1, 2, 3. The list is read again because the earlier list
        // may have been changed by the partner search.
        newColumn = 0;
        foreach (var item in GetArrangementOrder(dcLink).Where((ArrangementOrderData x) => x.Row == newRow))
        {
            item.Column++;
            SaveArrangementInfo(item, dcLink, null, null);
        }

        var leftmostOrder = new ArrangementOrderData(newColumn, newRow, deviceId, connectedDeviceId);
        SaveArrangementInfo(leftmostOrder, dcLink, null, null);
    }

    /// <summary>
    /// Routes one entry to the first owner whose Id matches, in this order: axis connection, line
    /// module primary container, clearance list, braking module, CSM device, capacitor module. If
    /// no owner matches, nothing is written. The dispatcher and graph parameters are not read here.
    /// </summary>
    public void SaveArrangementInfo(ArrangementOrderData arrangementOrder, IExtensibleGroup dcLink, IGraphChangeDispatcher dispatcher, IGraph graph)
    {
        ArgumentNullException.ThrowIfNull(dcLink, nameof(dcLink));
        var logicalConnection = dcLink.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).FirstOrDefault(x => x.Target.Id == arrangementOrder.Id);
        if (logicalConnection != null)
        {
            WriteArrangementInfo(logicalConnection, arrangementOrder);
            if (string.IsNullOrEmpty(arrangementOrder.ConnectedId))
            {
                return;
            }
            
            // For a paired axis, the partner's connection receives the same cell with the link
            // pointing back, so both sides of the pair stay consistent.
            var readOnlyLogicalConnection = dcLink.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).FirstOrDefault(x => x.Target.Id == arrangementOrder.ConnectedId);
            if (readOnlyLogicalConnection != null)
            {
                WriteArrangementInfo(readOnlyLogicalConnection,
                    new ArrangementOrderData(arrangementOrder.Column, arrangementOrder.Row,
                        arrangementOrder.ConnectedId, arrangementOrder.Id));
            }
            return;
        }

        var primaryContainer = dcLink.GetDevices().SelectMany(d => ParallelLineModuleArticleHelper.GetPrimaryContainers(d))
            .FirstOrDefault(x => x.Id == arrangementOrder.Id);
        if (primaryContainer != null)
        {
            WriteArrangementInfo(primaryContainer, arrangementOrder);
            return;
        }
        
        var clearances = GetClearances(dcLink);
        // A clearance is updated by removing its old entry and appending the new one. Since the
        // whole list is stored again, entry order inside the stored list can change, while
        // GetArrangementOrder re-sorts it anyway.
        if (clearances.RemoveAll((ArrangementOrderData x) => x.Id == arrangementOrder.Id) != 0)
        {
            clearances.Add(arrangementOrder);
            SaveClearanceOrderData(clearances, dcLink);
            return;
        }
        
        var brakingModuleContainer = dcLink.GetContainers()
            .FirstOrDefault((IArticleContainer ac) => ac.ContainerType == "BrakingModule");
        if (brakingModuleContainer.RestoreString("BrakingModuleId") == arrangementOrder.Id)
        {
            WriteArrangementInfo(brakingModuleContainer, arrangementOrder);
            return;
        }
        
        var readOnlyDevice = GetCsmDevices(dcLink)?.FirstOrDefault((IDevice x) =>
                                 x.Id == arrangementOrder.Id);
        if (readOnlyDevice != null)
        {
            WriteArrangementInfo(readOnlyDevice, arrangementOrder);
            return;
        }
        
        var readOnlyCapacitor = GetCapacitorModules(dcLink).FirstOrDefault(
            (IArticle capacitor) => capacitor.Id == arrangementOrder.Id);
        if (readOnlyCapacitor != null)
        {
            WriteArrangementInfo(readOnlyCapacitor, arrangementOrder);
        }
    }

    /// <summary>
    /// Stores the whole list under the clearance-order key, replacing what was there; an empty
    /// sequence stores an empty list.
    /// </summary>
    public static void SaveClearanceOrderData(IEnumerable<ArrangementOrderData> arrangementOrders,
        IPropertyContainer dcLink)
    {
        dcLink.StoreListJson("DcLinkClearanceOrder", arrangementOrders);
    }

    /// <summary>
    /// Removes at most one container, the first one typed "DcLinkArrangement" or
    /// "DCLinkBridgesPack". Both clearance lists are then stored as empty lists rather than
    /// deleted.
    /// </summary>
    public static void RemoveArrangementArticles(IExtensibleGroup dcLink)
    {
        var articleContainer = dcLink.GetContainers().FirstOrDefault((IArticleContainer ac) => ac.ContainerType == "DcLinkArrangement" || ac.ContainerType == "DCLinkBridgesPack");
        if (articleContainer != null)
        {
            dcLink.Remove(articleContainer);
        }

        SaveClearanceOrderData(Array.Empty<ArrangementOrderData>(), dcLink);
        dcLink.StoreListJson("DcLinkClearances", Array.Empty<ArrangementOrderData>());
    }

    /// <summary>
    /// Unlike RemoveArrangementArticles, this removes every container of the three listed types and
    /// leaves the clearance lists untouched.
    /// </summary>
    public static void RemoveAllArrangementArticles(IExtensibleGroup dcLink)
    {
        ArgumentNullException.ThrowIfNull(dcLink, nameof(dcLink));
        var articleContainer = dcLink.GetContainers().Where(ac => ac.ContainerType == "DcLinkArrangement" || ac.ContainerType == "DCLinkBridgesPack" || ac.ContainerType == "ControlSupplyModule").ToArray();
        dcLink.Remove(articleContainer);
    }

    /// <summary>
    /// Positions are cleared before the article containers are removed, so any braking or capacitor
    /// containers still present lose their positions, and the arrangement articles go afterwards.
    /// </summary>
    public void ResetArrangement(IExtensibleGroup dcLink)
    {
        ArgumentNullException.ThrowIfNull(dcLink, nameof(dcLink));
        RemoveArrangementOrder(dcLink);
        RemoveAllArrangementArticles(dcLink);
    }
}
