/*
 * Holds the labels and format strings for a readable calculation log: device type names, a
 * divider, and lines that each report one parameter or result with its unit written into the text.
 * Most strings have a single .NET composite-format placeholder {0}. The transmission lines and the
 * torque-with-efficiency lines take the movement as {0} and one or two values after it.
 * string.Format throws FormatException when it gets fewer arguments than a string's highest index
 * needs. It formats numbers with the current culture, so the decimal separator in the log follows
 * that culture.
 */
using System;

namespace Shared.Load.DomainModel.MechanicalSystems.Constants;

/// <summary>
/// Every member is a const string, so its text is copied into calling assemblies at compile time.
/// The regions only group the members, and names such as Chain, Inertia and Efficiency appear on
/// more than one region without any effect on the class.
/// </summary>
public static class LogConstants
{
    #region Log Format String / Placeholdertext

    /// <summary>
    /// Formatting with a sequence number of 3 yields Sequence 3.
    /// </summary>
    public const string SequenceX = "Sequence {0}";
    /// <summary>
    /// This divider has no placeholder, so it prints unchanged with or without formatting.
    /// </summary>
    public const string Separator = "---------------------------------------------------";

    #region Calculation log strings

    #region Device types

    /// <summary>
    /// None of the device type names has a placeholder, so each prints as written.
    /// </summary>
    public const string ChainConveyor = "Chain conveyor";
    public const string Conveyor = "Conveyor";
    public const string BeltConveyor = "Belt conveyor";
    public const string BallScrew = "Ball Screw";
    public const string RackAndPinion = "Rack and pinion";
    public const string RollerConveyor = "Roller conveyor";
    public const string LoadCycle = "Load cycle";
    public const string RotaryTable = "Rotary Table";
    public const string HoistDrive = "Hoist drive";
    /// <summary>
    /// TravellingTrolley and FeedDrive keep their words joined with no space, so they appear in the
    /// log in that form.
    /// </summary>
    public const string TravellingTrolley = "TravellingTrolley";
    public const string FeedDrive = "FeedDrive";

    #endregion

    #region Forces

    /// <summary>
    /// The unit is fixed in the text, so the value passed must already be in kg or N as labelled;
    /// no conversion happens here.
    /// </summary>
    public const string PayloadMass = "Payload mass: {0} kg";
    public const string CompensatingForce = "Compensating force: {0} N";
    public const string Counterweight = "Counterweight: {0} kg";
    public const string AdditionalCounterForce = "Additional counter force: {0} N";

    #endregion

    #region Friction Torques

    public const string FrictionTorque = "Friction torque: {0} Nm";

    #endregion

    #region Chain

    public const string ChainMass = "Chain mass: {0} kg";
    public const string Reeving = "Reeving: {0}";

    #endregion

    #region Drives

    public const string SprocketDiameter = "Sprocket diameter: {0} m";
    public const string SprocketCircumference = "Sprocket circumference: {0} m";
    /// <summary>
    /// The text reads Radius drive, the same as RadiusDrive below, so a log line from either one
    /// looks identical.
    /// </summary>
    public const string SprocketRadius = "Radius drive: {0} m";
    public const string SprocketMomentOfInertia = "Sprocket moment of inertia: {0} kgm²";
    public const string SprocketsCount = "Sprockets count: {0}";
    public const string DiameterDrive = "Diameter drive. {0} m";
    public const string RadiusDrive = "Radius drive: {0} m";
    public const string DriveCircumference = "Drive circumference: {0} m";
    public const string DriveMomentOfInertia = "Drive moment of inertia: {0} kgm²";

    #endregion

    #region Rack Drive

    public const string PinionMomentOfInertia = "Pinion moment of inertia: {0} kgm²";
    public const string DrivesMomentOfInertia = "Drives moment of inertia: {0} kgm²";
    public const string MassOfOnePinion = "Mass of one pinion: {0} kg";
    public const string HeightOfOneCylinder = "Height of the cylinder: {0} m";
    /// <summary>
    /// The density is labelled kg/dm³, so the number passed must be in that unit; 7850 kg/m³ would
    /// be passed as 7.85.
    /// </summary>
    public const string PinionDensity = "Density of the pinion: {0} kg/dm³";

