/*
 * Gives the parameter keys of the mechanical system models as string constants, so code that uses
 * them shares one spelling per key. Each value repeats its identifier exactly, with one exception:
 * LeadScrewPitch holds LeadscrewPitch with a lowercase s. Code that builds a key from an
 * identifier's name instead of reading the constant would miss that key. Because the members are
 * const, the compiler copies each value into every assembly that references it, so those
 * assemblies must be rebuilt before a changed value takes effect there.
 */
namespace Shared.Load.DomainModel.MechanicalSystems.Constants;

public static class CommonParameterConstants
{
   
    public const string AccelerationLimit = "AccelerationLimit";
    public const string AdditionalCounterForce = "AdditionalCounterForce";
    /// <summary>
    /// Angle and TiltingAngle are separate keys, and a lookup under one never reaches a value
    /// stored under the other.
    /// </summary>
    public const string Angle = "Angle";
    public const string TiltingAngle = "TiltingAngle";
    public const string AngleCounterWeight = "AngleCounterWeight";
    public const string StartingAngularPosition = "StartingAngularPosition";
    public const string CenterOfMassPolarAngle = "CenterOfMassPolarAngle";
    public const string CenterOfMassPolarDistance = "CenterOfMassPolarDistance";
    public const string CounterWeight = "CounterWeight";
    public const string DiameterDrive = "DiameterDrive";
    public const string Efficiency = "Efficiency";
    public const string EfficiencyOfOneChainLoop = "EfficiencyOfOneChainLoop";
    /// <summary>
    /// The underscore is part of the value as well, so the key is exactly Eta_F.
    /// </summary>
    public const string Eta_F = "Eta_F";
    public const string FrictionalMass = "FrictionalMass";
    public const string FrictionCoefficient = "FrictionCoefficient";
    public const string StaticCoefficientOfFriction = "StaticCoefficientOfFriction";
    public const string FrictionTorque = "FrictionTorque";
    public const string GearRatio = "GearRatio";
    public const string HeightOfThePinionCylinder = "HeightOfThePinionCylinder";
    /// <summary>
    /// Inertia, InertiaLoad, InertiaMotor and TotalInertia are four separate keys; none of them is
    /// derived from another here.
    /// </summary>
    public const string Inertia = "Inertia";
    public const string InertiaLoad = "InertiaLoad";
    public const string InertiaMotor = "InertiaMotor";
    public const string InertiaRoller = "InertiaRoller";
    public const string InertiaSprocket = "InertiaSprocket";
    public const string InertiaWheel = "InertiaWheel";
    /// <summary>
    /// The identifier is LeadScrewPitch but the value is LeadscrewPitch. An ordinal, case-sensitive
    /// comparison, such as == or a Dictionary with the default string comparer, treats the two
    /// spellings as different keys.
    /// </summary>
    public const string LeadScrewPitch = "LeadscrewPitch";
    public const string Mass = "Mass";
    public const string MassOfCarriage = "MassOfCarriage";
    public const string MassOfOnePinion = "MassOfOnePinion";
    public const string MassOfOneMotor = "MassOfOneMotor";
    public const string NumberOfChainLoops = "NumberOfChainLoops";
    public const string NumberOfPinions = "NumberOfPinions";
    public const string NumberOfRollers = "NumberOfRollers";
    public const string NumberOfWheels = "NumberOfWheels";
    public const string PayLoad = "PayLoad";
    public const string PinionCircumference = "PinionCircumference";
    public const string PinionDensity = "PinionDensity";
    public const string PinionModule = "PinionModule";
    public const string PinionNumberOfTeeth = "PinionNumberOfTeeth";
    public const string PinionToothPitch = "PinionToothPitch";
    public const string Ratio = "Ratio";
    public const string Reeving = "Reeving";
    public const string SlidingFriction = "SlidingFriction";
    public const string SpindleDensity = "SpindleDensity";
    public const string SpindleDiameter = "SpindleDiameter";
    public const string SpindleLength = "SpindleLength";
    public const string SpindleMomentOfInertia = "SpindleMomentOfInertia";
    public const string TotalInertia = "TotalInertia";
    public const string TotalMass = "TotalMass";
    public const string WeightCompensation = "WeightCompensation";
    public const string DiameterOfWheelShaft = "DiameterOfWheelShaft";
    public const string CoefficientOfBearingFriction = "CoefficientOfBearingFriction";
    public const string LeverArmOfRollingResistance = "LeverArmOfRollingResistance";
    public const string CoefficientOfTrackGuideFriction = "CoefficientOfTrackGuideFriction";
    /// <summary>
    /// These three keys differ only in their middle word: Chain, Belt or Internal. A typo there
    /// picks another existing key instead of failing.
    /// </summary>
    public const string RatioOfChainMassContributing = "RatioOfChainMassContributing";
    public const string RatioOfBeltMassContributing = "RatioOfBeltMassContributing";
    public const string RatioOfInternalMassContributing = "RatioOfInternalMassContributing";
    public const string FrictionForce = "FrictionForce";
    public const string ToolOrPieceMomentOfInertia = "ToolOrPieceMomentOfInertia";
   
}
