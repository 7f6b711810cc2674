/*
 * Stores per-motor settings by passing each value to an injected property store under a fixed
 * string key, while reading is left to the inherited base class, which is given the same store.
 * Every Set method writes one key with the store call for its value's type, and every Delete
 * method removes the key its matching Set method writes, using the Delete call of the same type.
 * Enum values are cast to their nullable form before being passed to WriteEnum. The load-factor
 * setter is the only method with logic: it reads the current factors through an inherited getter
 * and rewrites only the ones that differ.
 */
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.Infrastructure.Persistence
{
    /// <summary>
    /// Writable counterpart of ReadOnlyMotorPersistence. It adds no state of its own beyond the
    /// store reference, so all persisted data lives in the store, keyed per SizerMotor instance.
    /// </summary>
    public class MotorPersistence : ReadOnlyMotorPersistence, IMotorPersistence
    {
        /// <summary>
        /// Same instance that the constructor passes to the base class. Every write and delete in
        /// this class goes through it.
        /// </summary>
        private IPropertyPersistence PropertyPersistence { get; }

        /// <summary>
        /// One store serves both the inherited reading members and the writes here. The argument is
        /// passed on without a null check.
        /// </summary>
        public MotorPersistence(IPropertyPersistence propertyPersistence) : base(propertyPersistence)
        {
            PropertyPersistence = propertyPersistence;
        }

        public void SetDeviceName(SizerMotor sizerMotor, string newName)
        {
            PropertyPersistence.WriteString(sizerMotor, "Name", newName);
        }

        public void SetGearboxType(SizerMotor sizerMotor, PersistedGearboxType value)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "RequiredGearboxType", (PersistedGearboxType?)value);
        }

        /// <summary>
        /// The flag is stored under "RequiredMonorail", not under a key named after the method. Any
        /// reader has to use this exact string to see the value.
        /// </summary>
        public void SetDesignAccordingToVdi(SizerMotor sizerMotor, bool designAccordingToVdi)
        {
            PropertyPersistence.WriteBool(sizerMotor, "RequiredMonorail", designAccordingToVdi);
        }

        /// <summary>
        /// Any int is written as given, including zero or negative values, because no range check
        /// is made here.
        /// </summary>
        public void SetDailyOperatingTime(SizerMotor sizerMotor, int operatingTime)
        {
            PropertyPersistence.WriteInt(sizerMotor, "DailyOperatingTime", operatingTime);
        }

        /// <summary>
        /// This flag is stored apart from the frequency itself, which SetOperatingFrequencyValue
        /// and DeleteOperatingFrequencyValue handle under "RequiredOperatingFrequency". This class
        /// does not keep the flag and the value in step.
        /// </summary>
        public void SetOperatingFrequencyOverride(SizerMotor sizerMotor, bool operatingFreqOverride)
        {
            PropertyPersistence.WriteBool(sizerMotor, "RequiredOperatingFrequencyOverride", operatingFreqOverride);
        }

        /// <summary>
        /// Works like the operating-frequency override. The flag and the "RequiredServiceFactor"
        /// value are written and deleted independently of each other.
        /// </summary>
        public void SetServiceFactorOverride(SizerMotor sizerMotor, bool serviceFactorOverride)
        {
            PropertyPersistence.WriteBool(sizerMotor, "RequiredServiceFactorOverride", serviceFactorOverride);
        }

        public void SetGearboxCoupling(SizerMotor sizerMotor, GearboxCoupling gearboxCoupling)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "GearboxCoupling", (GearboxCoupling?)gearboxCoupling);
        }

        public void SetMountingPosition(SizerMotor sizerMotor, PersistedMountingPositions mountingPosition)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "RequiredMountingPosition", (PersistedMountingPositions?)mountingPosition);
        }

        public void SetOutputSide(SizerMotor sizerMotor, PersistedOutputSide outputSide)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "RequiredOutputSide", (PersistedOutputSide?)outputSide);
        }

        /// <summary>
        /// The key is "ReluctanceOptimizedFor". The method has no Delete counterpart, so once a
        /// value is stored it can only be replaced.
        /// </summary>
        public void SetOptimizedFor(SizerMotor sizerMotor, PersistedOptimizedFor optimizedFor)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "ReluctanceOptimizedFor", (PersistedOptimizedFor?)optimizedFor);
        }

        public void SetOperatingFrequencyValue(SizerMotor sizerMotor, SZDouble operatingFrequency)
        {
            PropertyPersistence.WriteSZDouble(sizerMotor, "RequiredOperatingFrequency", operatingFrequency);
        }

        /// <summary>
        /// Removes the stored value through DeleteSZDouble, the counterpart of the WriteSZDouble
        /// call used by the setter above.
        /// </summary>
        public void DeleteOperatingFrequencyValue(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteSZDouble(sizerMotor, "RequiredOperatingFrequency");
        }

        public void SetRequiredServiceFactor(SizerMotor sizerMotor, SZDouble serviceFactor)
        {
            PropertyPersistence.WriteSZDouble(sizerMotor, "RequiredServiceFactor", serviceFactor);
        }

        public void DeleteRequiredServiceFactor(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteSZDouble(sizerMotor, "RequiredServiceFactor");
        }

        public void SetIsBrakeRequired(SizerMotor sizerMotor, bool brakeRequired)
        {
            PropertyPersistence.WriteBool(sizerMotor, "BrakeRequiredFlag", brakeRequired);
        }

        public void SetDynamicBrakeCheckSelected(SizerMotor sizerMotor, bool dynamicBrakeCheckSelected)
        {
            PropertyPersistence.WriteBool(sizerMotor, "DynamicBrakeCheck", dynamicBrakeCheckSelected);
        }

        /// <summary>
        /// Pairs with DeleteRequiredGearLubricant below. Both use the key "GearLubricant".
        /// </summary>
        public void SetRequiredGearLubricant(SizerMotor sizerMotor, PersistedGearLubricant gearLubricant)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "GearLubricant", (PersistedGearLubricant?)gearLubricant);
        }

        public void DeleteRequiredGearLubricant(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnum(sizerMotor, "GearLubricant");
        }

        /// <summary>
        /// Like the gearbox type and the sorting criteria, this enum has a setter but no Delete
        /// method in this class.
        /// </summary>
        public void SetGearBoxRating(SizerMotor sizerMotor, PersistedGearBoxRating gearBoxRating)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "GearBoxRating", (PersistedGearBoxRating?)gearBoxRating);
        }

        public void SetBaseTypeListSortingCriteria(SizerMotor sizerMotor, PersistedSortingCriteria sortingCriteria)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "BaseTypeListSortingCriteria", (PersistedSortingCriteria?)sortingCriteria);
        }

        /// <summary>
        /// The parameter is nullable and is passed straight to WriteString. A null therefore goes
        /// to the store as a write, not to DeleteString; what the store does with it is decided
        /// there.
        /// </summary>
        public void SetSelectedBaseTypeOrderNumber(SizerMotor sizerMotor, string? orderNumber)
        {
            PropertyPersistence.WriteString(sizerMotor, "OrdNmb_Basetype", orderNumber);
        }

        public void DeleteSelectedBaseTypeOrderNumber(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteString(sizerMotor, "OrdNmb_Basetype");
        }

        public void SetSelectedBaseTypeProductFamily(SizerMotor sizerMotor, string? productFamily)
        {
            PropertyPersistence.WriteString(sizerMotor, "ProdFam_Basetype", productFamily);
        }

        public void DeleteSelectedBaseTypeProductFamily(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteString(sizerMotor, "ProdFam_Basetype");
        }

        /// <summary>
        /// "DataIdShortOptionsBaseType" and "DataIdOrderNumberBaseType" are separate from
        /// "OrdNmb_Basetype" and "ProdFam_Basetype". Each of the four base-type strings has its own
        /// Set and Delete pair.
        /// </summary>
        public void SetBaseTypeShortOptions(SizerMotor sizerMotor, string shortOptions)
        {
            PropertyPersistence.WriteString(sizerMotor, "DataIdShortOptionsBaseType", shortOptions);
        }

        public void DeleteBaseTypeShortOptions(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteString(sizerMotor, "DataIdShortOptionsBaseType");
        }

        public void SetSelectedBaseTypeOrderNumberRaw(SizerMotor sizerMotor, string rawOrderNumber)
        {
            PropertyPersistence.WriteString(sizerMotor, "DataIdOrderNumberBaseType", rawOrderNumber);
        }

        public void DeleteSelectedBaseTypeOrderNumberRaw(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteString(sizerMotor, "DataIdOrderNumberBaseType");
        }

        public void SetConnectionType(SizerMotor sizerMotor, PersistedConnection connection)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "MotorConnection", (PersistedConnection?)connection);
        }

        public void DeleteConnectionType(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnum(sizerMotor, "MotorConnection");
        }

        /// <summary>
        /// This key and "InverterMounting" (SetInverterMounting) take the same enum type but are
        /// stored independently. Writing one leaves the other unchanged.
        /// </summary>
        public void SetInverterMountingOfProduct(SizerMotor sizerMotor, PersistedInverterMounting inverterMounting)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "InverterMountingOfProduct", (PersistedInverterMounting?)inverterMounting);
        }

        public void DeleteInverterMountingOfProduct(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnum(sizerMotor, "InverterMountingOfProduct");
        }

        public void SetRequiredEnergyEfficiency(SizerMotor sizerMotor, PersistedEfficiencyClass efficiencyClass)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "RequiredEnergyEfficiency", (PersistedEfficiencyClass?)efficiencyClass);
        }

        public void DeleteRequiredEnergyEfficiency(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnum(sizerMotor, "RequiredEnergyEfficiency");
        }

        public void SetPoleSpeedFrequencySelection(SizerMotor sizerMotor, PersistedPoleSpeedFrequencySelection poleSpeedFrequency)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "PoleSpeedFrequencySelection", (PersistedPoleSpeedFrequencySelection?)poleSpeedFrequency);
        }

        public void DeletePoleSpeedFrequencySelection(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnum(sizerMotor, "PoleSpeedFrequencySelection");
        }

        public void SetWindingsSelection(SizerMotor sizerMotor, PersistedWindingsSelection winding)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "WindingsSelection", (PersistedWindingsSelection?)winding);
        }

        public void DeleteWindingsSelection(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnum(sizerMotor, "WindingsSelection");
        }

        public void SetTemperatureClass(SizerMotor sizerMotor, PersistedTemperatureClass tempClass)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "TemperatureClass", (PersistedTemperatureClass?)tempClass);
        }

        public void DeleteTemperatureClass(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnum(sizerMotor, "TemperatureClass");
        }

        public void SetRequiredSpeedRange(SizerMotor sizerMotor, PersistedSpeedRange speedRange)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "SpeedRange", (PersistedSpeedRange?)speedRange);
        }

        public void DeleteRequiredSpeedRange(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnum(sizerMotor, "SpeedRange");
        }

        /// <summary>
        /// Separate from "InverterMountingOfProduct" even though the value type is the same.
        /// </summary>
        public void SetInverterMounting(SizerMotor sizerMotor, PersistedInverterMounting inverterMounting)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "InverterMounting", (PersistedInverterMounting?)inverterMounting);
        }

        public void DeleteInverterMounting(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnum(sizerMotor, "InverterMounting");
        }

        public void SetDaisyChainSupply(SizerMotor sizerMotor, PersistedDaisyChain daisyChain)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "DaisyChainSupply", (PersistedDaisyChain?)daisyChain);
        }

        public void DeleteDaisyChainSupply(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnum(sizerMotor, "DaisyChainSupply");
        }

        public void SetPulseFrequency(SizerMotor sizerMotor, PersistedPulseFrequency pulseFrequency)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "PulseFrequency", (PersistedPulseFrequency?)pulseFrequency);
        }

        public void DeletePulseFrequency(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnum(sizerMotor, "PulseFrequency");
        }

        /// <summary>
        /// Writes the four simple-selection factors, touching only those that differ from the
        /// stored ones. For example, if stored factors are 1.0, 1.0, 1.0, 1.0 and the new
        /// OverloadWorkLoad is 1.5 with the others unchanged, only
        /// "SimpleSelection_OverloadTorqueFactor" is written. Speed factors map to "...SpeedFactor"
        /// keys and load factors to "...TorqueFactor" keys.
        /// </summary>
        public void SetLoadFactorsForSimpleSelection(SizerMotor sizerMotor, PersistedSimpleLoadFactors loadFactors)
        {
            // Rejects null before any read or write, so a null argument leaves the store
            // untouched.
            if (loadFactors is null)
            {
                throw new System.ArgumentNullException(nameof(loadFactors));
            }

            // The current factors come from the inherited getter. If it returns null, each old
            // value below becomes null through the ?. operator, and Compare.Double.IsEqual decides
            // whether null counts as equal to the new value.
            var oldLoadFactors = GetLoadFactorsForSimpleSelection(sizerMotor);

            // Each of the four comparisons is made on its own, so any mix of the four keys may be
            // written in a single call.
            if (!Compare.Double.IsEqual(oldLoadFactors?.BaseloadWorkSpeed, loadFactors.BaseloadWorkSpeed))
            {
                PropertyPersistence.WriteSZDouble(
                    sizerMotor,
                    "SimpleSelection_BaseloadSpeedFactor",
                    loadFactors.BaseloadWorkSpeed);
            }

            // Base-load work load is stored under the torque-factor key.
            if (!Compare.Double.IsEqual(oldLoadFactors?.BaseloadWorkLoad, loadFactors.BaseloadWorkLoad))
            {
                PropertyPersistence.WriteSZDouble(
                    sizerMotor,
                    "SimpleSelection_BaseloadTorqueFactor",
                    loadFactors.BaseloadWorkLoad);
            }

            // Overload work speed is stored under the overload speed-factor key.
            if (!Compare.Double.IsEqual(oldLoadFactors?.OverloadWorkSpeed, loadFactors.OverloadWorkSpeed))
            {
                PropertyPersistence.WriteSZDouble(
                    sizerMotor,
                    "SimpleSelection_OverloadSpeedFactor",
                    loadFactors.OverloadWorkSpeed);
            }

            // Overload work load is stored under the overload torque-factor key.
            if (!Compare.Double.IsEqual(oldLoadFactors?.OverloadWorkLoad, loadFactors.OverloadWorkLoad))
            {
                PropertyPersistence.WriteSZDouble(
                    sizerMotor,
                    "SimpleSelection_OverloadTorqueFactor",
                    loadFactors.OverloadWorkLoad);
            }
        }

        /// <summary>
        /// Stored under its own key, apart from the four factors. SetLoadFactorsForSimpleSelection
        /// neither reads nor changes this flag.
        /// </summary>
        public void SetOverloadChangeable(SizerMotor sizerMotor, bool overloadChangeable)
        {
            PropertyPersistence.WriteBool(sizerMotor, "SimpleSelection_OverloadChangeable", overloadChangeable);
        }

        /// <summary>
        /// Pairs with DeleteInertiaRatioLimit below, which removes the same key.
        /// </summary>
        public void SetInertiaRatioLimit(SizerMotor sizerMotor, SZDouble inertiaRatioLimit)
        {
            PropertyPersistence.WriteSZDouble(sizerMotor, "InertiaRatioLimit", inertiaRatioLimit);
        }

        public void DeleteInertiaRatioLimit(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteSZDouble(sizerMotor, "InertiaRatioLimit");
        }

        /// <summary>
        /// Pairs with DeleteAssumedMotorCableLength below, which removes the same key.
        /// </summary>
        public void SetAssumedMotorCableLength(SizerMotor sizerMotor, SZDouble assumedCableLength)
        {
            PropertyPersistence.WriteSZDouble(sizerMotor, "AssumedMotorCableLength", assumedCableLength);
        }

        public void DeleteAssumedMotorCableLength(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteSZDouble(sizerMotor, "AssumedMotorCableLength");
        }

        public void SetOptimalGearRatioOnly(SizerMotor sizerMotor, bool optimalGearRatioOnly)
        {
            PropertyPersistence.WriteBool(sizerMotor, "OptimalGearRatioOnly", optimalGearRatioOnly);
        }

        /// <summary>
        /// The whole list is handed to WriteEnumList under the one key "InertiaClasses". Whether it
        /// is null or empty is not checked here.
        /// </summary>
        public void SetInertiaClasses(
            SizerMotor sizerMotor,
            IReadOnlyList<PersistedInertiaClass> inertiaClasses)
        {
            PropertyPersistence.WriteEnumList(
                sizerMotor,
                "InertiaClasses",
                inertiaClasses);
        }

        /// <summary>
        /// Removes the whole list in one call with DeleteEnumList, not one entry at a time.
        /// </summary>
        public void DeleteInertiaClasses(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnumList(sizerMotor, "InertiaClasses");
        }

        /// <summary>
        /// Works like SetInertiaClasses, with the list stored under "RatedSpeeds".
        /// </summary>
        public void SetRatedSpeeds(
            SizerMotor sizerMotor,
            IReadOnlyList<PersistedRatedSpeed> ratedSpeeds)
        {
            PropertyPersistence.WriteEnumList(
                sizerMotor,
                "RatedSpeeds",
                ratedSpeeds);
        }

        public void DeleteRatedSpeeds(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnumList(sizerMotor, "RatedSpeeds");
        }

        /// <summary>
        /// Works like SetInertiaClasses, with the list stored under "CoolingMethods".
        /// </summary>
        public void SetCoolingMethods(
            SizerMotor sizerMotor,
            IReadOnlyList<PersistedCoolingMethod> coolingMethods)
        {
            PropertyPersistence.WriteEnumList(
                sizerMotor,
                "CoolingMethods",
                coolingMethods);
        }

        public void DeleteCoolingMethods(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteEnumList(sizerMotor, "CoolingMethods");
        }

        /// <summary>
        /// "IsGeared" and "IsDriveTrain" are independent booleans. Setting one does not change the
        /// other.
        /// </summary>
        public void SetIsGeared(SizerMotor sizerMotor, bool isGeared)
        {
            PropertyPersistence.WriteBool(sizerMotor, "IsGeared", isGeared);
        }

        public void SetIsDriveTrain(SizerMotor sizerMotor, bool isDriveTrain)
        {
            PropertyPersistence.WriteBool(sizerMotor, "IsDriveTrain", isDriveTrain);
        }

        /// <summary>
        /// The enum is cast to its nullable form like the other WriteEnum values. There is no
        /// Delete counterpart here.
        /// </summary>
        public void SetMotorSolution(SizerMotor sizerMotor, MotorSolution motorSolution)
        {
            PropertyPersistence.WriteEnum(sizerMotor, "MotorSolution", (MotorSolution?)motorSolution);
        }

        /// <summary>
        /// This is the only boolean in the class that also has a Delete method, so its key can be
        /// removed entirely rather than only set to false.
        /// </summary>
        public void SetDriveSystemCustomBrakingResistorSelected(SizerMotor sizerMotor, bool isCustomSolution)
        {
            PropertyPersistence.WriteBool(sizerMotor, "DriveSystemBrakingResistorCustomSolution", isCustomSolution);
        }

        /// <summary>
        /// Uses DeleteBool on the same key as the setter above.
        /// </summary>
        public void DeleteDriveSystemCustomBrakingResistorSelected(SizerMotor sizerMotor)
        {
            PropertyPersistence.DeleteBool(sizerMotor, "DriveSystemBrakingResistorCustomSolution");
        }
    }
}