    #endregion

    #region Rollers

    public const string NumberOfWheels = "Number of wheels: {0}";

    #endregion

    #region Angles of inclination

    /// <summary>
    /// Degree and radian lines are separate strings and nothing here converts between them, so the
    /// caller supplies both values; 30 ° is about 0.5236 rad.
    /// </summary>
    public const string AngleOfInclinationPayload = "Angle of inclination for the payload: {0} °";
    public const string AngleOfInclinationPayloadInRadians = "Angle of inclination for the payload(in radians): {0} rad";
    public const string AngleOfInclinationCounterweight = "Angle of inclination for the counterweight: {0} °";


    public const string AngleOfInclinationCounterweightInRadians =
        "Angle of inclination for the counterweight (in radians): {0} rad";

    #endregion

    #region Inertia

    public const string SprocketsMomentOfInertia = "Sprockets moment of inertia: {0} kgm²";

    #endregion

    #region Chain

    /// <summary>
    /// The chain angle has the same degree and radian pair, followed by the masses of the upper and
    /// lower spans in kg.
    /// </summary>
    public const string ChainAngleOfInclination = "Chain angle of inclination: {0} °";
    public const string ChainAngleOfInclinationInRadians = "Chain angle of inclination in radians: {0} rad";
    public const string ChainMassUpperSpan = "Chain mass upper span: {0} kg";
    public const string ChainMassLowerSpan = "Chain mass lower span: {0} kg";

    #endregion

    #region Standard mess

    /// <summary>
    /// Gravity, friction and inertia lines each take one value, and the text names which masses
    /// were included.
    /// </summary>
    public const string GravityForcePayload = "Gravity force with payload: {0} N";
    public const string GravityForceInternalMass = "Gravity force with internal mass: {0} N";
    public const string GravityForcePayloadInternalMass = "Force gravity (with internal mass and payload): {0} N";
    public const string FrictionForceWithPayload = "Friction force with payload: {0} N";
    public const string MechanicsMomentOfInertiaWithPayload = "Mechanics moment of inertia with payload: {0} kgm²";

    #endregion

    #region Sliding Guide

    public const string ChainGuideCoefficientOfFriction = "Chain guide coefficient of friction: {0}";

    #endregion

    #region Mass

    public const string FrictionalMass = "Frictional mass: {0} kg";

    #endregion

    #region Friction

    public const string CoefficientOfFriction = "Coefficient of friction: {0}";

    #endregion

    #region Efficiency

    public const string EfficiencyOfMechanics = "Efficiency of mechanics: {0}";

    #endregion

    #region Transmission

    /// <summary>
    /// This line takes three arguments: the movement, the speed in rpm and the torque in Nm.
    /// Formatting (2, 1500, 12.5) yields Movement 2 Start speed after the transmission: 1500 rpm,
    /// start torque after the transmission: 12.5 Nm. Passing only two arguments throws
    /// FormatException.
    /// </summary>
    public const string StartSpeedTorqueAfterTransmission =
        "Movement {0} Start speed after the transmission: {1} rpm, start torque after the transmission: {2} Nm";

    public const string EndSpeedTorqueAfterTransmission =
        "Movement {0} End speed after the transmission: {1} rpm, end torque after the transmission: {2} Nm";

    /// <summary>
    /// This line takes two arguments, the movement first and the inertia second.
    /// </summary>
    public const string MaxInertiaAfterTransmission =
        "Movement {0} max inertia after the transmission: {1} kgm²";

    /// <summary>
    /// The accelerations here are labelled 1/s², whereas the angular acceleration lines below use
    /// rad/s².
    /// </summary>
    public const string StartEndAccelerationAfterTransmission =
        "Movement {0} Start acceleration after the transmission: {1} 1/s² , end acceleration after the transmission: {2} 1/s²";

    #endregion

    #region Internal Mass
    
    public const string InternalMass = "Internal mass: {0} kg";
    /// <summary>
    /// This is a bare heading word with no placeholder, unlike the other entry in its region.
    /// </summary>
    public const string Transmission = "Transmission";

