/*
 * Records the unit used for each load-cycle editor table column as one PersistedUnitId per column,
 * and Newtonsoft.Json writes the columns in the declared Order.
 */
using Newtonsoft.Json;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle
{
  public sealed record PersistedLoadCycleEditorTableUnits
  {
    /// <summary>
    /// These initializers run before Newtonsoft.Json populates the object, so a property absent
    /// from the JSON or left out of an object initializer keeps its default unit.
    /// </summary>
    [JsonProperty(Order = 1)]
    public PersistedUnitId DurationUnit { get; init; } = PersistedUnitId.Period_s;

    [JsonProperty(Order = 2)]
    public PersistedUnitId EndSpeedUnit { get; init; } = PersistedUnitId.RotationalSpeed_min;

    /// <summary>
    /// Start and end columns of the same quantity share a default unit, so a new table shows
    /// torque, acceleration and inertia pairs in one unit each.
    /// </summary>
    [JsonProperty(Order = 3)]
    public PersistedUnitId StartTorqueUnit { get; init; } = PersistedUnitId.Torque_Nm;

    [JsonProperty(Order = 4)]
    public PersistedUnitId EndTorqueUnit { get; init; } = PersistedUnitId.Torque_Nm;

    [JsonProperty(Order = 5)]
    public PersistedUnitId StartAccelerationUnit { get; init; } = PersistedUnitId.AngularAcceleration_Rotations_per_min_per_s;

    [JsonProperty(Order = 6)]
    public PersistedUnitId EndAccelerationUnit { get; init; } = PersistedUnitId.AngularAcceleration_Rotations_per_min_per_s;

    [JsonProperty(Order = 7)]
    public PersistedUnitId MassInertiaUnit { get; init; } = PersistedUnitId.MomentOfInertia_kgxSqrMeter;

    [JsonProperty(Order = 8)]
    public PersistedUnitId AdditionalInertiaUnit { get; init; } = PersistedUnitId.MomentOfInertia_kgxSqrMeter;

    /// <summary>
    /// The limit columns default to the same unit ids as the acceleration and end speed columns.
    /// </summary>
    [JsonProperty(Order = 9)]
    public PersistedUnitId AccelerationLimitUnit { get; init; } = PersistedUnitId.AngularAcceleration_Rotations_per_min_per_s;

    [JsonProperty(Order = 10)]
    public PersistedUnitId SpeedLimitUnit { get; init; } = PersistedUnitId.RotationalSpeed_min;
  }
}
