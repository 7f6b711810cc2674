namespace Shared.Common.UI.Resources;

using System.Resources;
using System.Runtime.CompilerServices;

public partial class UITexts
{
    public static string ID_LoadCycle_Curve_Torque_Discretized
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Curve_Torque_Discretized", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Empty_Warning
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Empty_Warning", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Import
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Import", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Import_data
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Import_data", resourceCulture);
        }
    }

    public static string ID_LoadCycle_LoadCycleData
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_LoadCycleData", resourceCulture);
        }
    }

    public static string ID_LoadCycle_MaxAcceleration
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_MaxAcceleration", resourceCulture);
        }
    }

    public static string ID_LoadCycle_MaxSpeed
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_MaxSpeed", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Table_DeleteSection
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Table_DeleteSection", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Table_Duration
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Table_Duration", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Table_EndAcceleration
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Table_EndAcceleration", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Table_EndSpeed
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Table_EndSpeed", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Table_InsertSection
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Table_InsertSection", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Table_MassInertia
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Table_MassInertia", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Table_Section
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Table_Section", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Table_StartAcceleration
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Table_StartAcceleration", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Table_StaticEndTorque
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Table_StaticEndTorque", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Table_StaticStartTorque
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Table_StaticStartTorque", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Table_TorqueOff
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Table_TorqueOff", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Validation_AccelLimit
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Validation_AccelLimit", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Validation_Duration
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Validation_Duration", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Validation_EndAccel
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Validation_EndAccel", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Validation_SpeedLimit
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Validation_SpeedLimit", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Validation_StartAccel
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Validation_StartAccel", resourceCulture);
        }
    }

    public static string ID_LoadCycle_Warning_Brake
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycle_Warning_Brake", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_CreateCSV
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_CreateCSV", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_CreateCSVError
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_CreateCSVError", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_CsvInfo
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_CsvInfo", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_CsvOpenError
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_CsvOpenError", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_CsvParseError
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_CsvParseError", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_Table_AccelerationType
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_Table_AccelerationType", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_Table_Duration
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_Table_Duration", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_Table_EndAcceleration
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_Table_EndAcceleration", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_Table_EndSpeed
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_Table_EndSpeed", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_Table_MassInertia
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_Table_MassInertia", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_Table_Section
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_Table_Section", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_Table_StartAcceleration
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_Table_StartAcceleration", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_Table_TorqueOff
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_Table_TorqueOff", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_Table_TotalEndTorque
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_Table_TotalEndTorque", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_Table_TotalStartTorque
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_Table_TotalStartTorque", resourceCulture);
        }
    }

    public static string ID_LoadCycleImport_Warning_Empty
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImport_Warning_Empty", resourceCulture);
        }
    }

    public static string ID_LoadCycleImportErrorTitle
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleImportErrorTitle", resourceCulture);
        }
    }

    public static string ID_LoadCycleLimitError
    {
        get
        {
            return ResourceManager.GetString("ID_LoadCycleLimitError", resourceCulture);
        }
    }

    public static string ID_LoadDistribution_Details
    {
        get
        {
            return ResourceManager.GetString("ID_LoadDistribution_Details", resourceCulture);
        }
    }

    public static string ID_LoadDistribution_Details_MaxLoadDistributionForOneMotor
    {
        get
        {
            return ResourceManager.GetString("ID_LoadDistribution_Details_MaxLoadDistributionForOneMotor", resourceCulture);
        }
    }

    public static string ID_LoadDistribution_Details_NumberOfMotors
    {
        get
        {
            return ResourceManager.GetString("ID_LoadDistribution_Details_NumberOfMotors", resourceCulture);
        }
    }

    public static string ID_LoadDistribution_Details_NumberOfMotorsTooltip
    {
        get
        {
            return ResourceManager.GetString("ID_LoadDistribution_Details_NumberOfMotorsTooltip", resourceCulture);
        }
    }

    public static string ID_LoadDistribution_Details_Warning
    {
        get
        {
            return ResourceManager.GetString("ID_LoadDistribution_Details_Warning", resourceCulture);
        }
    }

    public static string ID_LoadDistribution_GroupDriveWarning
    {
        get
        {
            return ResourceManager.GetString("ID_LoadDistribution_GroupDriveWarning", resourceCulture);
        }
    }

    public static string ID_LoadDistribution_MaxLoadDistribution_Info
    {
        get
        {
            return ResourceManager.GetString("ID_LoadDistribution_MaxLoadDistribution_Info", resourceCulture);
        }
    }

    public static string ID_LoadDistribution_MaxLoadDistributionTooltip
    {
        get
        {
            return ResourceManager.GetString("ID_LoadDistribution_MaxLoadDistributionTooltip", resourceCulture);
        }
    }

    public static string ID_LoadDistribution_MultiMotorDescription
    {
        get
        {
            return ResourceManager.GetString("ID_LoadDistribution_MultiMotorDescription", resourceCulture);
        }
    }

    public static string ID_LoadDistribution_MultiMotorTitle
    {
        get
        {
            return ResourceManager.GetString("ID_LoadDistribution_MultiMotorTitle", resourceCulture);
        }
    }

    public static string ID_LoadDistribution_OneMotorDescription
    {
        get
        {
            return ResourceManager.GetString("ID_LoadDistribution_OneMotorDescription", resourceCulture);
        }
    }

    public static string ID_LoadDistribution_OneMotorTitle
    {
        get
        {
            return ResourceManager.GetString("ID_LoadDistribution_OneMotorTitle", resourceCulture);
        }
    }

    public static string ID_LoadDistributionMultiMotor_SystemStructure
    {
        get
        {
            return ResourceManager.GetString("ID_LoadDistributionMultiMotor_SystemStructure", resourceCulture);
        }
    }

    public static string ID_LoadForceAtMotorShaft
    {
        get
        {
            return ResourceManager.GetString("ID_LoadForceAtMotorShaft", resourceCulture);
        }
    }

    public static string ID_LoadSelector_AdditionalSystems
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_AdditionalSystems", resourceCulture);
        }
    }

    public static string ID_LoadSelector_BallScrew
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_BallScrew", resourceCulture);
        }
    }

    public static string ID_LoadSelector_BallScrew_Mechanics
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_BallScrew_Mechanics", resourceCulture);
        }
    }

    public static string ID_LoadSelector_BeltConveyor
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_BeltConveyor", resourceCulture);
        }
    }

    public static string ID_LoadSelector_BeltConveyor_Mechanics
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_BeltConveyor_Mechanics", resourceCulture);
        }
    }

    public static string ID_LoadSelector_ChainConveyor
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_ChainConveyor", resourceCulture);
        }
    }

    public static string ID_LoadSelector_ChainConveyor_Mechanics
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_ChainConveyor_Mechanics", resourceCulture);
        }
    }

    public static string ID_LoadSelector_ConstantLoad
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_ConstantLoad", resourceCulture);
        }
    }

    public static string ID_LoadSelector_FeedDrive
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_FeedDrive", resourceCulture);
        }
    }

    public static string ID_LoadSelector_FeedDrive_Mechanics
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_FeedDrive_Mechanics", resourceCulture);
        }
    }

    public static string ID_LoadSelector_HoistDrive
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_HoistDrive", resourceCulture);
        }
    }

    public static string ID_LoadSelector_HoistDrive_Mechanics
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_HoistDrive_Mechanics", resourceCulture);
        }
    }

    public static string ID_LoadSelector_LinearDrivenMechanicalSystems
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_LinearDrivenMechanicalSystems", resourceCulture);
        }
    }

    public static string ID_LoadSelector_LinearFeeder
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_LinearFeeder", resourceCulture);
        }
    }

    public static string ID_LoadSelector_LinearFeeder_Mechanics
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_LinearFeeder_Mechanics", resourceCulture);
        }
    }

    public static string ID_LoadSelector_LoadCharacteristic
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_LoadCharacteristic", resourceCulture);
        }
    }

    public static string ID_LoadSelector_LoadCycle
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_LoadCycle", resourceCulture);
        }
    }

    public static string ID_LoadSelector_LoadCycleImport
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_LoadCycleImport", resourceCulture);
        }
    }

    public static string ID_LoadSelector_MechanicalSystems
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_MechanicalSystems", resourceCulture);
        }
    }

    public static string ID_LoadSelector_MotionProfile
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_MotionProfile", resourceCulture);
        }
    }

    public static string ID_LoadSelector_RackAndPinion
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_RackAndPinion", resourceCulture);
        }
    }

    public static string ID_LoadSelector_RackAndPinion_Mechanics
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_RackAndPinion_Mechanics", resourceCulture);
        }
    }

    public static string ID_LoadSelector_RollerConveyor
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_RollerConveyor", resourceCulture);
        }
    }

    public static string ID_LoadSelector_RollerConveyor_Mechanics
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_RollerConveyor_Mechanics", resourceCulture);
        }
    }

    public static string ID_LoadSelector_RotaryTable
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_RotaryTable", resourceCulture);
        }
    }

    public static string ID_LoadSelector_RotaryTable_Mechanics
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_RotaryTable_Mechanics", resourceCulture);
        }
    }

    public static string ID_LoadSelector_SkidConveyor
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_SkidConveyor", resourceCulture);
        }
    }

    public static string ID_LoadSelector_SkidConveyor_Mechanics
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_SkidConveyor_Mechanics", resourceCulture);
        }
    }

    public static string ID_LoadSelector_TravellingTrolley
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_TravellingTrolley", resourceCulture);
        }
    }

    public static string ID_LoadSelector_TravellingTrolley_Mechanics
    {
        get
        {
            return ResourceManager.GetString("ID_LoadSelector_TravellingTrolley_Mechanics", resourceCulture);
        }
    }

    public static string ID_LoadTorqueAtMotorShaft
    {
        get
        {
            return ResourceManager.GetString("ID_LoadTorqueAtMotorShaft", resourceCulture);
        }
    }

    public static string ID_LoadType
    {
        get
        {
            return ResourceManager.GetString("ID_LoadType", resourceCulture);
        }
    }

    public static string ID_LoadType_C
    {
        get
        {
            return ResourceManager.GetString("ID_LoadType_C", resourceCulture);
        }
    }

    public static string ID_LoadType_D
    {
        get
        {
            return ResourceManager.GetString("ID_LoadType_D", resourceCulture);
        }
    }

    public static string ID_LoadType_Normal
    {
        get
        {
            return ResourceManager.GetString("ID_LoadType_Normal", resourceCulture);
        }
    }

    public static string ID_M12
    {
        get
        {
            return ResourceManager.GetString("ID_M12", resourceCulture);
        }
    }

    public static string ID_M12_IP67
    {
        get
        {
            return ResourceManager.GetString("ID_M12_IP67", resourceCulture);
        }
    }

    public static string ID_M12SC
    {
        get
        {
            return ResourceManager.GetString("ID_M12SC", resourceCulture);
        }
    }

    public static string ID_M17_IP67
    {
        get
        {
            return ResourceManager.GetString("ID_M17_IP67", resourceCulture);
        }
    }

    public static string ID_M17FT
    {
        get
        {
            return ResourceManager.GetString("ID_M17FT", resourceCulture);
        }
    }

    public static string ID_M17FullThread
    {
        get
        {
            return ResourceManager.GetString("ID_M17FullThread", resourceCulture);
        }
    }

    public static string ID_M17SC
    {
        get
        {
            return ResourceManager.GetString("ID_M17SC", resourceCulture);
        }
    }

    public static string ID_M17SpeedConnect
    {
        get
        {
            return ResourceManager.GetString("ID_M17SpeedConnect", resourceCulture);
        }
    }

    public static string ID_M23FT
    {
        get
        {
            return ResourceManager.GetString("ID_M23FT", resourceCulture);
        }
    }

    public static string ID_M23SC
    {
        get
        {
            return ResourceManager.GetString("ID_M23SC", resourceCulture);
        }
    }

    public static string ID_M40FT
    {
        get
        {
            return ResourceManager.GetString("ID_M40FT", resourceCulture);
        }
    }

    public static string ID_M40SC
    {
        get
        {
            return ResourceManager.GetString("ID_M40SC", resourceCulture);
        }
    }

    public static string ID_M58FT
    {
        get
        {
            return ResourceManager.GetString("ID_M58FT", resourceCulture);
        }
    }

    public static string ID_MagneticFluxDensity_kT
    {
        get
        {
            return ResourceManager.GetString("ID_MagneticFluxDensity_kT", resourceCulture);
        }
    }

    public static string ID_MagneticFluxDensity_MicroTesla
    {
        get
        {
            return ResourceManager.GetString("ID_MagneticFluxDensity_MicroTesla", resourceCulture);
        }
    }

    public static string ID_MagneticFluxDensity_mT
    {
        get
        {
            return ResourceManager.GetString("ID_MagneticFluxDensity_mT", resourceCulture);
        }
    }

    public static string ID_MagneticFluxDensity_T
    {
        get
        {
            return ResourceManager.GetString("ID_MagneticFluxDensity_T", resourceCulture);
        }
    }

    public static string ID_Main_Axis
    {
        get
        {
            return ResourceManager.GetString("ID_Main_Axis", resourceCulture);
        }
    }

    public static string ID_Mandatory_field
    {
        get
        {
            return ResourceManager.GetString("ID_Mandatory_field", resourceCulture);
        }
    }

    public static string ID_Mass_g
    {
        get
        {
            return ResourceManager.GetString("ID_Mass_g", resourceCulture);
        }
    }

    public static string ID_Mass_kg
    {
        get
        {
            return ResourceManager.GetString("ID_Mass_kg", resourceCulture);
        }
    }

    public static string ID_Mass_kt
    {
        get
        {
            return ResourceManager.GetString("ID_Mass_kt", resourceCulture);
        }
    }

    public static string ID_Mass_m
    {
        get
        {
            return ResourceManager.GetString("ID_Mass_m", resourceCulture);
        }
    }

    public static string ID_Mass_t
    {
        get
        {
            return ResourceManager.GetString("ID_Mass_t", resourceCulture);
        }
    }

    public static string ID_Masses
    {
        get
        {
            return ResourceManager.GetString("ID_Masses", resourceCulture);
        }
    }

    public static string ID_MassPrimarySection
    {
        get
        {
            return ResourceManager.GetString("ID_MassPrimarySection", resourceCulture);
        }
    }

    public static string ID_MassSecondarySectionTrack
    {
        get
        {
            return ResourceManager.GetString("ID_MassSecondarySectionTrack", resourceCulture);
        }
    }

    public static string ID_Max_Depth
    {
        get
        {
            return ResourceManager.GetString("ID_Max_Depth", resourceCulture);
        }
    }

    public static string ID_Max_Height
    {
        get
        {
            return ResourceManager.GetString("ID_Max_Height", resourceCulture);
        }
    }

    public static string ID_Max_index
    {
        get
        {
            return ResourceManager.GetString("ID_Max_index", resourceCulture);
        }
    }

    public static string ID_Max_Speed_inv
    {
        get
        {
            return ResourceManager.GetString("ID_Max_Speed_inv", resourceCulture);
        }
    }

    public static string ID_Max_Speed_mech
    {
        get
        {
            return ResourceManager.GetString("ID_Max_Speed_mech", resourceCulture);
        }
    }

    public static string ID_Max_traversing_distance
    {
        get
        {
            return ResourceManager.GetString("ID_Max_traversing_distance", resourceCulture);
        }
    }

    public static string ID_MaxAngularVelocity_Symbol
    {
        get
        {
            return ResourceManager.GetString("ID_MaxAngularVelocity_Symbol", resourceCulture);
        }
    }

    public static string ID_MaxAvailable_Speed
    {
        get
        {
            return ResourceManager.GetString("ID_MaxAvailable_Speed", resourceCulture);
        }
    }

    public static string ID_MaxAvailable_Torque
    {
        get
        {
            return ResourceManager.GetString("ID_MaxAvailable_Torque", resourceCulture);
        }
    }

    public static string ID_MaxAxialForce
    {
        get
        {
            return ResourceManager.GetString("ID_MaxAxialForce", resourceCulture);
        }
    }

    public static string ID_MaxBendingMoment
    {
        get
        {
            return ResourceManager.GetString("ID_MaxBendingMoment", resourceCulture);
        }
    }

    public static string ID_MaxContinuousCurrent
    {
        get
        {
            return ResourceManager.GetString("ID_MaxContinuousCurrent", resourceCulture);
        }
    }

    public static string ID_MaxContinuousCurrentCheck
    {
        get
        {
            return ResourceManager.GetString("ID_MaxContinuousCurrentCheck", resourceCulture);
        }
    }

    public static string ID_MaxCurrent
    {
        get
        {
            return ResourceManager.GetString("ID_MaxCurrent", resourceCulture);
        }
    }

    public static string ID_MaxCurrentCable
    {
        get
        {
            return ResourceManager.GetString("ID_MaxCurrentCable", resourceCulture);
        }
    }

    public static string ID_MaxCurrentUtilization
    {
        get
        {
            return ResourceManager.GetString("ID_MaxCurrentUtilization", resourceCulture);
        }
    }

    public static string ID_MaxCurrentUtilizationTooltip
    {
        get
        {
            return ResourceManager.GetString("ID_MaxCurrentUtilizationTooltip", resourceCulture);
        }
    }

    public static string ID_MaxForce
    {
        get
        {
            return ResourceManager.GetString("ID_MaxForce", resourceCulture);
        }
    }

    public static string ID_MaxForce_symbol
    {
        get
        {
            return ResourceManager.GetString("ID_MaxForce_symbol", resourceCulture);
        }
    }

    public static string ID_MaxForceRelevantPoint
    {
        get
        {
            return ResourceManager.GetString("ID_MaxForceRelevantPoint", resourceCulture);
        }
    }

    public static string ID_MaxForceUtilization
    {
        get
        {
            return ResourceManager.GetString("ID_MaxForceUtilization", resourceCulture);
        }
    }

    public static string ID_MaxHighPerformanceTMCountPerLine_Error
    {
        get
        {
            return ResourceManager.GetString("ID_MaxHighPerformanceTMCountPerLine_Error", resourceCulture);
        }
    }

    public static string ID_MaximumCurrent
    {
        get
        {
            return ResourceManager.GetString("ID_MaximumCurrent", resourceCulture);
        }
    }

    public static string ID_MaximumForce
    {
        get
        {
            return ResourceManager.GetString("ID_MaximumForce", resourceCulture);
        }
    }

    public static string ID_MaximumForceAtVelocity
    {
        get
        {
            return ResourceManager.GetString("ID_MaximumForceAtVelocity", resourceCulture);
        }
    }

    public static string ID_MaximumForceeTooltipInfo
    {
        get
        {
            return ResourceManager.GetString("ID_MaximumForceeTooltipInfo", resourceCulture);
        }
    }

    public static string ID_MaximumOperatingFrequency
    {
        get
        {
            return ResourceManager.GetString("ID_MaximumOperatingFrequency", resourceCulture);
        }
    }

    public static string ID_MaximumOperatingFrequencyAtVelocity
    {
        get
        {
            return ResourceManager.GetString("ID_MaximumOperatingFrequencyAtVelocity", resourceCulture);
        }
    }

    public static string ID_MaximumRegenerativeCurrent
    {
        get
        {
            return ResourceManager.GetString("ID_MaximumRegenerativeCurrent", resourceCulture);
        }
    }

    public static string ID_MaximumRegenerativePower
    {
        get
        {
            return ResourceManager.GetString("ID_MaximumRegenerativePower", resourceCulture);
        }
    }

    public static string ID_MaximumSpeed
    {
        get
        {
            return ResourceManager.GetString("ID_MaximumSpeed", resourceCulture);
        }
    }

    public static string ID_MaximumTorque
    {
        get
        {
            return ResourceManager.GetString("ID_MaximumTorque", resourceCulture);
        }
    }

    public static string ID_MaximumTorqueAtSpeed
    {
        get
        {
            return ResourceManager.GetString("ID_MaximumTorqueAtSpeed", resourceCulture);
        }
    }

    public static string ID_MaximumTorqueTooltipInfo
    {
        get
        {
            return ResourceManager.GetString("ID_MaximumTorqueTooltipInfo", resourceCulture);
        }
    }

    public static string ID_MaximumTorqueTooltipInfo4LoadCharacteristic
    {
        get
        {
            return ResourceManager.GetString("ID_MaximumTorqueTooltipInfo4LoadCharacteristic", resourceCulture);
        }
    }

    public static string ID_MaxInputSpeed
    {
        get
        {
            return ResourceManager.GetString("ID_MaxInputSpeed", resourceCulture);
        }
    }

    public static string ID_MaxInstallationAltitude
    {
        get
        {
            return ResourceManager.GetString("ID_MaxInstallationAltitude", resourceCulture);
        }
    }

    public static string ID_MaxLoadInertia
    {
        get
        {
            return ResourceManager.GetString("ID_MaxLoadInertia", resourceCulture);
        }
    }

    public static string ID_MaxLoadSpeed_Info
    {
        get
        {
            return ResourceManager.GetString("ID_MaxLoadSpeed_Info", resourceCulture);
        }
    }

    public static string ID_MaxMechanicalForce
    {
        get
        {
            return ResourceManager.GetString("ID_MaxMechanicalForce", resourceCulture);
        }
    }

    public static string ID_MaxMechanicalTorque
    {
        get
        {
            return ResourceManager.GetString("ID_MaxMechanicalTorque", resourceCulture);
        }
    }

    public static string ID_MaxMotorSpeed
    {
        get
        {
            return ResourceManager.GetString("ID_MaxMotorSpeed", resourceCulture);
        }
    }

    public static string ID_MaxMotorSpeedReqByLoad
    {
        get
        {
            return ResourceManager.GetString("ID_MaxMotorSpeedReqByLoad", resourceCulture);
        }
    }

    public static string ID_MaxMotorVelocity
    {
        get
        {
            return ResourceManager.GetString("ID_MaxMotorVelocity", resourceCulture);
        }
    }

    public static string ID_MaxPower
    {
        get
        {
            return ResourceManager.GetString("ID_MaxPower", resourceCulture);
        }
    }

    public static string ID_MaxPowerUtilization
    {
        get
        {
            return ResourceManager.GetString("ID_MaxPowerUtilization", resourceCulture);
        }
    }

    public static string ID_MaxRadialForce
    {
        get
        {
            return ResourceManager.GetString("ID_MaxRadialForce", resourceCulture);
        }
    }

    public static string ID_MaxRegenerativeCurrent
    {
        get
        {
            return ResourceManager.GetString("ID_MaxRegenerativeCurrent", resourceCulture);
        }
    }

    public static string ID_MaxSpeed
    {
        get
        {
            return ResourceManager.GetString("ID_MaxSpeed", resourceCulture);
        }
    }

    public static string ID_MaxSpeedWithoutVPM
    {
        get
        {
            return ResourceManager.GetString("ID_MaxSpeedWithoutVPM", resourceCulture);
        }
    }

    public static string ID_MaxSpeedWithoutVpm_Label
    {
        get
        {
            return ResourceManager.GetString("ID_MaxSpeedWithoutVpm_Label", resourceCulture);
        }
    }

    public static string ID_MaxStaticLoadForce
    {
        get
        {
            return ResourceManager.GetString("ID_MaxStaticLoadForce", resourceCulture);
        }
    }

    public static string ID_MaxStaticLoadTorque
    {
        get
        {
            return ResourceManager.GetString("ID_MaxStaticLoadTorque", resourceCulture);
        }
    }

    public static string ID_MaxTemperature
    {
        get
        {
            return ResourceManager.GetString("ID_MaxTemperature", resourceCulture);
        }
    }

    public static string ID_MaxTorque
    {
        get
        {
            return ResourceManager.GetString("ID_MaxTorque", resourceCulture);
        }
    }

    public static string ID_MaxTorqueRelevantPoint
    {
        get
        {
            return ResourceManager.GetString("ID_MaxTorqueRelevantPoint", resourceCulture);
        }
    }

    public static string ID_MaxTorqueUtilization
    {
        get
        {
            return ResourceManager.GetString("ID_MaxTorqueUtilization", resourceCulture);
        }
    }

    public static string ID_MaxTraversingDistanceTooltip
    {
        get
        {
            return ResourceManager.GetString("ID_MaxTraversingDistanceTooltip", resourceCulture);
        }
    }

    public static string ID_MaxVelocity
    {
        get
        {
            return ResourceManager.GetString("ID_MaxVelocity", resourceCulture);
        }
    }

    public static string ID_MaxVelocity_Symbol
    {
        get
        {
            return ResourceManager.GetString("ID_MaxVelocity_Symbol", resourceCulture);
        }
    }

    public static string ID_MeanRegenerativePower
    {
        get
        {
            return ResourceManager.GetString("ID_MeanRegenerativePower", resourceCulture);
        }
    }

    public static string ID_Mechanical_Utilization_OutputShaft_Tooltip
    {
        get
        {
            return ResourceManager.GetString("ID_Mechanical_Utilization_OutputShaft_Tooltip", resourceCulture);
        }
    }

    public static string ID_Mechanical_Utilization_Tooltip
    {
        get
        {
            return ResourceManager.GetString("ID_Mechanical_Utilization_Tooltip", resourceCulture);
        }
    }

    public static string ID_MechanicalBrakeSuitability
    {
        get
        {
            return ResourceManager.GetString("ID_MechanicalBrakeSuitability", resourceCulture);
        }
    }

    public static string ID_MechanicalHoldingBrakeUsed
    {
        get
        {
            return ResourceManager.GetString("ID_MechanicalHoldingBrakeUsed", resourceCulture);
        }
    }

    public static string ID_MechanicalModel_BallScrew_Header
    {
        get
        {
            return ResourceManager.GetString("ID_MechanicalModel_BallScrew_Header", resourceCulture);
        }
    }

    public static string ID_MechanicalModel_BeltConveyor_Header
    {
        get
        {
            return ResourceManager.GetString("ID_MechanicalModel_BeltConveyor_Header", resourceCulture);
        }
    }

    public static string ID_MechanicalModel_ChainConveyor_Header
    {
        get
        {
            return ResourceManager.GetString("ID_MechanicalModel_ChainConveyor_Header", resourceCulture);
        }
    }

    public static string ID_MechanicalModel_FeedDrive_Header
    {
        get
        {
            return ResourceManager.GetString("ID_MechanicalModel_FeedDrive_Header", resourceCulture);
        }
    }

    public static string ID_MechanicalModel_HoistDrive_Header
    {
        get
        {
            return ResourceManager.GetString("ID_MechanicalModel_HoistDrive_Header", resourceCulture);
        }
    }
}
