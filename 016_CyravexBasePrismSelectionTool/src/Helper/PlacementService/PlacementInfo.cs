using System;
using System.Collections.Generic;
using System.Windows;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.Helper.PlacementService;

/// <summary>
/// Information about the physical placement of a group (device or group of devices).
/// </summary>
internal class PlacementInfo
{
    /// <summary>
    /// Mutable state carried through the placement of one group: the cursor position and the areas
    /// already taken.
    /// </summary>
    public double CurrentX;
    public double CurrentY;
    public ImageTypes ImageType;
    public Group GroupToPlace;
    public List<Rect> OccupiedAreas;
    public List<Tuple<Device, NetworkPlacementData>> PlacementData;
}
