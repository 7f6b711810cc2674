/*
 * Clears and fills the assignment data of a DC link group, and works out which power groups an
 * undo, redo or edit touched. CleanUp first calls CleanUpWithoutAssignment, which removes line
 * module devices from the graph and braking module containers from the group. It then deletes the
 * stored assignment properties and resets the power grouping to one default group.
 * SetAssignmentProperties writes the same property keys that CleanUpAssignmentValues deletes, so
 * the two lists must stay in step. The three TryDetermine methods compare old and new power group
 * lists and report the affected groups through PowerGroupChangedEventArgs, returning false when
 * nothing is reported.
 */
using Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Compare = Siemens.Sizer.Significance.Compare;
using GraphChangeReason = Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler.GraphChangeReason;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.DCLink.DomainModel;
using Siemens.Sizer.Significance;

namespace Desktop.DCLink.PlugIn.Types;

using System;
using System.Collections.Generic;
using System.Linq;
using Infrastructure.Adapter.EventHandling;

public static class DCLinkGraphHelper
{
    /// <summary>
    /// Returns the ids of the removed line modules, or an empty array when the group is not a DC
    /// link or the graph is null; braking modules are removed whether or not a graph is given.
    /// </summary>
    public static string[] CleanUpWithoutAssignment(IGraph? graph, IExtensibleGroup? extGroup)
    {
        var removedLineModuleIds = CleanUpLineModules(graph, extGroup);
        CleanUpBrakingModules(extGroup);
        return removedLineModuleIds;
    }

    /// <summary>
    /// Runs the device cleanup before wiping the assignment values and resetting the power groups,
    /// and passes on the removed line module ids unchanged.
    /// </summary>
    public static string[] CleanUp(IGraph? graph, IExtensibleGroup? extGroup)
    {
        var removedLineModuleIds = CleanUpWithoutAssignment(graph, extGroup);
        CleanUpAssignmentValues(extGroup);
        CleanUpPowerGrouping(extGroup);
        return removedLineModuleIds;
    }

    private static string[] CleanUpLineModules(IGraph? graph, IReadOnlyGroup? group)
    {
        // The group counts as a DC link only if its GroupTypeId property equals the DC link type
        // id as a string; any other group, a null group or a null graph yields an empty array.
        if (group is { } dcLink && dcLink.GetProperty("GroupTypeId") == (Guids4Plugin.DcLinkGroupTypeId).ToString() && graph is not null)
        {
            // ToArray fixes the selection before graph.Remove, so the ids returned belong to
            // exactly the devices that were removed.
            var linemodules = dcLink.GetDevices().Where(x => x.DeviceType.DeviceTypeId == Guids4Plugin.LineModuleDeviceTypeId.ToString()).ToArray();
            graph.Remove(linemodules);
            return linemodules.Select(x => x.Id).ToArray();
        }

        return Array.Empty<string>();
    }

    private static void CleanUpAssignmentValues(IPropertyContainer extensibleGroup)
    {
        // Each key here matches a key written by SetAssignmentProperties, including its spelling
        // and value type; a key left out of this list would survive cleanup.
        extensibleGroup.DeleteInt("DCLinkSupplySystem");
        extensibleGroup.DeleteString("DCLinkFrameSize");
        extensibleGroup.DeleteInt("DCLinkLogicalGroup");
        extensibleGroup.DeleteDouble("DCLinkVoltageFromConverter");
        extensibleGroup.DeleteDouble("DCLinkLineVoltage");
        extensibleGroup.DeleteEnum("DCLinkType");
        extensibleGroup.DeleteEnum("DCLinkCertificates");
        extensibleGroup.DeleteInt("DCLinkAmbientTemperature");
        extensibleGroup.DeleteInt("DCLinkInstalllationAltitude");
        extensibleGroup.DeleteBool("DCLinkFluctuationEnabled");
        extensibleGroup.DeleteDouble("DCLinkCalculatedMinUndervoltage");
        extensibleGroup.DeleteEnum("DCLinkLineModuleType");
        extensibleGroup.DeleteEnum("DCLinkCoolingMethod");
    }

    private static void CleanUpBrakingModules(IExtensibleGroup? extensibleGroup)
    {
        if (extensibleGroup is { } dcLink && dcLink.GetProperty("GroupTypeId") == (Guids4Plugin.DcLinkGroupTypeId).ToString())
        {
            // ToList copies the matching containers first, so Remove works against that copy
            // rather than the sequence it changes.
            foreach (var container in dcLink.GetContainers().Where(x => x.ContainerType == "BrakingModule").ToList())
            {
                dcLink.Remove(container);
            }
        }
    }

