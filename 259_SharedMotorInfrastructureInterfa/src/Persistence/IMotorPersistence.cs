/*
 * Write side of motor persistence. Every setter takes the SizerMotor that identifies the stored
 * device, followed by the value to store. Values are passed as Persisted* storage types, SZDouble
 * quantities, booleans, ints, strings or lists rather than domain objects. Many Set methods have a
 * matching Delete method that clears the stored value. Setters without one offer no way to remove
 * the value through this interface.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;
using Siemens.Sizer.Significance;

namespace Shared.Motor.Infrastructure.Interfaces.Persistence;

/// <summary>
/// Provides methods to write motor-related data to persistent storage. 
/// Inherits from <see cref="IReadOnlyMotorPersistence"/> and extends its functionality 
/// by enabling write operations for motor configuration and state.
/// </summary>
public interface IMotorPersistence : IReadOnlyMotorPersistence
{
    // Common
    void SetDeviceName(SizerMotor sizerMotor, string newName);
    /// <summary>
    /// Like SetDeviceName above, these common settings take a plain value and have no Delete
    /// counterpart.
    /// </summary>
    void SetGearboxType(SizerMotor sizerMotor, PersistedGearboxType value);
    void SetDesignAccordingToVdi(SizerMotor sizerMotor, bool designAccordingToVdi);
    /// <summary>
    /// The operating time is an int; this interface does not fix its unit.
    /// </summary>
    void SetDailyOperatingTime(SizerMotor sizerMotor, int operatingTime);
    /// <summary>
    /// These override flags are stored apart from the frequency and service factor values below,
    /// which have their own Set and Delete methods.
    /// </summary>
    void SetOperatingFrequencyOverride(SizerMotor sizerMotor, bool operatingFreqOverride);
    void SetServiceFactorOverride(SizerMotor sizerMotor, bool serviceFactorOverride);
    void SetGearboxCoupling(SizerMotor sizerMotor, GearboxCoupling gearboxCoupling);

    // Motor input variables
    void SetMountingPosition(SizerMotor sizerMotor, PersistedMountingPositions mountingPosition);
    void SetOutputSide(SizerMotor sizerMotor, PersistedOutputSide outputSide);
    void SetOptimizedFor(SizerMotor sizerMotor, PersistedOptimizedFor optimizedFor);
    /// <summary>
    /// The frequency and service factor are SZDouble quantities, each clearable with the Delete
    /// method that follows it.
    /// </summary>
    void SetOperatingFrequencyValue(SizerMotor sizerMotor, SZDouble operatingFrequency);
    void DeleteOperatingFrequencyValue(SizerMotor sizerMotor);
    void SetRequiredServiceFactor(SizerMotor sizerMotor, SZDouble serviceFactor);
    void DeleteRequiredServiceFactor(SizerMotor sizerMotor);
    /// <summary>
    /// Brake flags are booleans with no Delete.
    /// </summary>
    void SetIsBrakeRequired(SizerMotor sizerMotor, bool brakeRequired);
    void SetDynamicBrakeCheckSelected(SizerMotor sizerMotor, bool dynamicBrakeCheckSelected);
    void SetRequiredGearLubricant(SizerMotor sizerMotor, PersistedGearLubricant gearLubricant);
    void DeleteRequiredGearLubricant(SizerMotor sizerMotor);
    void SetGearBoxRating(SizerMotor sizerMotor, PersistedGearBoxRating gearBoxRating);

    // Motor output variables
    void SetBaseTypeListSortingCriteria(SizerMotor sizerMotor, PersistedSortingCriteria sortingCriteria);
    /// <summary>
    /// The base type order number, raw order number, product family and short options are separate
    /// stored values, each with its own Set and Delete.
    /// </summary>
    void SetSelectedBaseTypeOrderNumber(SizerMotor sizerMotor, string orderNumber);
    void DeleteSelectedBaseTypeOrderNumber(SizerMotor sizerMotor);
    void SetSelectedBaseTypeProductFamily(SizerMotor sizerMotor, string productFamily);
    void DeleteSelectedBaseTypeProductFamily(SizerMotor sizerMotor);
    void SetBaseTypeShortOptions(SizerMotor sizerMotor, string shortOptions);
    void DeleteBaseTypeShortOptions(SizerMotor sizerMotor);
    void SetSelectedBaseTypeOrderNumberRaw(SizerMotor sizerMotor, string rawOrderNumber);
    void DeleteSelectedBaseTypeOrderNumberRaw(SizerMotor sizerMotor);
    /// <summary>
    /// Stored separately from SetInverterMounting below, although both take
    /// PersistedInverterMounting.
    /// </summary>
    void DeleteInverterMountingOfProduct(SizerMotor sizerMotor);
    void SetInverterMountingOfProduct(SizerMotor sizerMotor, PersistedInverterMounting inverterMounting);
    void SetConnectionType(SizerMotor sizerMotor, PersistedConnection connection);
    void DeleteConnectionType(SizerMotor sizerMotor);
    void SetRequiredEnergyEfficiency(SizerMotor sizerMotor, PersistedEfficiencyClass efficiencyClass);
    void DeleteRequiredEnergyEfficiency(SizerMotor sizerMotor);
    void SetPoleSpeedFrequencySelection(SizerMotor sizerMotor, PersistedPoleSpeedFrequencySelection poleSpeedFrequency);
    void DeletePoleSpeedFrequencySelection(SizerMotor sizerMotor);
    void SetWindingsSelection(SizerMotor sizerMotor, PersistedWindingsSelection winding);
    void DeleteWindingsSelection(SizerMotor sizerMotor);
    void SetTemperatureClass(SizerMotor sizerMotor, PersistedTemperatureClass tempClass);
    void DeleteTemperatureClass(SizerMotor sizerMotor);
    void SetRequiredSpeedRange(SizerMotor sizerMotor, PersistedSpeedRange speedRange);
    void DeleteRequiredSpeedRange(SizerMotor sizerMotor);
    void SetInverterMounting(SizerMotor sizerMotor, PersistedInverterMounting inverterMounting);
    void DeleteInverterMounting(SizerMotor sizerMotor);
    void SetDaisyChainSupply(SizerMotor sizerMotor, PersistedDaisyChain daisyChain);
    void DeleteDaisyChainSupply(SizerMotor sizerMotor);
    void SetPulseFrequency(SizerMotor sizerMotor, PersistedPulseFrequency pulseFrequency);
    void DeletePulseFrequency(SizerMotor sizerMotor);
    /// <summary>
    /// Stores all four simple-selection load factors as one object; there is no Delete for it.
    /// </summary>
    void SetLoadFactorsForSimpleSelection(SizerMotor sizerMotor, PersistedSimpleLoadFactors loadFactors);
    void SetOverloadChangeable(SizerMotor sizerMotor, bool overloadChangeable);
    /// <summary>
    /// The inertia ratio limit and assumed cable length are optional SZDouble values, each with a
    /// Delete method.
    /// </summary>
    void SetInertiaRatioLimit(SizerMotor sizerMotor, SZDouble inertiaRatioLimit);
    void DeleteInertiaRatioLimit(SizerMotor sizerMotor);
    void SetAssumedMotorCableLength(SizerMotor sizerMotor, SZDouble assumedCableLength);
    void DeleteAssumedMotorCableLength(SizerMotor sizerMotor);
    void SetOptimalGearRatioOnly(SizerMotor sizerMotor, bool optimalGearRatioOnly);
    /// <summary>
    /// List-valued selections take the whole list in one call; the matching Delete clears the
    /// stored list.
    /// </summary>
    void SetInertiaClasses(SizerMotor sizerMotor, IReadOnlyList<PersistedInertiaClass> inertiaClasses);
    void DeleteInertiaClasses(SizerMotor sizerMotor);
    void SetRatedSpeeds(SizerMotor sizerMotor, IReadOnlyList<PersistedRatedSpeed> ratedSpeeds);
    void DeleteRatedSpeeds(SizerMotor sizerMotor);
    void SetCoolingMethods(SizerMotor sizerMotor, IReadOnlyList<PersistedCoolingMethod> coolingMethods);
    void DeleteCoolingMethods(SizerMotor sizerMotor);
    /// <summary>
    /// These flags and the motor solution have no Delete methods.
    /// </summary>
    void SetIsGeared(SizerMotor sizerMotor, bool isGeared);
    void SetIsDriveTrain(SizerMotor sizerMotor, bool isDriveTrain);
    void SetMotorSolution(SizerMotor sizerMotor, MotorSolution motorSolution);
    /// <summary>
    /// The only boolean setter with a Delete counterpart, so this value can also be absent.
    /// </summary>
    void SetDriveSystemCustomBrakingResistorSelected(SizerMotor sizerMotor, bool isCustomSolution);    
    void DeleteDriveSystemCustomBrakingResistorSelected(SizerMotor sizerMotor);
}
