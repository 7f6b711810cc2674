/*
 * Keeps an axis group's frequency-converter mounting value and the inverter mounting value on its
 * drive-system device in step. When checks a change set for drive systems, axis mounting changes
 * or new drive systems. Then picks one direction per change set: it either pushes the axis value
 * down to the drive system found by TryGetMotorOfAxis, or pulls a drive system's value up to its
 * axis. Pulling up also copies the value to the partner axis of a gantry or main/sub pair, then
 * pushes it down to that partner's drive system.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.PlugIn.Types.Extensions;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using PortfolioFcMountingEnum = Shared.Common.DomainModel.Commons.Enums.PortfolioFcMounting;

namespace Desktop.Axis.Infrastructure.Rules;

[DebuggerDisplay("{DriveSystemFcMountingSetterRule}")]
public class DriveSystemFcMountingSetterRule : IGraphManipulationRule
{
    /// <summary>
    /// These two names are matched against GroupChange and DeviceChange property names in Then. The
    /// pair below are the keys read and written through RestoreEnum and StoreEnum.
    /// </summary>
    private const string PortfolioFcMountingStr = "FcMounting_Str";
    private const string MotorFcMountingStr = "InverterMounting_Str";

    private const string PortfolioFcMounting = "FcMounting";
    private const string MotorFcMounting = "InverterMounting";

    public string Name => nameof(DriveSystemFcMountingSetterRule);

    private static bool IsDriveSytem(IReadOnlyDevice device)
    {
        return device.DeviceType.DeviceTypeId == Guids4Plugin.DriveSystemDeviceTypeId.ToString();
    }

    private static bool IsAxisGroup(IReadOnlyGroup group)
    {
        return (group as IReadOnlyExtensibleGroup)?.Type is AxisGroupType;
    }

    /// <summary>
    /// Only the first axis-group change to the mounting key is looked at. It is ignored if that
    /// axis was created in the same change set, so setting the value on a brand-new axis does not
    /// by itself make When true.
    /// </summary>
    private static bool IsRelevantAxisChange(IEnumerable<GroupChange> groupChanges, IEnumerable<IReadOnlyGroup> createdGroups)
    {
        var change = groupChanges.Where(groupChange => IsAxisGroup(groupChange.Group))
            .FirstOrDefault(groupChange => groupChange.PropertyName == PortfolioFcMounting);

        return change is not null && !createdGroups.Any(group => group.Id == change.Group.Id);
    }

    public bool When(GraphChangeSet? changeSet)
    {
        // True when any device change touches a drive system, when the axis mounting change is
        // relevant, or when a drive system was created; the checks run in that order and stop at
        // the first match.
        return changeSet?.DeviceChanges.Any(change => IsDriveSytem(change.Device)) is true
               || IsRelevantAxisChange(changeSet!.GroupChanges, changeSet.CreatedGroups)
               || changeSet.CreatedDevices.Any(device => IsDriveSytem(device)) is true;
    }

    public void Then(IGraph graph, GraphChangeSet changeSet)
    {
        ArgumentNullException.ThrowIfNull(graph, nameof(graph));
        ArgumentNullException.ThrowIfNull(changeSet, nameof(changeSet));

        var portfolioChanges = changeSet.GroupChanges
            .Where(change => change.PropertyName == PortfolioFcMountingStr)
            .DistinctBy(change => change.Group.Id);

        var inverterChanges = changeSet.DeviceChanges
            .Where(change => change.PropertyName == MotorFcMountingStr)
            .DistinctBy(change => change.Device.Id);

        var newDriveSystems = changeSet.CreatedDevices
            .Where(IsDriveSytem)
            .DistinctBy(change => change.Id);

        // Only the first non-empty branch runs. Axis mounting changes win over newly created drive
        // systems, which win over inverter changes, so a change set that has both an axis change
        // and an inverter change takes the axis value.
        if (portfolioChanges.Any())
        {
            foreach (var change in portfolioChanges)
            {
                SetDataBasedOnPortfolio(graph, change.Group);
            }
        }
        else if (newDriveSystems.Any())
        {
            foreach (var change in newDriveSystems)
            {
                SetDataBasedOnPortfolio(graph, change.GetGroup() as IReadOnlyExtensibleGroup);
            }
        }
        else if (inverterChanges.Any())
        {
            foreach (var change in inverterChanges)
            {
                SetDataBasedOnMotor(graph, change.Device);
            }
        }
    }

    /// <summary>
    /// Copies the drive system's inverter mounting to its axis. For a gantry or main axis, the
    /// other axis of the pair gets the same value and then pushes it down to its own drive system.
    /// For example, WallMounted on the main axis gives both axes WallMountedSystem and gives the
    /// sub axis's drive system WallMounted.
    /// </summary>
    private static void SetDataBasedOnMotor(IGraph graph, IReadOnlyDevice motor)
    {
        var groupId = motor.GetGroup().Id;
        var axis = graph.GetExtensibleGroup(groupId);
        var inverterEnum = motor.RestoreEnum<InverterMounting>(MotorFcMounting);

        SetPortfolioFcMounting(axis, inverterEnum);

        if (axis.IsGantryAxis() || axis.IsMainAxis())
        {
            var (mainAxis, subAxis) = axis.IsGantryAxis()
                ? axis.GetParent().GetGantryAxes()
                : axis.GetParent().GetMainSubAxes();

            var portfolioAxisToUpdate = mainAxis.Id == groupId ? subAxis : mainAxis;
            SetPortfolioFcMounting(graph.GetExtensibleGroup(portfolioAxisToUpdate.Id), inverterEnum);

            SetDataBasedOnPortfolio(graph, portfolioAxisToUpdate);
        }
    }

    /// <summary>
    /// Maps MotorMounted to MotorMountedSystem, WallMounted to WallMountedSystem and ControlCabinet to
    /// DINrail; any other value leaves the axis untouched.
    /// </summary>
    private static void SetPortfolioFcMounting(IPropertyContainer? axis, InverterMounting? motorEnum)
    {
        if (axis is null || motorEnum is null)
            return;

        if (motorEnum == InverterMounting.MotorMounted)
        {
            axis.StoreEnum(PortfolioFcMounting, PortfolioFcMountingEnum.MotorMountedSystem);
            return;
        }
        if (motorEnum == InverterMounting.WallMounted)
        {
            axis.StoreEnum(PortfolioFcMounting, PortfolioFcMountingEnum.WallMountedSystem);
            return;
        }
        if (motorEnum == InverterMounting.ControlCabinet)
        {
            axis.StoreEnum(PortfolioFcMounting, PortfolioFcMountingEnum.DINrail);
        }
    }

    /// <summary>
    /// Reverse of SetPortfolioFcMounting: WallMountedSystem gives WallMounted, DINrail gives
    /// ControlCabinet, and every other stored value gives MotorMounted. Nothing is written when the
    /// axis has no stored value or no drive system.
    /// </summary>
    private static void SetDataBasedOnPortfolio(IGraph graph, IReadOnlyGroup axis)
    {
        var portfolioEnum = axis.RestoreEnum<PortfolioFcMounting>(PortfolioFcMounting);

        if (portfolioEnum is null || !TryGetMotorOfAxis(graph, axis, out var motor))
            return;

        if (portfolioEnum == PortfolioFcMountingEnum.WallMountedSystem)
        {
            motor!.StoreEnum(MotorFcMounting, InverterMounting.WallMounted);
            return;
        }

        if (portfolioEnum == PortfolioFcMountingEnum.DINrail)
        {
            motor!.StoreEnum(MotorFcMounting, InverterMounting.ControlCabinet);
            return;
        }
        
        motor!.StoreEnum(MotorFcMounting, InverterMounting.MotorMounted);
    }

    /// <summary>
    /// Takes the axis's first drive-system device and looks it up by id in the graph to get a
    /// writable device. Returns false when the axis has no drive system or the graph does not
    /// return it.
    /// </summary>
    private static bool TryGetMotorOfAxis(IGraph graph, IReadOnlyGroup axis,
        out IDevice? motor)
    {
        var driveSystem = axis.GetDevices().FirstOrDefault(device => IsDriveSytem(device));
        if (driveSystem is not null)
        {
            motor = graph.GetDevice(driveSystem.Id);
            return motor is not null;
        }

        motor = null;
        return false;
    }
}
