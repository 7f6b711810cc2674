/*
 * Decides whether two axis result sets hold the same axes in the same order, so a caller can tell
 * an unchanged list from a new one. A null set, a null list or a null entry counts as equal only
 * to another null in the same place. A separate helper compares two device models through their
 * own Equals.
 */
using Desktop.DriveOverview.UI.Backend.DeviceModels;

namespace Desktop.DriveOverview.UI.Backend;

public static class AxisDataCompare
{
    public static bool AreEqual(AxisData x, AxisData y)
    {
        if (x == null && y == null)
        {
            return true;
        }

        if (y == null || x == null)
        {
            return false;
        }

        if (x.AxisList == null && y.AxisList == null)
        {
            return true;
        }

        if (y.AxisList == null || x.AxisList == null)
        {
            return false;
        }

        if (y.AxisList.Count != x.AxisList.Count)
        {
            return false;
        }

        for (int i = 0; i < x.AxisList.Count; i++)
        {
            // Order matters: the same axes in a different order count as a change and return
            // false.
            if (!AreEqual(y.AxisList[i], x.AxisList[i]))
            {
                return false;
            }
        }

        return true;
    }

    private static bool AreEqual(AxisModel x, AxisModel y)
    {
        if (x == null && y == null)
        {
            return true;
        }

        if (y == null || x == null)
        {
            return false;
        }

        // What makes two axes equal is decided by AxisModel.Equals.
        return x?.Equals(y) == true;
    }

    public static bool DeviceModelEquality(DeviceModel x, DeviceModel y)
    {
        if (x is null && y is null)
        {
            return true;
        }
        if (x is null)
        {
            return false;
        }
        return x.Equals(y);
    }
}
