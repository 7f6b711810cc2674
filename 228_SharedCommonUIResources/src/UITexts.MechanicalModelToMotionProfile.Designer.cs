namespace Shared.Common.UI.Resources {
    public partial class UITexts {

        public static string ID_MechanicalModel_LinearFeeder_Header {
            get {
                return ResourceManager.GetString("ID_MechanicalModel_LinearFeeder_Header", resourceCulture);
            }
        }
        
        public static string ID_MechanicalModel_RackAndPinion_Header {
            get {
                return ResourceManager.GetString("ID_MechanicalModel_RackAndPinion_Header", resourceCulture);
            }
        }
        
        public static string ID_MechanicalModel_RollerConveyor_Header {
            get {
                return ResourceManager.GetString("ID_MechanicalModel_RollerConveyor_Header", resourceCulture);
            }
        }
        
        public static string ID_MechanicalModel_RotaryTable_Header {
            get {
                return ResourceManager.GetString("ID_MechanicalModel_RotaryTable_Header", resourceCulture);
            }
        }
        
        public static string ID_MechanicalModel_SkidConveyor_Header {
            get {
                return ResourceManager.GetString("ID_MechanicalModel_SkidConveyor_Header", resourceCulture);
            }
        }
        
        public static string ID_MechanicalModel_TravellingTrolley_Header {
            get {
                return ResourceManager.GetString("ID_MechanicalModel_TravellingTrolley_Header", resourceCulture);
            }
        }
        
        public static string ID_MechanicalUtilization {
            get {
                return ResourceManager.GetString("ID_MechanicalUtilization", resourceCulture);
            }
        }
        
        public static string ID_MechanicalUtilization_LeverArm {
            get {
                return ResourceManager.GetString("ID_MechanicalUtilization_LeverArm", resourceCulture);
            }
        }
        
        public static string ID_MechanicalUtilization_MaxRadialForce {
            get {
                return ResourceManager.GetString("ID_MechanicalUtilization_MaxRadialForce", resourceCulture);
            }
        }
        
        public static string ID_MechanicalUtilization_MaxTiltingTorque {
            get {
                return ResourceManager.GetString("ID_MechanicalUtilization_MaxTiltingTorque", resourceCulture);
            }
        }
        
        public static string ID_MechanicalUtilization_RadialForce {
            get {
                return ResourceManager.GetString("ID_MechanicalUtilization_RadialForce", resourceCulture);
            }
        }
        
        public static string ID_MechanicalUtilization_ShaftDiameter {
            get {
                return ResourceManager.GetString("ID_MechanicalUtilization_ShaftDiameter", resourceCulture);
            }
        }
        
        public static string ID_MechanicalUtilization_ShaftLength {
            get {
                return ResourceManager.GetString("ID_MechanicalUtilization_ShaftLength", resourceCulture);
            }
        }
        
        public static string ID_MechanicalUtilization_Torque {
            get {
                return ResourceManager.GetString("ID_MechanicalUtilization_Torque", resourceCulture);
            }
        }
        
        public static string ID_Mechanics {
            get {
                return ResourceManager.GetString("ID_Mechanics", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_AdditionalCounterForce {
            get {
                return ResourceManager.GetString("ID_Mechanics_AdditionalCounterForce", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_AdditionalInertia_Load {
            get {
                return ResourceManager.GetString("ID_Mechanics_AdditionalInertia_Load", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_AdditionalInertia_Motor {
            get {
                return ResourceManager.GetString("ID_Mechanics_AdditionalInertia_Motor", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_AngleOfInclination {
            get {
                return ResourceManager.GetString("ID_Mechanics_AngleOfInclination", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_AngleOfInclinationCounterWeight {
            get {
                return ResourceManager.GetString("ID_Mechanics_AngleOfInclinationCounterWeight", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_AngleOfInclinationPayload {
            get {
                return ResourceManager.GetString("ID_Mechanics_AngleOfInclinationPayload", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_BeltFrictionalMass {
            get {
                return ResourceManager.GetString("ID_Mechanics_BeltFrictionalMass", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_BeltMass {
            get {
                return ResourceManager.GetString("ID_Mechanics_BeltMass", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_BulkGoodsBeltConveyor {
            get {
                return ResourceManager.GetString("ID_Mechanics_BulkGoodsBeltConveyor", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_BulkGoodsWeightByLength {
            get {
                return ResourceManager.GetString("ID_Mechanics_BulkGoodsWeightByLength", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_CarriageMass {
            get {
                return ResourceManager.GetString("ID_Mechanics_CarriageMass", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_ChainFrictionalMass {
            get {
                return ResourceManager.GetString("ID_Mechanics_ChainFrictionalMass", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_CoefficientOfBearingFriction {
            get {
                return ResourceManager.GetString("ID_Mechanics_CoefficientOfBearingFriction", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_CoefficientOfFriction {
            get {
                return ResourceManager.GetString("ID_Mechanics_CoefficientOfFriction", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_CoefficientOfFriction_c {
            get {
                return ResourceManager.GetString("ID_Mechanics_CoefficientOfFriction_c", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_CoefficientOfFriction_f {
            get {
                return ResourceManager.GetString("ID_Mechanics_CoefficientOfFriction_f", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_CoefficientOfFrictionOneWheel {
            get {
                return ResourceManager.GetString("ID_Mechanics_CoefficientOfFrictionOneWheel", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_CoefficientOfRollingResistance {
            get {
                return ResourceManager.GetString("ID_Mechanics_CoefficientOfRollingResistance", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_CoefficientOfTrackGuideFriction {
            get {
                return ResourceManager.GetString("ID_Mechanics_CoefficientOfTrackGuideFriction", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_ConveyorLength {
            get {
                return ResourceManager.GetString("ID_Mechanics_ConveyorLength", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_Counterweight {
            get {
                return ResourceManager.GetString("ID_Mechanics_Counterweight", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_DiameterOfCoils {
            get {
                return ResourceManager.GetString("ID_Mechanics_DiameterOfCoils", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_DiameterOfDriveWheel {
            get {
                return ResourceManager.GetString("ID_Mechanics_DiameterOfDriveWheel", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_DiameterOfWheels {
            get {
                return ResourceManager.GetString("ID_Mechanics_DiameterOfWheels", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_DiameterOfWheelShaft {
            get {
                return ResourceManager.GetString("ID_Mechanics_DiameterOfWheelShaft", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_DiameterRoller {
            get {
                return ResourceManager.GetString("ID_Mechanics_DiameterRoller", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_DIN22101 {
            get {
                return ResourceManager.GetString("ID_Mechanics_DIN22101", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_DrivenRollerMomentOfInertia {
            get {
                return ResourceManager.GetString("ID_Mechanics_DrivenRollerMomentOfInertia", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_DriveWheelDiameter {
            get {
                return ResourceManager.GetString("ID_Mechanics_DriveWheelDiameter", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_EfficiencyOfOneChainLoop {
            get {
                return ResourceManager.GetString("ID_Mechanics_EfficiencyOfOneChainLoop", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_EfficiencyOfTheMechanicalSystem {
            get {
                return ResourceManager.GetString("ID_Mechanics_EfficiencyOfTheMechanicalSystem", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_EfficiencyOfTheMechanicalSystemWithoutChainLoops {
            get {
                return ResourceManager.GetString("ID_Mechanics_EfficiencyOfTheMechanicalSystemWithoutChainLoops", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_FeedFrictionalMass {
            get {
                return ResourceManager.GetString("ID_Mechanics_FeedFrictionalMass", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_FrictionForce {
            get {
                return ResourceManager.GetString("ID_Mechanics_FrictionForce", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_FrictionForcePerWeight {
            get {
                return ResourceManager.GetString("ID_Mechanics_FrictionForcePerWeight", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_FrictionForceRack {
            get {
                return ResourceManager.GetString("ID_Mechanics_FrictionForceRack", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_FrictionTorque {
            get {
                return ResourceManager.GetString("ID_Mechanics_FrictionTorque", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_FrictionTorque_RackAndPinion {
            get {
                return ResourceManager.GetString("ID_Mechanics_FrictionTorque_RackAndPinion", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_FrictionTorqueWheel {
            get {
                return ResourceManager.GetString("ID_Mechanics_FrictionTorqueWheel", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_Gearbox_GeneralGearbox {
            get {
                return ResourceManager.GetString("ID_Mechanics_Gearbox_GeneralGearbox", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_Gearbox_None {
            get {
                return ResourceManager.GetString("ID_Mechanics_Gearbox_None", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_Guide {
            get {
                return ResourceManager.GetString("ID_Mechanics_Guide", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_HeightOfThePinionCylinder {
            get {
                return ResourceManager.GetString("ID_Mechanics_HeightOfThePinionCylinder", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_Input {
            get {
                return ResourceManager.GetString("ID_Mechanics_Input", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_InternalMass {
            get {
                return ResourceManager.GetString("ID_Mechanics_InternalMass", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_InternalMass_BeltConveyor {
            get {
                return ResourceManager.GetString("ID_Mechanics_InternalMass_BeltConveyor", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_InternalMass_ChainConveyor {
            get {
                return ResourceManager.GetString("ID_Mechanics_InternalMass_ChainConveyor", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_InternalMass_MassOfSheave {
            get {
                return ResourceManager.GetString("ID_Mechanics_InternalMass_MassOfSheave", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_InternalMass_TravellingTrolley {
            get {
                return ResourceManager.GetString("ID_Mechanics_InternalMass_TravellingTrolley", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_InternalMass_Without_MotorMass {
            get {
                return ResourceManager.GetString("ID_Mechanics_InternalMass_Without_MotorMass", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_LeadscrewPitch {
            get {
                return ResourceManager.GetString("ID_Mechanics_LeadscrewPitch", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_LeverArmOfRollingResistance {
            get {
                return ResourceManager.GetString("ID_Mechanics_LeverArmOfRollingResistance", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_MassOfOnePinion {
            get {
                return ResourceManager.GetString("ID_Mechanics_MassOfOnePinion", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_MassOfTheDriveChains {
            get {
                return ResourceManager.GetString("ID_Mechanics_MassOfTheDriveChains", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_MassOfTheMotor {
            get {
                return ResourceManager.GetString("ID_Mechanics_MassOfTheMotor", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_MomentOfInertia {
            get {
                return ResourceManager.GetString("ID_Mechanics_MomentOfInertia", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_MomentOfInertia_One_Wheel {
            get {
                return ResourceManager.GetString("ID_Mechanics_MomentOfInertia_One_Wheel", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_MomentOfInertia_RackAndPinion {
            get {
                return ResourceManager.GetString("ID_Mechanics_MomentOfInertia_RackAndPinion", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_MomentOfInertia_Sprocket {
            get {
                return ResourceManager.GetString("ID_Mechanics_MomentOfInertia_Sprocket", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_MomentOfInertia_Wheel {
            get {
                return ResourceManager.GetString("ID_Mechanics_MomentOfInertia_Wheel", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_Necessary {
            get {
                return ResourceManager.GetString("ID_Mechanics_Necessary", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_NumberOfChainLoops {
            get {
                return ResourceManager.GetString("ID_Mechanics_NumberOfChainLoops", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_NumberOfPinions {
            get {
                return ResourceManager.GetString("ID_Mechanics_NumberOfPinions", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_NumberOfRollers {
            get {
                return ResourceManager.GetString("ID_Mechanics_NumberOfRollers", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_NumberOfSprockets {
            get {
                return ResourceManager.GetString("ID_Mechanics_NumberOfSprockets", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_NumberOfWheels {
            get {
                return ResourceManager.GetString("ID_Mechanics_NumberOfWheels", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_NumberOfWheels_TravellingTrolley {
            get {
                return ResourceManager.GetString("ID_Mechanics_NumberOfWheels_TravellingTrolley", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_PinionCircumference {
            get {
                return ResourceManager.GetString("ID_Mechanics_PinionCircumference", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_PinionDiameter {
            get {
                return ResourceManager.GetString("ID_Mechanics_PinionDiameter", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_PinionModule {
            get {
                return ResourceManager.GetString("ID_Mechanics_PinionModule", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_PinionNumberOfTeeth {
            get {
                return ResourceManager.GetString("ID_Mechanics_PinionNumberOfTeeth", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_PinionToothPitch {
            get {
                return ResourceManager.GetString("ID_Mechanics_PinionToothPitch", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_Ratio {
            get {
                return ResourceManager.GetString("ID_Mechanics_Ratio", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_RatioOfBeltMassContributing {
            get {
                return ResourceManager.GetString("ID_Mechanics_RatioOfBeltMassContributing", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_RatioOfChainMassContributing {
            get {
                return ResourceManager.GetString("ID_Mechanics_RatioOfChainMassContributing", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_RatioOfInternalMassContributing {
            get {
                return ResourceManager.GetString("ID_Mechanics_RatioOfInternalMassContributing", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_Reeving {
            get {
                return ResourceManager.GetString("ID_Mechanics_Reeving", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_ResultingCoefficientOfFriction {
            get {
                return ResourceManager.GetString("ID_Mechanics_ResultingCoefficientOfFriction", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_SpecificCoefficientOfFriction {
            get {
                return ResourceManager.GetString("ID_Mechanics_SpecificCoefficientOfFriction", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_SpindleDensity {
            get {
                return ResourceManager.GetString("ID_Mechanics_SpindleDensity", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_SpindleDiameter {
            get {
                return ResourceManager.GetString("ID_Mechanics_SpindleDiameter", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_SpindleLength {
            get {
                return ResourceManager.GetString("ID_Mechanics_SpindleLength", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_SpindleMomentOfInertia {
            get {
                return ResourceManager.GetString("ID_Mechanics_SpindleMomentOfInertia", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_SpindleNut {
            get {
                return ResourceManager.GetString("ID_Mechanics_SpindleNut", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_SprocketDiameter {
            get {
                return ResourceManager.GetString("ID_Mechanics_SprocketDiameter", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_StartingAngularPosition {
            get {
                return ResourceManager.GetString("ID_Mechanics_StartingAngularPosition", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_StartingAngularPositionInfoTooltip {
            get {
                return ResourceManager.GetString("ID_Mechanics_StartingAngularPositionInfoTooltip", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_SteadyPayload {
            get {
                return ResourceManager.GetString("ID_Mechanics_SteadyPayload", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_SteadyPayloadPieceWeight {
            get {
                return ResourceManager.GetString("ID_Mechanics_SteadyPayloadPieceWeight", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_TiltingAngle {
            get {
                return ResourceManager.GetString("ID_Mechanics_TiltingAngle", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_ToothedBelt {
            get {
                return ResourceManager.GetString("ID_Mechanics_ToothedBelt", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_TotalInertiaOfAllBeltRollers {
            get {
                return ResourceManager.GetString("ID_Mechanics_TotalInertiaOfAllBeltRollers", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_TotalMassOfRollers {
            get {
                return ResourceManager.GetString("ID_Mechanics_TotalMassOfRollers", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_TotalMassOfTheBelt {
            get {
                return ResourceManager.GetString("ID_Mechanics_TotalMassOfTheBelt", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_Transmission {
            get {
                return ResourceManager.GetString("ID_Mechanics_Transmission", resourceCulture);
            }
        }
        
        public static string ID_Mechanics_WeightCompensation {
            get {
                return ResourceManager.GetString("ID_Mechanics_WeightCompensation", resourceCulture);
            }
        }
        
        public static string ID_MechanicsRotary_CenterMassPolarAngle {
            get {
                return ResourceManager.GetString("ID_MechanicsRotary_CenterMassPolarAngle", resourceCulture);
            }
        }
        
        public static string ID_MechanicsRotary_CenterMassPolarDistance {
            get {
                return ResourceManager.GetString("ID_MechanicsRotary_CenterMassPolarDistance", resourceCulture);
            }
        }
        
        public static string ID_MechanicsRotary_TotalMass {
            get {
                return ResourceManager.GetString("ID_MechanicsRotary_TotalMass", resourceCulture);
            }
        }
        
        public static string ID_MechanicsRotary_TotalMass_InfoTooltip {
            get {
                return ResourceManager.GetString("ID_MechanicsRotary_TotalMass_InfoTooltip", resourceCulture);
            }
        }
        
        public static string ID_MechanicsRotary_TotalMomentInertia {
            get {
                return ResourceManager.GetString("ID_MechanicsRotary_TotalMomentInertia", resourceCulture);
            }
        }
        
        public static string ID_MechanicsRotary_TotalMomentInertia_InfoTooltip {
            get {
                return ResourceManager.GetString("ID_MechanicsRotary_TotalMomentInertia_InfoTooltip", resourceCulture);
            }
        }

        public static string ID_MemorySize_Bit {
            get {
                return ResourceManager.GetString("ID_MemorySize_Bit", resourceCulture);
            }
        }
        
        public static string ID_MemorySize_Byte {
            get {
                return ResourceManager.GetString("ID_MemorySize_Byte", resourceCulture);
            }
        }
        
        public static string ID_MemorySize_GB {
            get {
                return ResourceManager.GetString("ID_MemorySize_GB", resourceCulture);
            }
        }
        
        public static string ID_MemorySize_KB {
            get {
                return ResourceManager.GetString("ID_MemorySize_KB", resourceCulture);
            }
        }
        
        public static string ID_MemorySize_MB {
            get {
                return ResourceManager.GetString("ID_MemorySize_MB", resourceCulture);
            }
        }
        
        public static string ID_MemorySize_TB {
            get {
                return ResourceManager.GetString("ID_MemorySize_TB", resourceCulture);
            }
        }

        public static string ID_MinConstantFrequency {
            get {
                return ResourceManager.GetString("ID_MinConstantFrequency", resourceCulture);
            }
        }
        
        public static string ID_MinimumOperatingFrequency {
            get {
                return ResourceManager.GetString("ID_MinimumOperatingFrequency", resourceCulture);
            }
        }
        
        public static string ID_MinimumPulseFrequency {
            get {
                return ResourceManager.GetString("ID_MinimumPulseFrequency", resourceCulture);
            }
        }
        
        public static string ID_MinimumRequiredPulseFrequency {
            get {
                return ResourceManager.GetString("ID_MinimumRequiredPulseFrequency", resourceCulture);
            }
        }
        
        public static string ID_MinimumRequiredPulseFrequencyAssumed {
            get {
                return ResourceManager.GetString("ID_MinimumRequiredPulseFrequencyAssumed", resourceCulture);
            }
        }
        
        public static string ID_MinLength {
            get {
                return ResourceManager.GetString("ID_MinLength", resourceCulture);
            }
        }
        
        public static string ID_MmaxCurve {
            get {
                return ResourceManager.GetString("ID_MmaxCurve", resourceCulture);
            }
        }
        
        public static string ID_MmaxCurveWithStf {
            get {
                return ResourceManager.GetString("ID_MmaxCurveWithStf", resourceCulture);
            }
        }
        
        public static string ID_Module {
            get {
                return ResourceManager.GetString("ID_Module", resourceCulture);
            }
        }
        
        public static string ID_MomentOfInertia_External {
            get {
                return ResourceManager.GetString("ID_MomentOfInertia_External", resourceCulture);
            }
        }
        
        public static string ID_MomentOfInertia_Internal {
            get {
                return ResourceManager.GetString("ID_MomentOfInertia_Internal", resourceCulture);
            }
        }
        
        public static string ID_MomentOfInertia_J {
            get {
                return ResourceManager.GetString("ID_MomentOfInertia_J", resourceCulture);
            }
        }
        
        public static string ID_MomentOfInertia_kgxSqrCentiMeter {
            get {
                return ResourceManager.GetString("ID_MomentOfInertia_kgxSqrCentiMeter", resourceCulture);
            }
        }
        
        public static string ID_MomentOfInertia_kgxSqrDeciMeter {
            get {
                return ResourceManager.GetString("ID_MomentOfInertia_kgxSqrDeciMeter", resourceCulture);
            }
        }
        
        public static string ID_MomentOfInertia_kgxSqrMeter {
            get {
                return ResourceManager.GetString("ID_MomentOfInertia_kgxSqrMeter", resourceCulture);
            }
        }
        
        public static string ID_MomentOfInertia_kgxSqrMiliMeter {
            get {
                return ResourceManager.GetString("ID_MomentOfInertia_kgxSqrMiliMeter", resourceCulture);
            }
        }
        
        public static string ID_MomentsOfInertia {
            get {
                return ResourceManager.GetString("ID_MomentsOfInertia", resourceCulture);
            }
        }
        
        public static string ID_Motion_Profile_Type_ToolTip {
            get {
                return ResourceManager.GetString("ID_Motion_Profile_Type_ToolTip", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Acceleration {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Acceleration", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AccelerationTime {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AccelerationTime", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AcceptAttainedValue {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AcceptAttainedValue", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalAngle {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalAngle", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalAngle_Popup {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalAngle_Popup", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalForce_Info {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalForce_Info", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalForce_Popup {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalForce_Popup", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalForce_Tooltip {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalForce_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalForceByMotor_Info {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalForceByMotor_Info", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalForceByMotor_Popup {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalForceByMotor_Popup", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalForceByMotor_Tooltip {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalForceByMotor_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalInertia {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalInertia", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalInertia_Popup {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalInertia_Popup", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalMass {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalMass", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalMass_Popup {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalMass_Popup", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalTorque {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalTorque", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalTorque_Popup {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalTorque_Popup", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_AdditionalValues {
            get {
                return ResourceManager.GetString("ID_MotionProfile_AdditionalValues", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_ConstantTime {
            get {
                return ResourceManager.GetString("ID_MotionProfile_ConstantTime", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_CumulatedTime {
            get {
                return ResourceManager.GetString("ID_MotionProfile_CumulatedTime", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Curve_Error {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Curve_Error", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Deceleration {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Deceleration", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_DecelerationTime {
            get {
                return ResourceManager.GetString("ID_MotionProfile_DecelerationTime", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Distance {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Distance", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Duration {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Duration", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_FieldLimitsTemplate {
            get {
                return ResourceManager.GetString("ID_MotionProfile_FieldLimitsTemplate", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Header {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Header", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Index_RoundingTime {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Index_RoundingTime", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_J_Inertia {
            get {
                return ResourceManager.GetString("ID_MotionProfile_J_Inertia", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Jerk {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Jerk", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_MaxVelocity {
            get {
                return ResourceManager.GetString("ID_MotionProfile_MaxVelocity", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_MoveWithCount {
            get {
                return ResourceManager.GetString("ID_MotionProfile_MoveWithCount", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_NameOfTheMove {
            get {
                return ResourceManager.GetString("ID_MotionProfile_NameOfTheMove", resourceCulture);
            }
        }
    }
}
