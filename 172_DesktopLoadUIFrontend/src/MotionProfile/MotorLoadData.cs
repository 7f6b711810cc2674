/*
 * Holds one motion section's motor load values as plain settable properties with no logic: start
 * and end speed, torque and acceleration, split torques, inertias, a pause type and an operating
 * frequency.
 */
namespace Desktop.Load.UI.Frontend.MotionProfile;

public class MotorLoadData
{
    public double Duration { get; set; }
    public double StartSpeed { get; set; }
    public double EndSpeed { get; set; }
    public double EndTorque { get; set; }
    public double StartAcceleration { get; set; }    
    public double EndAcceleration { get; set; }
    
    public long AccelerationType{ get; set; }
    
    public Shared.Common.DomainModel.Commons.Enums.PauseType PauseType { get; set; }
    
    public double EndTorqueStatic { get; set; }
    
    public double StartMechanicalTorque { get; set; }
    public double StartElectricalTorque { get; set; }
    public double EndMechanicalTorque { get; set; }
    public double EndElectricalTorque { get; set; }
    public double SectionInertia { get; set; }
    public double MotorInertia { get; set; }
    /// <summary>
    /// Stored as given; nothing here keeps it consistent with SectionInertia and MotorInertia.
    /// </summary>
    public double InertiaRatio { get; set; }
    public double OperatingFrequency { get; set; }
}
