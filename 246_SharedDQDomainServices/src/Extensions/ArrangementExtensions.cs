/*
 * Works out whether two DRIVE-CLiQ endpoints lie in the same arrangement row, and the summed width
 * between them. It handles two cases: DC link rows, and a sequence of terminal modules.
 * GetDcLinkItemId maps each endpoint to an arrangement item id, and GetRowWithItems finds the row
 * that holds both ids. AreInSameRow and the DC link GetDistance both build on these two helpers.
 * Null links or endpoints that cannot be mapped give false or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;

namespace Shared.DQ.DomainServices.Extensions;

public static class ArrangementExtensions
{
    /// <summary>
    /// Returns true only when both endpoints map to item ids and some DC link has a row containing
    /// both.
    /// </summary>
    public static bool AreInSameRow(this IEnumerable<DcLinkForDQ> dcLinks, DriveCliqEndpoint endpoint1, DriveCliqEndpoint endpoint2)
    {
        if (dcLinks == null)
            return false;

        var id1 = GetDcLinkItemId(endpoint1);
        var id2 = GetDcLinkItemId(endpoint2);

        if (string.IsNullOrEmpty(id1) || string.IsNullOrEmpty(id2))
            return false;

        return GetRowWithItems(dcLinks, id1, id2).Any();
    }

    public static double? GetDistance(this IEnumerable<DcLinkForDQ> dcLinks, DriveCliqEndpoint endpoint1, DriveCliqEndpoint endpoint2)
    {
        if (dcLinks == null)
            return null;

        var dcLinkItemId1 = GetDcLinkItemId(endpoint1);
        var dcLinkItemId2 = GetDcLinkItemId(endpoint2);

        if (string.IsNullOrEmpty(dcLinkItemId1) || string.IsNullOrEmpty(dcLinkItemId2))
            return null;

        // The items come back ordered by ColIndex, so array positions follow left-to-right column
        // order.
        var rowWithItems = GetRowWithItems(dcLinks, dcLinkItemId1, dcLinkItemId2).ToArray();
        if (rowWithItems.Length == 0)
            return null;

        var index1 = Array.FindIndex(rowWithItems, x => x.Id == dcLinkItemId1);
        var index2 = Array.FindIndex(rowWithItems, x => x.Id == dcLinkItemId2);

        // Two endpoints that map to the same item give null, not zero.
        if (index1 == index2 || index1 == -1 || index2 == -1)
            return null;

        if (index1 > index2)
            (index1, index2) = (index2, index1);

        // Sums widths from the left item up to, but not including, the right one. With widths 10,
        // 20 and 30 and endpoints at positions 0 and 2, the result is 10 + 20 = 30.
        double? distance = 0;

        for (var i = index1; i < index2; i++)
            distance += rowWithItems[i].Width;

        return distance;
    }

    public static double? GetDistance(this IEnumerable<TerminalModuleForDQ> terminalModules, DriveCliqEndpoint endpoint1, DriveCliqEndpoint endpoint2)
    {
        // A terminal module counts only if it has an order number and no grouping info.
        if(!IsSupportedTerminalModule(endpoint1) || !IsSupportedTerminalModule(endpoint2))
            return null;

        var terminalModuleList = terminalModules.ToArray();
        // Positions follow the enumeration order of terminalModules. If both endpoints match the
        // same module, the loop is skipped and 0 is returned.
        var index1 = Array.FindIndex(terminalModuleList, x => x.Id == endpoint1.Id);
        var index2 = Array.FindIndex(terminalModuleList, x => x.Id == endpoint2.Id);

        if (index1 == -1 || index2 == -1)
            return null;

        if (index1 > index2)
            (index1, index2) = (index2, index1);

        double? distance = 0;

        for (var i = index1; i < index2; i++)
            distance += terminalModuleList[i].Width;

        return distance;
    }

    public static string GetDcLinkItemId(DriveCliqEndpoint endpoint)
    {
        if (endpoint == null)
            return null;

        // A motor module is found in the arrangement by the id of its axes' master, while a line
        // module uses its own id; any other device gives null.
        if (endpoint.EndpointDevice.IsMotorModule())
            return endpoint.GetAxes()?.Master?.Id;

        return endpoint.EndpointDevice.IsLineModule() ? endpoint.Id : null;
    }

    public static bool IsSupportedTerminalModule(DriveCliqEndpoint endpoint)
    {
        return endpoint != null &&
               !string.IsNullOrEmpty(endpoint.OrderNumber) &&
               endpoint.GroupingInfo == null;
    }

    /// <summary>
    /// Scans the links in order and returns the first row (items sharing a RowIndex) that holds
    /// both ids, sorted by ColIndex. An empty sequence means no link has such a row.
    /// </summary>
    public static IEnumerable<DcLinkItemForDQ> GetRowWithItems(this IEnumerable<DcLinkForDQ> dcLinks, string dcLinkItemId1, string dcLinkItemId2)
    {
        if (dcLinks == null)
            return [];

        foreach (var ep in dcLinks)
        {
            var foundInRow = ep.Arrangement.GroupBy(x => x.RowIndex)
                .FirstOrDefault(row => row.Any(item => item.Id == dcLinkItemId1) &&
                                       row.Any(item => item.Id == dcLinkItemId2));

            if (foundInRow != null)
                return foundInRow.OrderBy(item => item.ColIndex);
        }

        return [];
    }
}