    private static void CleanUpPowerGrouping(IExtensibleGroup? extensibleGroup)
    {
        if (extensibleGroup is not { } dcLink)
        {
            return;
        }
        // Stores a single group with id 0, default power factors and the total power rating.
        var dcLinkGroup = new List<PowerGroupInfoStorage>()
        {
            new (0, PowerFactorsStorage.DefaultFactors, PowerCalculationMethod.TotalPowerRating)
        };
        // Runs even when the group is not a DC link, since unlike the other cleanups there is no
        // GroupTypeId check here.
        dcLink.StoreListJson("DcLinkPowerGroups", dcLinkGroup);
    }

    /// <summary>
    /// Writes only values that are set; an absent value deletes nothing, so an earlier value stored
    /// under that key stays in place.
    /// </summary>
    public static void SetAssignmentProperties(IPropertyContainer dcLink, AxisPropertyContainer axisPropertyContainer)
    {
        if (axisPropertyContainer is null)
        {
            throw new ArgumentNullException(nameof(axisPropertyContainer));
        }

        if (axisPropertyContainer.SupplySystem.HasValue)
        {
            dcLink.StoreInt("DCLinkSupplySystem", (int)axisPropertyContainer.SupplySystem.Value);
        }

        if (!string.IsNullOrWhiteSpace(axisPropertyContainer.FrameSize))
        {
            dcLink.StoreString("DCLinkFrameSize", axisPropertyContainer.FrameSize);
        }

        // A LogicalGroup of 0, the int default, is treated as unset and is not stored.
        if (axisPropertyContainer.LogicalGroup != default)
        {
            dcLink.StoreInt("DCLinkLogicalGroup", axisPropertyContainer.LogicalGroup);
        }

        if (axisPropertyContainer.DcLinkVoltage.HasValue)
        {
            dcLink.StoreDouble("DCLinkVoltageFromConverter", axisPropertyContainer.DcLinkVoltage.Value);
        }

        if (axisPropertyContainer.MinSupplyVoltage.HasValue)
        {
            dcLink.StoreDouble("DCLinkLineVoltage", axisPropertyContainer.MinSupplyVoltage.Value);
        }

        if (axisPropertyContainer.AxisDriveType.HasValue)
        {
            dcLink.StoreEnum("DCLinkType", axisPropertyContainer.AxisDriveType.Value);
        }

        if (axisPropertyContainer.Certificates.HasValue)
        {
            dcLink.StoreEnum("DCLinkCertificates", axisPropertyContainer.Certificates.Value);
        }

        if (axisPropertyContainer.FluctuationEnabled.HasValue)
        {
            dcLink.StoreBool("DCLinkFluctuationEnabled", (bool)axisPropertyContainer.FluctuationEnabled);
            // The calculated undervoltage is stored only when fluctuation is enabled; with
            // fluctuation false, only the flag is written.
            if (axisPropertyContainer.FluctuationEnabled.Value && axisPropertyContainer.CalculatedMinUndervoltage.HasValue)
            {
                dcLink.StoreDouble("DCLinkCalculatedMinUndervoltage", axisPropertyContainer.CalculatedMinUndervoltage.Value);
            }
        }

        if (axisPropertyContainer.AmbientConditions != null)
        {
            dcLink.StoreInt("DCLinkAmbientTemperature", axisPropertyContainer.AmbientConditions.AmbientTemperature);
            dcLink.StoreInt("DCLinkInstalllationAltitude", axisPropertyContainer.AmbientConditions.InstallationAltitude);
        }

        if (axisPropertyContainer.LineModuleType.HasValue)
        {
            dcLink.StoreEnum("DCLinkLineModuleType", axisPropertyContainer.LineModuleType.Value);
        }

        if (axisPropertyContainer.CoolingMethod.HasValue)
        {
            dcLink.StoreEnum("DCLinkCoolingMethod", axisPropertyContainer.CoolingMethod.Value);
        }
    }

