/*
 * Reorders DRIVE-CLiQ endpoints so that those on a DC link come first and those without one
 * follow. Endpoints are gathered into line-module groups and axis groups, and each group's DC link
 * and position are looked up in the arrangement data given to the constructor. Groups sharing a DC
 * link are sorted by that position, with line modules optionally first. DC links holding a line
 * module come ahead of the rest. The groups are then flattened back into one endpoint sequence,
 * and combi line modules pull in the endpoints of their internal axes.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.DQ.DomainServices.EndpointArrangement.SinamicsS120.Comparers;
using Shared.DQ.DomainServices.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.DQ.DomainServices.EndpointArrangement.SinamicsS120.SubArrangers
{
    /// <summary>
    /// This arranger assumes the DC-Link setup topology from xcq
    /// </summary>
    public sealed class DcLinkArranger
    {
        private readonly IEnumerable<DcLinkForDQ> _dcLinkInfos;
        private readonly LineModuleGroupItemComparer _lineModuleGroupItemComparer;
        /// <summary>
        /// When true, line-module groups come before axis groups inside each DC link, whatever
        /// their arrangement index.
        /// </summary>
        private readonly bool _hasLineModulePriority;

        public DcLinkArranger(IEnumerable<DcLinkForDQ> dcLinkInfos) : this(dcLinkInfos, false)
        {
        }

        public DcLinkArranger(IEnumerable<DcLinkForDQ> dcLinkInfos, bool hasLineModulePriority)
        {
            // Materialized once because GetPositionInfo scans the arrangements again for every
            // group.
            _dcLinkInfos = dcLinkInfos.ToArray();
            _lineModuleGroupItemComparer = new LineModuleGroupItemComparer();
            _hasLineModulePriority = hasLineModulePriority;
        }

        /// <summary>
        /// Endpoints whose grouping type is neither line module nor axis do not appear in the
        /// result, and the returned sequence is evaluated lazily.
        /// </summary>
        public IEnumerable<DriveCliqEndpoint> ArrangeDcLinks(IEnumerable<DriveCliqEndpoint> endpoints)
        {
            if (endpoints == null)
            {
                return Array.Empty<DriveCliqEndpoint>();
            }

            var lineModuleGroups = GetLineModules(endpoints);
            // Endpoints already taken by a line-module group, including combi internal axes, are
            // removed so that they are not grouped a second time as axes.
            var axisGroups = GetAxes(endpoints.Except(lineModuleGroups.SelectMany(g => g.Endpoints)));
            var dcLinkAxisGroups = axisGroups.Where(g => !string.IsNullOrEmpty(g.DcLinkId));
            var nonDcLinkAxisGroups = axisGroups.Where(g => string.IsNullOrEmpty(g.DcLinkId));

            // Line-module groups missing from every arrangement have a null DcLinkId and are
            // collected into one shared group here. Their Index of -1 sorts them first within it.
            var dcLinkItems =
                lineModuleGroups
                .Concat(dcLinkAxisGroups)
                .GroupBy(item => item.DcLinkId)
                .Select(dcLink => new
                {
                    DcLinkId = dcLink.Key,
                    EndpointGroups = OrderDcLinkItems(dcLink)
                })
                // This will ensure that DC-Link with line modules comes first if there is no line module priority
                .OrderByDescending(dcLink => dcLink.EndpointGroups.Any(g => g.Type == EndpointGroupType.LineModule))
                .SelectMany(dcLink => dcLink.EndpointGroups.SelectMany(g => g.Endpoints));

            var nonDcLinkItemsOrdered = OrderNonDcLinkItems(nonDcLinkAxisGroups);
            var nonDcLinkItems = nonDcLinkItemsOrdered.SelectMany(g => g.Endpoints);

            return dcLinkItems.Concat(nonDcLinkItems);
        }

        /// <summary>
        /// Example: axis index 0, line module index 2 and axis index 1 give line module 2, axis 0,
        /// axis 1 with priority, and axis 0, axis 1, line module 2 without it.
        /// </summary>
        private IEnumerable<EndpointGroup> OrderDcLinkItems(IEnumerable<EndpointGroup> items)
        {
            if (_hasLineModulePriority == true)
            {
                return items
                    .OrderByDescending(item => item.Type == EndpointGroupType.LineModule)
                    .ThenBy(item => item.Index);
            }

            return items.OrderBy(item => item.Index);
        }

        /// <summary>
        /// The line-module device type goes first, and other device types keep their order of first
        /// appearance. Groups are sorted by the main endpoint's parent name within each device
        /// type.
        /// </summary>
        private static IEnumerable<EndpointGroup> OrderNonDcLinkItems(IEnumerable<EndpointGroup> items)
        {
            // Group and order by the device type because the current xcq devices object does not contain the group id of HI-Function.
            return items.GroupBy(item => item.MainEndpoint.EndpointDevice.GetDeviceType())
                        .OrderByDescending(x => x.Key == EndpointDeviceType.LineModule)
                        .SelectMany(x => x.OrderBy(item => item.MainEndpoint.ParentName));
        }

        private IEnumerable<EndpointGroup> GetLineModules(IEnumerable<DriveCliqEndpoint> endpoints)
        {
            return endpoints
                .Where(e => e.GroupingInfo?.GroupType == EndpointGroupType.LineModule)
                .GroupBy(e => e.GroupingInfo.GroupId)
                .Select(group =>
                {
                    // An id missing from every arrangement gives a null DcLinkId and an Index of
                    // -1.
                    var positionInfo = GetPositionInfo(group.Key);

                    IEnumerable<DriveCliqEndpoint> endpointsForGroup = group.OrderBy(x => x, _lineModuleGroupItemComparer);
                    // The comparer decides which endpoint leads the group, and that endpoint's
                    // device decides whether combi axes are added.
                    var mainEndpoint = endpointsForGroup.First();

                    if (mainEndpoint.IsCombiLineModule())
                    {
                        // Add those combi internal axes
                        var combiInternalEndpoints = GetCombiInternalEndpoints(mainEndpoint, endpoints);
                        endpointsForGroup = endpointsForGroup.Concat(combiInternalEndpoints);
                    }

                    return new EndpointGroup(
                                  Id: group.Key,
                                  DcLinkId: positionInfo?.DcLinkId,
                                  Index: positionInfo?.Index ?? -1,
                                  Type: EndpointGroupType.LineModule,
                                  Endpoints: endpointsForGroup,
                                  MainEndpoint: mainEndpoint);
                });
        }

        private IEnumerable<EndpointGroup> GetAxes(IEnumerable<DriveCliqEndpoint> endpoints)
        {
            // Axis endpoints are keyed by the master axis id, either their own or that of their
            // related converter. Endpoints with no converter or no axes get a null key and share
            // one group.
            return endpoints
                .Where(e => e.GroupingInfo?.GroupType == EndpointGroupType.Axis)
                .GroupBy(e =>
                {
                    if (e.EndpointDevice.IsMotorModuleOrFrequencyConverter())
                    {
                        return e.GetAxes()?.Master.Id;
                    }
                    // The converter is looked up only among the endpoints passed in, which no
                    // longer include line-module endpoints.
                    var converter = endpoints.GetRelatedConverter(e);
                    if (converter == null)
                    {
                        return null;
                    }
                    return converter.GetAxes()?.Master.Id;
                })
                .Select(group =>
                {
                    var positionInfo = GetPositionInfo(group.Key);

                    // The comparer is given the group key, and the first endpoint after sorting
                    // becomes the main endpoint.
                    var endpointsForGroup = group.OrderBy(x => x, new AxisGroupItemComparer(group.Key));
                    return new EndpointGroup(
                                  Id: group.Key,
                                  DcLinkId: positionInfo?.DcLinkId,
                                  Index: positionInfo?.Index ?? -1,
                                  Type: EndpointGroupType.Axis,
                                  Endpoints: endpointsForGroup,
                                  MainEndpoint: endpointsForGroup.First());
                });
        }

        /// <summary>
        /// Internal axes are appended in slot order: spindle, then feeds 1 to 3. A slot with no
        /// axis adds nothing.
        /// </summary>
        private IEnumerable<DriveCliqEndpoint> GetCombiInternalEndpoints(DriveCliqEndpoint combiEndpoint, IEnumerable<DriveCliqEndpoint> endpoints)
        {
            return
                GetCombiInternalAxisEndpoints(CombiSlotType.Spindle, combiEndpoint, endpoints)
                .Concat(GetCombiInternalAxisEndpoints(CombiSlotType.Feed1, combiEndpoint, endpoints))
                .Concat(GetCombiInternalAxisEndpoints(CombiSlotType.Feed2, combiEndpoint, endpoints))
                .Concat(GetCombiInternalAxisEndpoints(CombiSlotType.Feed3, combiEndpoint, endpoints));
        }

        private IEnumerable<DriveCliqEndpoint> GetCombiInternalAxisEndpoints(CombiSlotType combiSlotType, DriveCliqEndpoint combiEndpoint, IEnumerable<DriveCliqEndpoint> endpoints)
        {
            // Without an InternalAxes property or an entry for the slot, the result is empty.
            if (combiEndpoint.AdditionalProps.TryGet<IReadOnlyDictionary<CombiSlotType, AxisForDriveCliq>>(EndpointProperties.InternalAxes, out var combiInternalAxes)
                && combiInternalAxes.TryGetValue(combiSlotType, out var axis))
            {
                return endpoints.Where(e => e.GroupingInfo?.GroupId == axis.Id)
                                .OrderBy(e => e, new AxisGroupItemComparer(axis.Id));
            }
            return Array.Empty<DriveCliqEndpoint>();
        }

        /// <summary>
        /// The first DC link whose arrangement contains the id wins. Example: with the arrangement
        /// [LM1, AX1, AX2], the id AX2 yields that DC link's id and index 2.
        /// </summary>
        private (string DcLinkId, int Index)? GetPositionInfo(string itemId)
        {
            foreach (var dcLink in _dcLinkInfos)
            {
                var index = Array.FindIndex(dcLink.Arrangement, x => x.Id == itemId);
                if (index != -1)
                {
                    return (dcLink.Id, index);
                }
            }

            return null;
        }

        private record EndpointGroup(
            string Id,
            string DcLinkId,
            int Index,
            EndpointGroupType Type,
            IEnumerable<DriveCliqEndpoint> Endpoints,
            DriveCliqEndpoint MainEndpoint);
    }
}
