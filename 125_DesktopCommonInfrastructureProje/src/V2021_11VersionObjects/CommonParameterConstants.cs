/*
 * Collects string keys for mechanical parameters, each a public const whose value equals its own
 * identifier except LeadScrewPitch. Public const strings are copied into every assembly that
 * compiles against them, so changing a value here does not reach a caller until that caller is
 * rebuilt. The class holds no state and nothing but constants, so any lookup made with these keys
 * depends only on exact string matches.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_11VersionObjects
{
    public static class CommonParameterConstants
    {
        /// <summary>
        /// Member order is free to change, because constants are bound by name at compile time and
        /// not by position, unlike the implicit numbering of enum members.
        /// </summary>
        public const string AccelerationLimit = "AccelerationLimit";
        public const string AdditionalCounterForce = "AdditionalCounterForce";
        public const string Angle = "Angle";
        public const string AngleCounterWeight = "AngleCounterWeight";
        public const string StartingAngularPosition = "StartingAngularPosition";
        public const string CenterOfMassAngle = "CenterOfMassAngle";
        public const string CenterOfMassDistance = "CenterOfMassDistance";
        public const string CounterWeight = "CounterWeight";
        public const string DiameterDrive = "DiameterDrive";
        public const string Efficiency = "Efficiency";
        public const string EfficiencyOfOneChainLoop = "EfficiencyOfOneChainLoop";
        public const string Eta_F = "Eta_F";
        public const string FrictionalMass = "FrictionalMass";
        public const string FrictionCoefficient = "FrictionCoefficient";
        public const string StaticCoefficientOfFriction = "StaticCoefficientOfFriction";
        public const string FrictionTorque = "FrictionTorque";
        public const string GearRatio = "GearRatio";
        public const string HeightOfThePinionCylinder = "HeightOfThePinionCylinder";
        /// <summary>
        /// Inertia alone and the Inertia-prefixed keys below are distinct strings, so a prefix
        /// search on Inertia would also match InertiaLoad, InertiaMotor and the rest.
        /// </summary>
        public const string Inertia = "Inertia";
        public const string InertiaLoad = "InertiaLoad";
        public const string InertiaMotor = "InertiaMotor";
        public const string InertiaRoller = "InertiaRoller";
        public const string InertiaSprocket = "InertiaSprocket";
        public const string InertiaWheel = "InertiaWheel";
        /// <summary>
        /// The value spells Leadscrew with a lowercase s while the identifier uses LeadScrew, so a
        /// case-sensitive comparison against the identifier text would not match the stored key.
        /// </summary>
        public const string LeadScrewPitch = "LeadscrewPitch";
        /// <summary>
        /// Mass, MassOfCarriage, MassOfOnePinion and MassOfOneMotor are separate keys, and
        /// TotalMass further down is another; nothing here derives one from the others.
        /// </summary>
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
        public const string RatioOfChainMassContributing = "RatioOfChainMassContributing";
        public const string RatioOfBeltMassContributing = "RatioOfBeltMassContributing";
        public const string RatioOfInternalMassContributing = "RatioOfInternalMassContributing";
    }
}