    /// <summary>
    /// Only Undo and Redo produce a result; any other reason returns false with null args. The list
    /// lengths pick the reason: under Undo a longer new list means Created with the GroupIds found
    /// only in the new list, and a shorter one means Removed with the GroupIds found only in the
    /// old list; Redo swaps Created and Removed. Example: old ids {0,1} and new {0,1,2} give
    /// Created [2] on Undo and Removed [2] on Redo. Equal lengths give Changed with positions 0 to
    /// n-1, not GroupIds.
    /// </summary>
    public static bool TryDeterminePowerGroupingChange(IEnumerable<PowerGroupInfoStorage> oldValue, IEnumerable<PowerGroupInfoStorage> newValue, GraphChangeReason graphChangeReason, out PowerGroupChangedEventArgs? groupChanges)
    {
        GroupEqualityComparer comparer = new GroupEqualityComparer();
        groupChanges = null;
        
        if (graphChangeReason == GraphChangeReason.Undo)
        {
            if (oldValue.Count() < newValue.Count())
            {
                // Except compares entries by GroupId through GroupEqualityComparer and yields each
                // id once.
                groupChanges = new PowerGroupChangedEventArgs(GroupChangeReason.Created, newValue.Except(oldValue, comparer).Select(x => x.GroupId).ToArray());
            }
            else if (oldValue.Count() > newValue.Count())
            {
                groupChanges = new PowerGroupChangedEventArgs(GroupChangeReason.Removed, oldValue.Except(newValue, comparer).Select(x => x.GroupId).ToArray());
            }
            else
            {
                groupChanges =
                    new PowerGroupChangedEventArgs(GroupChangeReason.Changed, Enumerable.Range(0, newValue.Count()).ToArray());
            }
        }

        if (graphChangeReason == GraphChangeReason.Redo)
        {
            if (oldValue.Count() < newValue.Count())
            {
                groupChanges = new PowerGroupChangedEventArgs(GroupChangeReason.Removed, newValue.Except(oldValue, comparer).Select(x => x.GroupId).ToArray());
            }
            else if (oldValue.Count() > newValue.Count())
            {
                groupChanges = new PowerGroupChangedEventArgs(GroupChangeReason.Created, oldValue.Except(newValue, comparer).Select(x => x.GroupId).ToArray());
            }
            else
            {
                groupChanges =
                    new PowerGroupChangedEventArgs(GroupChangeReason.Changed, Enumerable.Range(0, newValue.Count()).ToArray());
            }
        }

        return groupChanges is not null;
    }

    /// <summary>
    /// Lists of different length give false. Otherwise entries are paired by position, and an index
    /// is reported when either MaxPowerFactor or ContinuousPowerFactor differs by
    /// Compare.Double.IsEqual. For example, old factors [(1,1),(0.9,0.8)] against new
    /// [(1,1),(0.9,0.7)] give Changed [1].
    /// </summary>
    public static bool TryDeterminePowerFactorChange(IEnumerable<PowerGroupInfoStorage> oldValue, IEnumerable<PowerGroupInfoStorage> newValue, out PowerGroupChangedEventArgs? groupChanges)
    {
        groupChanges = null;

        if (oldValue.Count() != newValue.Count())
        {
            return false;
        }

        var groupChangeIds = new List<int>();

        var count = oldValue.Count();
        for (int i = 0; i < count; i++)
        {
            if (!Compare.Double.IsEqual(oldValue.ElementAt(i).PowerFactors.MaxPowerFactor, newValue.ElementAt(i).PowerFactors.MaxPowerFactor) || !Compare.Double.IsEqual(oldValue.ElementAt(i).PowerFactors.ContinuousPowerFactor, newValue.ElementAt(i).PowerFactors.ContinuousPowerFactor))
            {
                groupChangeIds.Add(i);
            }
        }

        if (groupChangeIds.Any())
        {
            groupChanges = new PowerGroupChangedEventArgs(GroupChangeReason.Changed,  groupChangeIds.ToArray());
        }

        return groupChanges is not null;
    }
    
    /// <summary>
    /// Pairs entries by position like TryDeterminePowerFactorChange, but reports the indexes whose
    /// CalculationMethod differs; it returns false when the lengths differ or nothing changed.
    /// </summary>
    public static bool TryDeterminePowerCalculationChange(IEnumerable<PowerGroupInfoStorage> oldValue, IEnumerable<PowerGroupInfoStorage> newValue, out PowerGroupChangedEventArgs? groupChanges)
    {
        groupChanges = null;

        if (oldValue.Count() != newValue.Count())
        {
            return false;
        }

        var groupChangeIds = new List<int>();

        var count = oldValue.Count();
        for (int i = 0; i < count; i++)
        {
            if (oldValue.ElementAt(i).CalculationMethod != newValue.ElementAt(i).CalculationMethod)
            {
                groupChangeIds.Add(i);
            }
        }

        if (groupChangeIds.Any())
        {
            groupChanges = new PowerGroupChangedEventArgs(GroupChangeReason.Changed,  groupChangeIds.ToArray());
        }

        return groupChanges is not null;
    }
}

/// <summary>
/// Treats two power groups as equal when their GroupIds match, ignoring factors and calculation
/// method, so Except finds added or removed groups rather than edited ones. The hash uses GroupId
/// alone so that it agrees with Equals.
/// </summary>
internal class GroupEqualityComparer : IEqualityComparer<PowerGroupInfoStorage>
{
    public bool Equals(PowerGroupInfoStorage? x, PowerGroupInfoStorage? y)
    {
        return x!.GroupId == y!.GroupId;
    }

    public int GetHashCode(PowerGroupInfoStorage obj)
    {
        return HashCode.Combine(obj.GroupId);
    }
}