    #endregion

    #region Roller

    public const string RollerMomentOfInertia = "Driven roller moment of inertia: {0} kgm²";
    /// <summary>
    /// Unlike RollerMomentOfInertia, no unit follows the placeholder, so the number appears without
    /// kgm².
    /// </summary>
    public const string RollersMomentOfInertia = "Rollers moment of inertia: {0}";
    public const string NumberOfRollers = "Number of rollers: {0}";

    #endregion

    #region Chain

    public const string NumberOfChainLoops = "Number of chain loops: {0}";
    public const string EfficiencyChainLoop = "Efficiency of one chain loop: {0}";

    #endregion

    #region Efficiency

    public const string EfficiencyMechanicalSystemWithoutChainLoops =
        "Efficiency of the mechanical system without chain loops: {0}";

    public const string TotalEfficiency = "Total efficiency of the mechanical system: {0}";

    #endregion

    #region Inertia

    public const string InternalMassMomentOfInertia = "Internal mass moment of inertia: {0} kgm²";
    public const string PayloadMomentOfInertia = "Payload moment of inertia: {0} kgm²";
    /// <summary>
    /// The identifier is spelled CounerWeightMomentOfInertia, and references must use that exact
    /// spelling, while the text itself reads Counterweight.
    /// </summary>
    public const string CounerWeightMomentOfInertia = "Counterweight moment of inertia: {0} kgm²";

    #endregion

    #region Ballscrew

    public const string SpindleDiameter = "Spindle diameter: {0} m";
    public const string SpindleRadius = "Spindle radius: {0} m";
    public const string LeadScrewPitch = "Lead screw pitch: {0} m";
    public const string SpindleLength = "Spindle length: {0} m";
    /// <summary>
    /// Like PinionDensity, the spindle density is labelled kg/dm³, so a value of 7850 kg/m³ is
    /// passed as 7.85.
    /// </summary>
    public const string SpindleDensity = "Spindle density: {0} kg/dm³";
    public const string SpindleMomentOfInertia = "Spindle moment of inertia: {0} kgm²";
    /// <summary>
    /// The pitch and friction angles are labelled in degrees, so a value computed in radians must
    /// be converted before it is logged with these.
    /// </summary>
    public const string PitchAngle = "Pitch angle: {0} °";
    public const string FrictionAngleForwardDrive = "Friction angle during forward drive movement: {0} °";
    public const string FrictionAngleBackDrive = "Friction angle during backdrive movement: {0} °";

    #endregion

    #region Additional Mass

    /// <summary>
    /// The two additional inertia lines differ only in whether the text names the load or the motor
    /// side.
    /// </summary>
    public const string AdditionalMomentOfInertiaLoad = "Additional moment of inertia related to load: {0} kgm²";
    public const string AdditionalMomentOfInertiaMotor = "Additional moment of inertia related to motor: {0} kgm²";

    #endregion

    #region Variables motion profile

    //Time
    public const string StartTime = "Start time: {0} s";
    /// <summary>
    /// Each motion profile line takes one value in the unit its text states: seconds, metres,
    /// radians, rpm, m/s or m/s².
    /// </summary>
    public const string EndTime = "End time: {0} s";
    public const string TimeChange = "Time change(duration): {0} s";

    //Position          
    public const string PositionStart = "Start position: {0} m";
    public const string PositionEnd = "End position: {0} m";
    public const string PositionChange = "Position change: {0} m";
    public const string PositionDifference = "Position difference: {0} m";

    //AngularPosition          
    public const string AngularPositionStart = "Angular start position: {0} rad";
    public const string AngularPositionEnd = "Angular end position: {0} rad";
    public const string AngularPositionChange = "Angular position change: {0} rad";
    public const string AngularPositionDifference = "Angular position difference: {0} rad";

    //Height          
    public const string HeightStart = "Height start: {0} m";
    public const string HeightEnd = "Height end: {0} m";
    public const string HeightChange = "Height change: {0} m";

