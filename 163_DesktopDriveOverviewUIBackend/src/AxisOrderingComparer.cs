/*
 * Orders axis rows for the drive overview according to a sorting mode that is set on the comparer
 * before sorting. Each mode compares four string keys in its own priority: controller index, group
 * (ParentId), name and DC link index. It moves on to the next key only on a tie. Empty or null
 * keys rank before any non-empty key, and a null axis is treated as having null keys throughout.
 */
using Desktop.DriveOverview.UI.Backend.DeviceModels;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Desktop.DriveOverview.UI.Backend;

public class AxisOrderingComparer : Comparer<AxisModel>
{
    /// <summary>
    /// Read on each call to Compare, so it should be set before a sort starts.
    /// </summary>
    public DriveOverViewSorting SortingMode { get; set; }

    public override int Compare(AxisModel x, AxisModel y)
    {
        switch (SortingMode)
        {
            case DriveOverViewSorting.Standard:
                // Standard reports every pair as equal, so no key is compared.
                return 0;
            case DriveOverViewSorting.ByGroup:
                return CompareByGroupNameDcLinkController(x, y);
            case DriveOverViewSorting.ByDcLink:
                return CompareByDcLinkNameController(x, y);
            case DriveOverViewSorting.ByController:
                return CompareByControllerNameDcLink(x, y);
            default:
                // Any value outside the four handled modes throws instead of producing an order.
                throw new InvalidOperationException("Invalid value for SortingMode");
        }
    }

    /// <summary>
    /// Null and empty count as the same value and rank lowest; two non-empty strings use
    /// string.Compare with the current culture. Example: (null, "") gives 0 and ("", "B") gives -1.
    /// </summary>
    private int StringCompare(string a, string b)
    {
        if (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b))
        {
            return 0;
        }

        if (string.IsNullOrEmpty(a))
        {
            return -1;
        }

        if (string.IsNullOrEmpty(b))
        {
            return 1;
        }

        return string.Compare(a, b);
    }

    private int CompareByControllerNameDcLink(AxisModel AxisA, AxisModel AxisB)
    {
        // Each key is compared once to test for a tie and again to return the result, so the first
        // non-zero key decides. Example: controller indexes "1" and "2" give a negative result
        // before group or name are read.
        if (this.StringCompare(AxisA?.MotionController?.AssociatedIndex, AxisB?.MotionController?.AssociatedIndex) != 0)
            return this.StringCompare(AxisA?.MotionController?.AssociatedIndex, AxisB?.MotionController?.AssociatedIndex);

        if (this.StringCompare(AxisA?.ParentId, AxisB?.ParentId) != 0)
            return this.StringCompare(AxisA?.ParentId, AxisB?.ParentId);

        if (this.StringCompare(AxisA?.Name, AxisB?.Name) != 0)
            return this.StringCompare(AxisA?.Name, AxisB?.Name);

        if (this.StringCompare(AxisA?.DcLink?.AssociatedIndex, AxisB?.DcLink?.AssociatedIndex) != 0)
            return this.StringCompare(AxisA?.DcLink?.AssociatedIndex, AxisB?.DcLink?.AssociatedIndex);

        return 0;
    }

    private int CompareByDcLinkNameController(AxisModel AxisA, AxisModel AxisB)
    {
        // DC link index comes first here, then group, name and finally controller index.
        if (this.StringCompare(AxisA?.DcLink?.AssociatedIndex, AxisB?.DcLink?.AssociatedIndex) != 0)
            return this.StringCompare(AxisA?.DcLink?.AssociatedIndex, AxisB?.DcLink?.AssociatedIndex);

        if (this.StringCompare(AxisA?.ParentId, AxisB?.ParentId) != 0)
            return this.StringCompare(AxisA?.ParentId, AxisB?.ParentId);

        if (this.StringCompare(AxisA?.Name, AxisB?.Name) != 0)
            return this.StringCompare(AxisA?.Name, AxisB?.Name);

        if (this.StringCompare(AxisA?.MotionController?.AssociatedIndex, AxisB?.MotionController?.AssociatedIndex) != 0)
            return this.StringCompare(AxisA?.MotionController?.AssociatedIndex, AxisB?.MotionController?.AssociatedIndex);

        return 0;

    }

    private int CompareByGroupNameDcLinkController(AxisModel AxisA, AxisModel AxisB)
    {
        // Group comes first here, then name, DC link index and finally controller index.
        if (this.StringCompare(AxisA?.ParentId, AxisB?.ParentId) != 0)
            return this.StringCompare(AxisA?.ParentId, AxisB?.ParentId);

        if (this.StringCompare(AxisA?.Name, AxisB?.Name) != 0)
            return this.StringCompare(AxisA?.Name, AxisB?.Name);

        if (this.StringCompare(AxisA?.DcLink?.AssociatedIndex, AxisB?.DcLink?.AssociatedIndex) != 0)
            return this.StringCompare(AxisA?.DcLink?.AssociatedIndex, AxisB?.DcLink?.AssociatedIndex);

        if (this.StringCompare(AxisA?.MotionController?.AssociatedIndex, AxisB?.MotionController?.AssociatedIndex) != 0)
            return this.StringCompare(AxisA?.MotionController?.AssociatedIndex, AxisB?.MotionController?.AssociatedIndex);

        return 0;

    }

}
