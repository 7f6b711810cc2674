/*
 * Lays out network groups on a canvas without overlaps. PlaceGroup and PlaceGroupOnBlankArea call
 * each other: a group's devices and subgroups are first laid out in local coordinates from (0,0),
 * the bounding block is measured, and FindFreePositionForRect finds a free spot for that block
 * among the caller's occupied areas before every device position is shifted into place. Free spots
 * are searched by stepping right past overlaps and wrapping to a new row when x passes 1000.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Graph;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Helper.PlacementService;

internal static class PlacementServiceHelper
{
    public static Point FindFreePositionForRect(IEnumerable<Rect> occupiedAreas, Size size, Point startLocation,
        ImageTypes imageType)
    {
        // The areas are materialised once because the loop below scans them on every step.
        IList<Rect> occupiedAreaList = occupiedAreas as IList<Rect> ?? occupiedAreas.ToList();
        Rect rect = new Rect(startLocation, size);
        Rect noIntersection = new Rect(0.0, 0.0, 0.0, 0.0);
        bool isFree;
        do
        {
            // FirstOrDefault returns an all-zero Rect when nothing overlaps, which is what the
            // equality check detects.
            Rect intersectedArea = occupiedAreaList.IntersectsWith(rect);
            isFree = intersectedArea.Equals(noIntersection);
            if (!isFree)
            {
                rect.Location = GetNextDesiredLocationForRect(rect, intersectedArea, startLocation.X, imageType);
            }
        }
        while (!isFree);

        return rect.Location;
    }

    private static Point GetNextDesiredLocationForRect(Rect rect, Rect intersectedArea, double startX,
        ImageTypes imageType)
    {
        // With rect X 0 and width 100 against a blocking area 150 wide, x becomes 100 + 150 - 20 =
        // 230.
        double x = rect.Right + intersectedArea.Width - 20.0;
        double y = rect.Y;
        if (x > 1000.0)
        {
            x = startX;
            y = GetNextY(y, imageType);
        }

        return new Point(x, y);
    }

    private static double GetNextY(double y, ImageTypes imageType)
    {
        // Each row is 200 below the last (100 + 40 + 60), or 229.5 for optional-package images.
        return y + 100.0 + 40.0 + 60.0 + (imageType == ImageTypes.OptionalPackage ? 29.5 : 0.0);
    }

    private static Rect IntersectsWith(this IEnumerable<Rect> areas, Rect rect)
    {
        // Shrinking by 0.001 per side lets rectangles that only share an edge count as free.
        Rect smallRect = new Rect(rect.X + 0.001, rect.Y + 0.001, rect.Width - 0.002, rect.Height - 0.002);
        return areas.FirstOrDefault(delegate(Rect area) { return area.IntersectsWith(smallRect); });
    }

    public static PlacementInfo PlaceGroup(PlacementInfo objectInfo)
    {
        var placementInfo = PlaceGroupOnBlankArea(objectInfo);
        // The block size runs from the local origin to the furthest right and bottom edges of the
        // local layout.
        double blockWidth = (placementInfo.OccupiedAreas.Any() ? placementInfo.OccupiedAreas.Max((Rect rect) => rect.Right) : 0.0);
        double blockHeight = (placementInfo.OccupiedAreas.Any() ? placementInfo.OccupiedAreas.Max((Rect rect) => rect.Bottom) : 0.0);
        Size size = new Size(blockWidth, blockHeight);
        Point point = FindFreePositionForRect(objectInfo.OccupiedAreas, size,
            new Point(objectInfo.CurrentX, objectInfo.CurrentY), objectInfo.ImageType);
        foreach (var item in placementInfo.PlacementData)
        {
            var placementData = item.Item2;
            placementData.X += point.X;
            placementData.Y += point.Y;
            objectInfo.PlacementData.Add(item);
        }

        // A 60-wide margin is reserved to the right of the block so the next group keeps its
        // distance.
        Size reservedSize = new Size(size.Width + 60.0, size.Height);
        objectInfo.OccupiedAreas.Add(new Rect(point, reservedSize));
        return objectInfo;
    }

    private static PlacementInfo PlaceGroupOnBlankArea(PlacementInfo info)
    {
        var solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
        var placementInfo = new PlacementInfo
        {
            GroupToPlace = info.GroupToPlace,
            CurrentX = 0.0,
            CurrentY = 0.0,
            ImageType = info.ImageType,
            OccupiedAreas = new List<Rect>(),
            PlacementData = []
        };

        foreach (var item in info.GroupToPlace.Devices)
        {
            Size deviceSize = NetworkConfiguratorPlacementHelper.GetDeviceSize(item.Device, solutionGraph,
                info.ImageType);
            var point = FindFreePositionForRect(placementInfo.OccupiedAreas, deviceSize,
                new Point(placementInfo.CurrentX, placementInfo.CurrentY), info.ImageType);
            placementInfo.OccupiedAreas.Add(new Rect(point, deviceSize));

            NetworkPlacementData data = new(true, true, point.X, point.Y);

            placementInfo.PlacementData.Add(new Tuple<Device, NetworkPlacementData>(item.Device, data));
        }

        if (placementInfo.OccupiedAreas.Any())
        {
            placementInfo.CurrentY = placementInfo.OccupiedAreas.Max((Rect item) => item.Bottom);
        }

        foreach (var subGroup in info.GroupToPlace.SubGroups)
        {
            // Subgroups are indented by 60 and placed recursively into this local layout.
            placementInfo.CurrentX = 60.0;
            placementInfo.GroupToPlace = subGroup;
            placementInfo = PlaceGroup(placementInfo);
            // Unless the group's first device asks for horizontal children, the next subgroup
            // starts below the one just placed, whose reserved area was added last; horizontal
            // subgroups keep the same Y and are pushed rightward by the free-spot search.
            if (!info.GroupToPlace.Devices.Any()
                || info.GroupToPlace.Devices.First().GroupInfo.ChildrenGroupsOrientation !=
                NetworkingGroupHelper.ChildrenGroupsOrientation.Horizontal)
            {
                placementInfo.CurrentY = placementInfo.OccupiedAreas.Last().Bottom;
            }
        }

        return placementInfo;
    }
}
