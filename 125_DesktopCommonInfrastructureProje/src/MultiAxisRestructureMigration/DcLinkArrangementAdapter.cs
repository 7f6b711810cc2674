/*
 * Places a device into a DC link's grid of column and row positions and writes the result back to
 * the model. Positions are gathered from four stores: line-module devices, axis logical
 * connections, a JSON clearance list on the DC link, and a braking-module container. They are
 * merged and sorted by row, then column. A new device either takes a partner's position or goes to
 * the row with the highest number. SaveArrangementInfo then routes each changed entry back to
 * whichever store holds its id.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.Plugin.Mediator;

namespace Desktop.Common.Infrastructure.ProjectMigration.MultiAxisRestructureMigration;

/// <summary>Adapts the arrangement order of DC links from the old to the new model.</summary>
public static class DcLinkArrangementAdapter
{
    /// <summary>
    /// Adds a position for deviceId unless the DC link has no positions yet or already has one for
    /// this device. Paired devices share a single cell.
    /// </summary>
    public static void AddArrangementOrderInformation(IExtensibleGroup dcLink, string deviceId, string connectedDeviceId)
    {
        // Reads a fresh merged snapshot. The entries are new objects, so changing them alters
        // nothing until they are saved.
        var arrangementOrders = GetArrangementOrder(dcLink);

        if (arrangementOrders.Count < 1 || arrangementOrders.Any(i => i.Id == deviceId))
        {
            return;
        }

        // A partner is the entry for connectedDeviceId, or any entry that already names deviceId
        // as its connected device.
        var arrangementOfConnected = arrangementOrders.FirstOrDefault(x => x.Id == connectedDeviceId || x.ConnectedId == deviceId);

        if (arrangementOfConnected is not null)
        {
            // The device takes the partner's column and row and records the partner as its
            // connected device. Saving through an axis connection also mirrors the link onto the
            // partner.
            SaveArrangementInfo(new ArrangementOrderData(arrangementOfConnected.Column, arrangementOfConnected.Row, deviceId, arrangementOfConnected.Id), dcLink);
            return;
        }

        // Both maxima are taken over all entries, not only the last row. For example, with (0,0),
        // (1,0) and (2,1) the result is column 2, row 1.
        var (column, row) = GetMaxColumnAndRow(arrangementOrders);
        var newRow = row;
        var newColumn = column + 1;

        // Even rows grow to the right. With a maximum of column 2 in row 0, the device goes to
        // (3,0).
        if (newRow % 2 == 0)
        {
            SaveArrangementInfo(new ArrangementOrderData(newColumn, newRow, deviceId, connectedDeviceId), dcLink);
            return;
        }

        // shift the entire row to the right
        newColumn = 0;

        // Odd rows grow from the left. Every entry in that row moves one column right before the
        // new device is written at column 0, so no two entries share a cell.
        foreach (var arrangement in GetArrangementOrder(dcLink).Where(x => x.Row == newRow))
        {
            arrangement.Column++;
            SaveArrangementInfo(arrangement, dcLink);
        }

        SaveArrangementInfo(new ArrangementOrderData(newColumn, newRow, deviceId, connectedDeviceId), dcLink);
    }

    // sort them row wise
    private static int CompareArrangements(ArrangementOrderData x, ArrangementOrderData y)
    {
        return x.Row == y.Row
            ? x.Column.CompareTo(y.Column)
            : x.Row.CompareTo(y.Row);
    }

    /// <summary>
    /// Starts from zero, so an empty sequence gives (0,0) and negative values never raise a
    /// maximum.
    /// </summary>
    private static (int Column, int Row) GetMaxColumnAndRow(IEnumerable<ArrangementOrderData> items)
    {
        ArgumentNullException.ThrowIfNull(items);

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

        return (Column: maxColumn, Row: maxRow);
    }

    /// <summary>
    /// Clearances exist only as a JSON list stored on the DC link itself, not as separate objects.
    /// </summary>
    private static List<ArrangementOrderData> GetClearances(IReadOnlyPropertyContainer dcLink)
    {
        return dcLink.RestoreListJson<ArrangementOrderData>("DcLinkClearanceOrder");
    }

    /// <summary>
    /// Lazily yields devices whose type id equals the line-module GUID's string form. A device is
    /// skipped unless both column and row are stored. No connected id is passed for these entries.
    /// </summary>
    private static IEnumerable<ArrangementOrderData> GetLineModules(IReadOnlyGroup dcLink)
    {
        foreach (var device in dcLink.GetDevices().Where(d => d.DeviceType.DeviceTypeId == Guids4Plugin.LineModuleDeviceTypeId.ToString()))
        {
            var column = device.RestoreInt("DcLinkArrangementColumn");
            var row = device.RestoreInt("DcLinkArrangementRow");

            if (row.HasValue && column.HasValue)
            {
                yield return new ArrangementOrderData(column.Value, row.Value, device.Id);
            }
        }
    }

    /// <summary>
    /// Uses only the first braking-module container. It returns null if the column, the row or the
    /// module id is missing.
    /// </summary>
    private static ArrangementOrderData? GetBrakingModule(IReadOnlyExtensibleGroup dcLink)
    {
        var brakingModuleContainer = dcLink.GetContainers().FirstOrDefault(ac => ac.ContainerType == "BrakingModule");

        if (brakingModuleContainer is null)
        {
            return null;
        }

        var column = brakingModuleContainer.RestoreInt("DcLinkArrangementColumn");
        var row = brakingModuleContainer.RestoreInt("DcLinkArrangementRow");
        var brakingModuleId = brakingModuleContainer.RestoreString("BrakingModuleId");

        if (!row.HasValue || !column.HasValue || string.IsNullOrEmpty(brakingModuleId))
        {
            return null;
        }

        return new ArrangementOrderData(column.Value, row.Value, brakingModuleId);
    }

    /// <summary>
    /// Removes the connected-id key when there is no partner, so an earlier pairing does not remain
    /// stored.
    /// </summary>
    private static void WriteArrangementInfo(IPropertyContainer container, ArrangementOrderData data)
    {
        container.StoreInt("DcLinkArrangementColumn", data.Column);
        container.StoreInt("DcLinkArrangementRow", data.Row);
        if (string.IsNullOrEmpty(data.ConnectedId))
        {
            container.DeleteString("DcLinkArrangementConnectedDeviceId");
        }
        else
        {
            container.StoreString("DcLinkArrangementConnectedDeviceId", data.ConnectedId);
        }
    }

    /// <summary>
    /// The order is line modules, axis connections, clearances, braking module. The final sort by
    /// row and then column decides the result, and List.Sort does not keep the order of equal
    /// entries.
    /// </summary>
    private static List<ArrangementOrderData> GetArrangementOrder(IReadOnlyExtensibleGroup dcLink)
    {
        ArgumentNullException.ThrowIfNull(dcLink);

        var retVal = new List<ArrangementOrderData>(GetLineModules(dcLink));
        var axisConnectedArrangements = new LogicalConnectionWrapper(dcLink, LogicalConnectionGuids.DcLinkAxisConnection).GetConnections();

        foreach (var logicalConnection in axisConnectedArrangements)
        {
            var column = logicalConnection.RestoreInt("DcLinkArrangementColumn");
            var row = logicalConnection.RestoreInt("DcLinkArrangementRow");
            var connectedToDevice = logicalConnection.RestoreString("DcLinkArrangementConnectedDeviceId");

            if (row is not null && column is not null)
            {
                // The id of an axis entry is the connection's target device, not the connection
                // itself.
                retVal.Add(new ArrangementOrderData(column.Value, row.Value, logicalConnection.Target.Id, connectedToDevice));
            }
        }

        retVal.AddRange(GetClearances(dcLink));

        var brakingModuleData = GetBrakingModule(dcLink);

        if (brakingModuleData is not null)
        {
            retVal.Add(brakingModuleData);
        }

        retVal.Sort(CompareArrangements);

        return retVal;
    }

    /// <summary>
    /// Looks up the id in a fixed order: axis connection, then device, then clearance list, then
    /// braking module. If nothing matches, nothing is written.
    /// </summary>
    private static void SaveArrangementInfo(ArrangementOrderData arrangementOrder, IExtensibleGroup dcLink, IGraphChangeDispatcher dispatcher = null, IGraph graph = null)
    {
        ArgumentNullException.ThrowIfNull(dcLink);

        var connection = ((IReadOnlyLogicalConnectable)dcLink).GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).FirstOrDefault(x => x.Target.Id == arrangementOrder.Id);

        if (connection is not null)
        {
            WriteArrangementInfo(connection, arrangementOrder);

            if (string.IsNullOrEmpty(arrangementOrder.ConnectedId))
            {
                return;
            }

            // The partner receives the same cell with the two ids swapped, so each side points to
            // the other.
            var connectedDevice = ((IReadOnlyLogicalConnectable)dcLink).GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection)
                .FirstOrDefault(x => x.Target.Id == arrangementOrder.ConnectedId);

            if (connectedDevice is not null)
            {
                WriteArrangementInfo(connectedDevice, new ArrangementOrderData(arrangementOrder.Column, arrangementOrder.Row, arrangementOrder.ConnectedId,
                    arrangementOrder.Id));
            }

            return;
        }

        var directConnection = dcLink.GetDevices().FirstOrDefault(x => x.Id == arrangementOrder.Id);

        if (directConnection !=
null)
        {
            WriteArrangementInfo(directConnection, arrangementOrder);
            return;
        }

        var clearances = GetClearances(dcLink);

        // Only an existing clearance is replaced. Its old copy is removed, the new data is
        // appended, and the whole list is written back; reads re-sort it anyway.
        if (clearances.RemoveAll(x => x.Id == arrangementOrder.Id) != 0)
        {
            clearances.Add(arrangementOrder);
            SaveClearanceOrderData(clearances, dcLink);
            return;
        }

        var brakingModule = dcLink.GetContainers().FirstOrDefault(ac => ac.ContainerType == "BrakingModule");

        var brakingModuleId = brakingModule?.RestoreString("BrakingModuleId");

        // When no container exists, brakingModuleId is null, so the null check on the container
        // decides the outcome.
        if (brakingModule is not null && brakingModuleId == arrangementOrder.Id)
        {
            WriteArrangementInfo(brakingModule, arrangementOrder);
        }
    }

    private static void SaveClearanceOrderData(IEnumerable<ArrangementOrderData> arrangementOrders, IPropertyContainer dcLink)
    {
        dcLink.StoreListJson("DcLinkClearanceOrder", arrangementOrders);
    }
}