    //VelocityMagnitude          
    public const string VelocityMagnitudeStart = "Velocity magnitude start: {0} m/s";
    public const string VelocityMagnitudeEnd = "Velocity magnitude End: {0} m/s";
    public const string VelocityMagnitudeChange = "Velocity magnitude change: {0} m/s";

    //AngularVelocity          
    public const string AngularVelocityStart = "Angular velocity start: {0} rad/s";
    public const string AngularVelocityEnd = "Angular velocity end: {0} rad/s";
    public const string AngularVelocityChange = "Angular velocity change: {0} rad/s";

    //RotationalSpeed          
    public const string RotationalSpeedStart = "Rotational speed start: {0} rpm";
    public const string RotationalSpeedEnd = "Rotational speed end: {0} rpm";
    public const string RotationalSpeedChange = "Rotational speed change: {0} rpm";

    //TranslationalAcceleration          
    public const string TranslationalAccelerationStart = "Translational acceleration start: {0} m/s²";
    public const string TranslationalAccelerationEnd = "Translational acceleration End: {0} m/s²";
    public const string TranslationalAccelerationChange = "Translational acceleration change: {0} m/s²";
    public const string TranslationalAccelerationConst = "Translational acceleration const: {0} m/s²";

    //AngularAcceleration          
    public const string AngularAccelerationStart = "Angular acceleration start: {0} rad/s²";
    public const string AngularAccelerationEnd = "Angular acceleration end: {0} rad/s²";
    public const string AngularAccelerationChange = "Angular acceleration change: {0} rad/s²";
    public const string AngularAccelerationConst = "Angular acceleration const: {0} rad/s²";

    //Additional Angle
    public const string SegmentAdditionalAngle = "Segment additional angle: {0} °";

    //Total angle of inclination
    public const string SegmentAngleTotal = "Segment angle total: {0} °";

    //Additional Mass
    public const string SegmentAdditionalMass = "Segment additional mass: {0} kg";

    //Total Mass
    public const string SegmentMassTotal = "Segment mass total: {0} kg";

    //Force Acceleration Start
    public const string SegmentAccelerationForceStart = "Acceleration force start: {0} N";

    //Force Acceleration End
    public const string SegmentAccelerationForceEnd = "Acceleration force end: {0} N";

    //Force Gravity
    public const string SegmentForceGravity = "Force gravity: {0} N";

    //Force Downhill
    public const string SegmentDownHillForce = "Force down hill: {0} N";

    //Force Counterweight
    public const string SegmentCounterweightForce = "Force counterweight: {0} N";

    //Friction Force
    public const string SegmentFrictionForce = "Friction force: {0} N";

    //Segment Max inertia without transmission
    public const string SegmentMaxInertia = "Segment maximum inertia without transmission: {0} kgm²";

    //Segment Start Torque
    public const string SegmentTorqueStart = "Segment torque start: {0} Nm";

    //Segment End Torque
    public const string SegmentTorqueEnd = "Segment torque end: {0} Nm";

     /// <summary>
     /// Like the transmission lines, these need two arguments, the movement as {0} and the torque
     /// as {1}. Formatting (1, 4.2) yields Movement 1 start torque(with the efficiency of the
     /// mechanical system): 4.2 Nm.
     /// </summary>
     public const string SegmentStartTorqueWithEfficiency =
        "Movement {0} start torque(with the efficiency of the mechanical system): {1} Nm";

    public const string SegmentEndTorqueWithEfficiency
        = "Movement {0} end torque(with the efficiency of the mechanical system): {1} Nm";

    //Segment StartTorque Due To Gravity
    public const string SegmentStartTorqueGravity = "Segment start gravitational torque: {0} Nm";

    //Segment End Torque Due To Gravity
    public const string SegmentEndTorqueGravity = "Segment end gravitational torque: {0} Nm";

    //Segment Start Torque Due to Friction
    public const string SegmentStartTorqueFriction = "Segment start frictional torque: {0} Nm";

    //Segment End Torque Due to Friction
    public const string SegmentEndTorqueFriction = "Segment end frictional torque: {0} Nm";

    #endregion

    #endregion

    #endregion
}
