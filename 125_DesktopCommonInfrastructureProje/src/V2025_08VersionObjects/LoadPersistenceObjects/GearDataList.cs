/*
 * Plain holder for one gear's start and end values of speed, acceleration, torque (with static
 * variants), gravity effect and friction effect, plus an index. GearDataList is a sealed List of
 * these that adds no members.
 */
using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

public sealed class GearData
{
    public int Index { get; set; }
    public double StartSpeed { get; set; }
    public double EndSpeed { get; set; }
    public double StartAcceleration { get; set; }
    public double EndAcceleration { get; set; }
    public double StartTorque { get; set; }
    public double StartTorqueStatic { get; set; }
    public double EndTorque { get; set; }
    public double EndTorqueStatic { get; set; }
    public double StartEffectGravity { get; set; }
    public double EndEffectGravity { get; set; }
    public double StartEffectFriction { get; set; }
    public double EndEffectFriction { get; set; }
}

public sealed class GearDataList : List<GearData>;
