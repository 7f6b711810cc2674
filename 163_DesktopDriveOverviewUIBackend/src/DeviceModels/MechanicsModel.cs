/*
 * Holds the mechanics-side devices of an axis in one of three shapes: a load cycle, a spindle with
 * load points, or a mechanics device with its motion profile. It also holds the container id and
 * the icon id the overview shows. Every constructor except the parameterless one first chains to
 * it, so devices a constructor does not set stay null and the icon id starts empty. Equality and
 * hashing cover all six properties.
 */
using Desktop.Common.UI.Backend;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.CommonDomainModel;
using System;
using System.Collections.Generic;

namespace Desktop.DriveOverview.UI.Backend.DeviceModels;

public sealed class MechanicsModel : IMechanicsModel, IEquatable<MechanicsModel>
{
    public DeviceModel? Mechanics { get; }
    public DeviceModel? MotionProfile { get; }
    public DeviceModel? LoadCycleModel { get; }
    public DeviceModel? SpindleModel { get; }

    public string DriveOverviewIconId { get; }
    public string? ContainerId { get; }

    /// <summary>
    /// Yields an empty model with no devices, no container, and an empty icon id rather than null.
    /// </summary>
    public MechanicsModel()
    {
        MotionProfile = null;
        Mechanics = null;
        LoadCycleModel = null;
        SpindleModel = null;
        DriveOverviewIconId = string.Empty;
        ContainerId = null;
    }

    public MechanicsModel(string container, DeviceModel loadCycleModel, string driveOverviewIconId) : this()
    {
        ContainerId = container;
        LoadCycleModel = loadCycleModel;
        DriveOverviewIconId = driveOverviewIconId;
    }

    /// <summary>
    /// The bool makes this signature differ from the load-cycle constructor, whose other parameters
    /// have the same types. Passing true or false selects this overload.
    /// </summary>
    public MechanicsModel(string container, DeviceModel spindleWithLoadPoints, string driveOverviewIconId, bool isSpindleModel) : this()
    {
        ContainerId = container;
        SpindleModel = spindleWithLoadPoints;
        DriveOverviewIconId = driveOverviewIconId;
    }

    /// <summary>
    /// Sets both the mechanics device and its motion profile, leaving load cycle and spindle null.
    /// </summary>
    public MechanicsModel(string container, DeviceModel mechanics, DeviceModel motionProfile, string driveOverviewIconId) : this()
    {
        ContainerId = container;
        Mechanics = mechanics;
        MotionProfile = motionProfile;
        DriveOverviewIconId = driveOverviewIconId;
    }

    public override bool Equals(object? obj) => Equals(obj as MechanicsModel);

    public bool Equals(MechanicsModel? other) => other != null
                                                 && NullSafeCompare.AreEqual(Mechanics, other.Mechanics)
                                                 && NullSafeCompare.AreEqual(MotionProfile, other.MotionProfile)
                                                 && NullSafeCompare.AreEqual(LoadCycleModel, other.LoadCycleModel)
                                                 && NullSafeCompare.AreEqual(SpindleModel, other.SpindleModel)
                                                 && DriveOverviewIconId == other.DriveOverviewIconId
                                                 && ContainerId == other.ContainerId;

    /// <summary>
    /// EqualityComparer&lt;DeviceModel&gt;.Default calls DeviceModel's own GetHashCode and gives 0
    /// for null, so empty device slots hash consistently.
    /// </summary>
    public override int GetHashCode()
    {
        int hashCode = -1909968362;
        hashCode = hashCode * -1521134295 + EqualityComparer<DeviceModel>.Default.GetHashCode(Mechanics);
        hashCode = hashCode * -1521134295 + EqualityComparer<DeviceModel>.Default.GetHashCode(MotionProfile);
        hashCode = hashCode * -1521134295 + EqualityComparer<DeviceModel>.Default.GetHashCode(LoadCycleModel);
        hashCode = hashCode * -1521134295 + EqualityComparer<DeviceModel>.Default.GetHashCode(SpindleModel);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DriveOverviewIconId);
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ContainerId);
        return hashCode;
    }
}
