/*
 * Pairs an axis's motor and adapter gearbox devices with the motor state and the alien-motor flag.
 * The pairing is immutable and compared by value.
 */
using Shared.Common.DomainModel.CommonDomainModel;
using Shared.Common.DomainModel.Commons;
using System;

namespace Desktop.DriveOverview.UI.Backend.DeviceModels;

public sealed class DriveModel : IEquatable<DriveModel>
{
    /// <summary>
    /// The arguments are stored as given without null checks, which is why the properties are
    /// nullable. Nothing can change after construction, so the hash of an instance stays stable.
    /// </summary>
    public DriveModel(
        DeviceModel motor,
        DeviceModel adapterGearbox,
        MotorState motorState,
        bool isWithAlienMotor)
    {
        Motor = motor;
        AdapterGearbox = adapterGearbox;
        AxisMotorState = motorState;
        IsWithAlienMotor = isWithAlienMotor;
    }

    public DeviceModel? Motor { get; }
    public DeviceModel? AdapterGearbox { get; }
    public MotorState AxisMotorState { get; }
    public bool IsWithAlienMotor { get; }

    public override bool Equals(object? obj) => Equals(obj as DriveModel);

    public bool Equals(DriveModel? other) => other != null
                                             && NullSafeCompare.AreEqual(Motor, other.Motor)
                                             && NullSafeCompare.AreEqual(AdapterGearbox, other.AdapterGearbox)
                                             && AxisMotorState == other.AxisMotorState
                                             && IsWithAlienMotor == other.IsWithAlienMotor;

    /// <summary>
    /// HashCode.Combine takes each DeviceModel's own value hash, counting null as 0, which is
    /// consistent with the NullSafeCompare checks in Equals.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Motor, AdapterGearbox, AxisMotorState, IsWithAlienMotor);
}
