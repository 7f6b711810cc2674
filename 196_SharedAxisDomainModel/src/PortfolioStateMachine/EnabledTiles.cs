/*
 * Holds one on/off flag per selectable tile, grouped as installation, motor and gearbox. Only leaf
 * flags are stored; the group flags (SingleAxis, SingleWallMounted, MotorThreePhase, MotorSpindle,
 * MotorTorque, GearboxStandard) are read-only ORs of their leaves, so they change only through the
 * leaf setters. A new instance starts with every leaf enabled. Record equality compares only the
 * stored leaf flags, because the computed group properties have no backing fields.
 */
namespace Shared.Axis.DomainModel.PortfolioStateMachine;

public record EnabledTiles
{
    /// <summary>
    /// True if any single-axis installation is enabled, where the wall-mounted part is itself an
    /// OR. For example, with SingleCabinet and SingleMotorMounted false but
    /// SingleWallMountedDistributed true, SingleWallMounted is true and so SingleAxis is true.
    /// CoupledSingleAxis and MultiAxis do not count here.
    /// </summary>
    public bool SingleAxis
    {
        get
        {
            return (SingleCabinet || SingleMotorMounted || SingleWallMounted);
        }
    }

    public bool SingleCabinet { get; set; } = false;

    public bool SingleMotorMounted { get; set; } = false;

    public bool SingleWallMounted
    {
        get
        {
            return (SingleWallMountedDistributed || SingleWallMountedSystem);
        }
    }

    public bool SingleWallMountedSystem { get; set; } = false;

    public bool SingleWallMountedDistributed { get; set; } = false;

    public bool CoupledSingleAxis { get; set; } = false;

    public bool MultiAxis { get; set; } = false;

    public bool MotorThreePhase
    {
        get
        {
            return (MotorMainsAtConverter || MotorConverterDuty);
        }
    }

    public bool MotorMainsAtConverter { get; set; } = false;

    public bool MotorConverterDuty { get; set; } = false;

    public bool MotorServo { get; set; } = false;

    public bool MotorSpindle
    {
        get
        {
            return (MotorSpindleCompact || MotorSpindleBuiltin);
        }
    }

    public bool MotorSpindleCompact { get; set; } = false;

    public bool MotorSpindleBuiltin { get; set; } = false;

    public bool MotorTorque
    {
        get
        {
            return (MotorTorqueComplete || MotorTorqueBuiltin);
        }
    }

    public bool MotorTorqueComplete { get; set; } = false;

    public bool MotorTorqueBuiltin { get; set; } = false;

    public bool MotorLinear { get; set; } = false;

    public bool MotorAlien { get; set; } = false;

    public bool GearboxNo { get; set; } = false;

    public bool GearboxStandard
    {
        get
        {
            return (GearboxStandardDirect || GearboxStandardAdapter);
        }
    }

    public bool GearboxStandardDirect { get; set; } = false;

    public bool GearboxStandardAdapter { get; set; } = false;

    public bool GearboxPlanetary { get; set; } = false;

    /// <summary>
    /// The false initializers run first and are then overwritten, so a default-constructed instance
    /// reports every leaf and every group flag as true. A caller disables tiles by clearing
    /// individual leaf flags afterwards.
    /// </summary>
    public EnabledTiles()
    {
        SingleCabinet = true;
        SingleMotorMounted = true;
        SingleWallMountedSystem = true;
        SingleWallMountedDistributed = true;
        CoupledSingleAxis = true;
        MultiAxis = true;
        MotorMainsAtConverter = true;
        MotorConverterDuty = true;
        MotorServo = true;
        MotorSpindleCompact = true;
        MotorSpindleBuiltin = true;
        MotorTorqueComplete = true;
        MotorTorqueBuiltin = true;
        MotorLinear = true;
        MotorAlien = true;
        GearboxNo = true;
        GearboxStandardDirect = true;
        GearboxStandardAdapter = true;
        GearboxPlanetary = true;
        return;
    }
}
