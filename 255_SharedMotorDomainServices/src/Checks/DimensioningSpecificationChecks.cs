/*
 * Compares one motor's product data, and separately one gearbox's product data, against the user's
 * dimensioning specifications and turns each compared feature into a ValidationResult of Ok, Error
 * or Irrelevant. CheckMotorAgainstDimSpecs runs one check per specification field and passes the
 * results positionally into MotorDimensioningStatusDimensioningSpecs, so the argument order there
 * must match that constructor. Efficiency class and control mode go through the injected
 * MotorDimSpecCheckFunctions; the other checks are static and depend only on their arguments.
 * Several checks throw ArgumentException when a specification field does not fit the motor's type
 * flags, which aborts the whole motor check instead of producing an Error.
 */
using System;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainServices.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Type = Shared.Motor.DomainModel.Enums.Type;

namespace Shared.Motor.DomainServices.Checks
{
    /// <summary>
    /// compares product and dimensioning specification of motors
    /// </summary>
    public class DimensioningSpecificationChecks : IMotorDimSpecChecks, IGearboxDimSpecChecks
    {
        /// <summary>
        /// shared calculations to compare single motor product features with its corresponding dimensioning specification
        /// </summary>
        public IMotorDimSpecCheckFunctions MotorDimSpecCheckFunctions { get; }


        /// <summary>
        /// constructor with shared calculations to compare single motor product features with its corresponding dimensioning specification
        /// </summary>
        public DimensioningSpecificationChecks(IMotorDimSpecCheckFunctions motorDimSpecCheckFunctions)
        {
            // The injected functions are the only state of this class; CheckEfficiencyClass and
            // CheckControlMode read them on every motor check.
            this.MotorDimSpecCheckFunctions = motorDimSpecCheckFunctions;
        }

        /// <summary>
        /// check one Motor against its relevant MotorDimensioningSpecifications. There might be NULL for
        /// properties of DimSpecs which don't have to be zero
        /// </summary>
        public MotorDimensioningStatusDimensioningSpecs CheckMotorAgainstDimSpecs(MotorProductData? motorProductData, MechanicalBrakeProductData? brakeProductData, MotorDimensioningSpecifications? motorDimSpecs, IAxisDataForMotors axisDataForMotors)
        {
            // With no motor or no specification, no single check runs, so none of the
            // type-consistency exceptions below can be raised for this call.
            if (motorProductData is null || motorDimSpecs is null)
            {
                // -> if there is no motor available -> show DimSpec tab pages without check symbols
                return new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Irrelevant);
            }

            // check product data against dim specs
            return new MotorDimensioningStatusDimensioningSpecs(
                CheckBrakeRequired(brakeProductData, motorProductData.BasicData.Brake, motorProductData.OperationalData.Brake, motorDimSpecs.BrakeRequired),
                CheckEfficiencyClass(motorProductData, motorDimSpecs.EfficiencyClass),
                CheckFrequency(motorProductData, motorDimSpecs.PoleSpeedFrequency),
                CheckNumberOfPoles(motorProductData, motorDimSpecs.PoleSpeedFrequency),
                CheckOptimizedFor(motorProductData, motorDimSpecs.OptimizedFor),
                CheckCoolingMethods(motorProductData, motorDimSpecs.CoolingMethods),
                CheckWinding(motorProductData, motorDimSpecs.Windings),
                CheckTemperatureClass(motorProductData, motorDimSpecs.SelectedTemperatureClass),
                CheckInertiaClass(motorProductData, motorDimSpecs.InertiaClasses),
                CheckRatedSpeed(motorProductData, motorDimSpecs.RatedSpeeds),
                CheckControlMode(axisDataForMotors, motorProductData, motorDimSpecs.SelectedControlMode));
        }

        /// <summary>
        /// check one Gearbox against its relevant GearedSpecificDimSpecs. There might be NULL for properties of DimSpecs which don't have to be zero
        /// </summary>
        public GearboxDimensioningStatusDimSpecs CheckGearboxAgainstDimSpecs(GearBoxProductData? gearBoxProductData, GearedSpecificDimSpecs? gearedSpecificDimSpecs)
        {
            // Without a gearbox both the type result and the VDI result are Irrelevant, whatever
            // the specification holds.
            if (gearBoxProductData is null)
            {
                return new GearboxDimensioningStatusDimSpecs(ValidationResult.Irrelevant, ValidationResult.Irrelevant);
            }

            // The null specification case returns the same two Irrelevant results as a missing
            // gearbox.
            if (gearedSpecificDimSpecs is null)
            {
                // -> if there is no geared specific dimspec available -> show DimSpec tab pages without check symbols
                return new GearboxDimensioningStatusDimSpecs(ValidationResult.Irrelevant, ValidationResult.Irrelevant);
            }

            // The type result stays Irrelevant when the specification leaves the gearbox type
            // open.
            var result = ValidationResult.Irrelevant;

            if (gearedSpecificDimSpecs.GearBoxType is not null)
            {
                // The product's TypeId is compared with the specified enum value; a match gives
                // Ok, any other id gives Error.
                result = gearBoxProductData.GeneralData.TypeId == gearedSpecificDimSpecs.GearBoxType.Value
                    ? ValidationResult.Ok
                    : ValidationResult.Error;
            }

            var vdiResult = ValidationResult.Irrelevant;
            // The VDI check runs only when VdiBoxQr is specified and VDI design is requested, and
            // it does not depend on the type result, so a gearbox of another type can still get a
            // VDI result of its own.
            if (gearedSpecificDimSpecs.GearBoxType == GearboxType.VdiBoxQr && gearedSpecificDimSpecs.DesignAccordingtoVdi)
            {
                // Only a value of true passes; any other value gives Error.
                vdiResult = gearBoxProductData.GeneralData.AccordingToVDINorm == true
                    ? ValidationResult.Ok
                    : ValidationResult.Error;
            }

            // The type result goes first and the VDI result second into the status.
            return new GearboxDimensioningStatusDimSpecs(result, vdiResult);
        }

        /// <summary>
        /// Check brake
        /// </summary>
        internal static ValidationResult CheckBrakeRequired(MechanicalBrakeProductData? brakeProductData, Brake brakeBasic, Brake brakeOperational, BrakeRequired? brakeRequired)
        {
            // The product's brake is read from basic data unless that says WithoutBrake, in which
            // case operational data decides; for example basic WithoutBrake with operational
            // Optional yields Optional.
            var brakeInProduct = brakeBasic == Brake.WithoutBrake ? brakeOperational : brakeBasic;

            // A null requirement leaves the brake result Irrelevant.
            var validationResult = ValidationResult.Irrelevant;

            // For any requirement other than No, a missing brake product or a brake that is only
            // Optional gives Error; for example basic Integrated with a brake product present
            // gives Ok.
            if (brakeRequired != null && brakeRequired != Shared.Motor.DomainModel.Enums.BrakeRequired.No)
            {
                validationResult =
                    brakeProductData == null || brakeInProduct == Brake.Optional
                    ? ValidationResult.Error
                    : ValidationResult.Ok;
            }

            if (brakeRequired != null && brakeRequired == Shared.Motor.DomainModel.Enums.BrakeRequired.No)
            {
                validationResult =
                    brakeInProduct == Brake.WithoutBrake
                    ? ValidationResult.Error
                    : ValidationResult.Ok;
            }

            return validationResult;
        }

        /// <summary>
        /// check efficiency class of given product data of one motor against specified dim specs. There might be NULL for efficiency ClassDimSpecs
        /// </summary>
        private ValidationResult CheckEfficiencyClass(MotorProductData motorProductData, EfficiencyClass? efficiencyClass)
        {
            // A null efficiency class in the specification leaves the result Irrelevant.
            var validationResult = ValidationResult.Irrelevant;

            if (efficiencyClass is not null)
            {
                // The specified class is passed in together with the motor's EU, US and China
                // classes, and the helper returns the single motor class that is then compared.
                var motorEfficiencyClass = EfficiencyClassEnumExtension.GetRelevantEfficiencyClass(
                    efficiencyClass.Value,
                    motorProductData.OperationalData.EfficiencyClassEu,
                    motorProductData.OperationalData.EfficiencyClassUs,
                    motorProductData.OperationalData.EfficiencyClassChina);

                validationResult = MotorDimSpecCheckFunctions.GetValidationResult4EfficiencyClass(motorEfficiencyClass, efficiencyClass.Value);
            }


            return validationResult;
        }

        /// <summary>
        /// The frequency is derived from the pole/speed/frequency selection; a null selection, or
        /// one that yields no frequency, skips the comparison.
        /// </summary>
        private static ValidationResult CheckFrequency(MotorProductData motorProductData, PoleSpeedFrequencySelection? poleSpeedFrequency)
        {
            var validationResult = ValidationResult.Irrelevant;

            long? motorFrequency = poleSpeedFrequency?.GetMotorFrequencySelection();
            if (motorFrequency is not null)
            {
                // A frequency for a servo, form-wound or synchronous form-wound motor counts as an
                // invalid input combination and throws instead of returning Error.
                if (motorProductData.BasicData.Type.HasFlag(Type.Servo) || motorProductData.BasicData.Type.HasFlag(Type.FormWound) || motorProductData.BasicData.Type.HasFlag(Type.SynchronFormWound))
                {
                    throw new ArgumentException("CheckMotorAgainstDimSpecs: Invalid Combination: DimSpecs.MotorDimensioningSpecifications.PoleSpeedFrequency not NULL for servo motor");
                }

                // The motor's operational frequency is compared through the IsEqual extension; for
                // example a specified 50 against a motor at 50 gives Ok, and against 60 gives
                // Error.
                validationResult = motorProductData.OperationalData.Frequency.IsEqual(motorFrequency.Value)
                    ? ValidationResult.Ok
                    : ValidationResult.Error;
            }
            else if (motorProductData.BasicData.Type.HasFlag(Type.MainsMotorAtConverter))
            {
                // -> product is asynchronous, which has pole speed frequency -> but dim specs is set to irrelevant
                validationResult = ValidationResult.Error;
            }

            return validationResult;
        }

        /// <summary>
        /// Same pattern as CheckFrequency, but it compares the number of poles derived from the
        /// same selection.
        /// </summary>
        private static ValidationResult CheckNumberOfPoles(MotorProductData motorProductData, PoleSpeedFrequencySelection? poleSpeedFrequency)
        {
            var validationResult = ValidationResult.Irrelevant;

            long? numPoles = poleSpeedFrequency?.GetNumberOfPolesFromEnum();

            if (numPoles is not null)
            {
                if (motorProductData.BasicData.Type.HasFlag(Type.Servo) || motorProductData.BasicData.Type.HasFlag(Type.FormWound) || motorProductData.BasicData.Type.HasFlag(Type.SynchronFormWound))
                {
                    throw new ArgumentException("CheckMotorAgainstDimSpecs: Invalid Combination: DimSpecs.MotorDimensioningSpecifications.PoleSpeedFrequency not NULL for servo motor");
                }

                // The pole count is cast to double so that IsEqual can compare it with the long
                // from the selection; for example 4 poles against a selection giving 4 yields Ok.
                validationResult = ((double)motorProductData.BasicData.NumberOfPoles).IsEqual(numPoles.Value)
                    ? ValidationResult.Ok
                    : ValidationResult.Error;
            }
            else if (motorProductData.BasicData.Type.HasFlag(Type.MainsMotorAtConverter))
            {
                // -> product is asynchronous, which has pole speed frequency -> but dim specs is set to irrelevant
                validationResult = ValidationResult.Error;
            }

            return validationResult;
        }

        /// <summary>
        /// First enforces that OptimizedFor is set for synchronous reluctance motors and absent for
        /// all other motors, throwing on any mismatch; then it compares the values.
        /// </summary>
        private static ValidationResult CheckOptimizedFor(MotorProductData motorProductData, OptimizedFor? optimizedFor)
        {
            if (optimizedFor is not null)
            {
                if (!motorProductData.BasicData.Type.HasFlag(Type.SynchronReluctance))
                {
                    throw new ArgumentException("CheckMotorAgainstDimSpecs: Invalid Combination: DimSpecs.MotorDimensioningSpecifications.OptimizedFor NULL for non reluctant motors");
                }
            }
            else if (motorProductData.BasicData.Type.HasFlag(Type.SynchronReluctance))
            {
                throw new ArgumentException("CheckMotorAgainstDimSpecs: Invalid Combination: DimSpecs.MotorDimensioningSpecifications.OptimizedFor can not be NULL for reluctant motors");
            }

            var validationResult = ValidationResult.Irrelevant;

            if (optimizedFor is not null)
            {
                // A motor without its own OptimizedFor value is accepted for any specified value;
                // otherwise the two values must be equal.
                validationResult = motorProductData.OperationalData.OptimizedFor is null || motorProductData.OperationalData.OptimizedFor == optimizedFor.Value
                     ? ValidationResult.Ok
                     : ValidationResult.Error;
            }

            return validationResult;
        }

        /// <summary>
        /// A null list means cooling is not specified; an empty list means nothing was chosen, so
        /// no motor can match.
        /// </summary>
        private static ValidationResult CheckCoolingMethods(MotorProductData motorProductData, IReadOnlyList<CoolingMethod>? coolingMethods)
        {
            if (coolingMethods is null)
            {
                return ValidationResult.Irrelevant;
            }
            if (!coolingMethods.Any())
            {
                return ValidationResult.Error;
            }
            // The motor's single cooling method must appear in the list; for example a selection
            // of two methods that includes the motor's gives Ok.
            return coolingMethods.Contains(motorProductData.BasicData.CoolingMethod)
                 ? ValidationResult.Ok
                 : ValidationResult.Error;
        }

        /// <summary>
        /// A winding selection must decode into both a voltage and a connection, and the motor must
        /// match both of them.
        /// </summary>
        private static ValidationResult CheckWinding(MotorProductData motorProductData, WindingsSelection? windings)
        {
            var validationResult = ValidationResult.Irrelevant;

            if (windings is not null)
            {
                long? windingMotorVoltage = windings?.GetWindingMotorVoltageFromEnum();
                Connection? windingConnection = windings?.GetConnectionFromEnum();
                if (windingMotorVoltage is not null && windingConnection is not null)
                {
                    // The decoded voltage is wrapped in SZDouble so that it is compared through
                    // IsEqual with the motor's winding voltage, while the connection must be
                    // exactly equal.
                    if (motorProductData.OperationalData.WindingVoltage.IsEqual(new SZDouble(windingMotorVoltage.Value))
                        && motorProductData.OperationalData.Connection == windingConnection.Value)
                    {
                        validationResult = ValidationResult.Ok;
                    }
                    else
                    {
                        validationResult = ValidationResult.Error; // -> choosen winding not equals motor winding -> this motor is not applicable to windings
                    }
                }
                else
                {
                    validationResult = ValidationResult.Error; // -> no converter winding applicable to windings -> motor is not applicable
                }
            }
            else if (motorProductData.BasicData.Type.HasFlag(Type.MainsMotorAtConverter))
            {
                validationResult = ValidationResult.Error; // -> winding is NULL for Asynchronous motor -> not applicable
            }

            return validationResult;
        }

        /// <summary>
        /// A temperature class must be specified exactly when the motor is flagged
        /// MainsMotorAtConverter; any other pairing throws.
        /// </summary>
        private static ValidationResult CheckTemperatureClass(MotorProductData motorProductData, TemperatureClass? selectedTemperatureClass)
        {
            if (selectedTemperatureClass is not null)
            {
                if (!motorProductData.BasicData.Type.HasFlag(Type.MainsMotorAtConverter))
                {
                    throw new ArgumentException("CheckMotorAgainstDimSpecs: Invalid Combination: DimSpecs.SelectedTemperatureClass not NULL for non StandardAsynchron motors");
                }
            }
            else if (motorProductData.BasicData.Type.HasFlag(Type.MainsMotorAtConverter))
            {
                throw new ArgumentException("CheckMotorAgainstDimSpecs: Invalid Combination: DimSpecs.SelectedTemperatureClass can not be NULL for StandardAsynchron motors");
            }

            var validationResult = ValidationResult.Irrelevant;

            if (selectedTemperatureClass is not null)
            {
                // A motor without a temperature class cannot satisfy a specified one.
                if (motorProductData.OperationalData.TemperatureClass is null)
                {
                    validationResult = ValidationResult.Error;
                }
                else
                {
                    validationResult = motorProductData.OperationalData.TemperatureClass.Value == selectedTemperatureClass.Value
                 ? ValidationResult.Ok
                 : ValidationResult.Error;
                }
            }

            return validationResult;
        }

        /// <summary>
        /// check, whether a servo motor matches one of the selected inertia classes
        /// </summary>
        internal static ValidationResult CheckInertiaClass(MotorProductData motorProductData, IReadOnlyList<InertiaClass> inertiaClasses)
        {
            // Only servo motors are checked here; for every other type the result stays Irrelevant
            // whatever the list holds.
            var validationResult = ValidationResult.Irrelevant;

            if (motorProductData.BasicData.Type.HasFlag(Type.Servo))
            {
                // InertiaClass.Any in the list accepts every servo; otherwise the motor's own
                // class must be listed, so an empty list gives Error for any servo.
                if (inertiaClasses.Contains(InertiaClass.Any) || inertiaClasses.Contains(motorProductData.BasicData.InertiaClass))
                {
                    validationResult = ValidationResult.Ok;
                }
                else
                {
                    validationResult = ValidationResult.Error;
                }
            }

            return validationResult;
        }

        /// <summary>
        /// check, whether a motor can be combined with a rated speed
        /// </summary>
        internal static ValidationResult CheckRatedSpeed(MotorProductData motorProductData, IReadOnlyList<RatedSpeed> ratedSpeeds)
        {
            // Only servo motors are checked; every other type stays Irrelevant.
            var validationResult = ValidationResult.Irrelevant;

            if (motorProductData.BasicData.Type.HasFlag(Type.Servo))
            {
                // RatedSpeed.Any accepts every servo; otherwise each listed speed's numeric value
                // is compared exactly with the motor's rated speed converted to long, for example
                // a motor at 3000 matches a listed speed whose value is 3000.
                if (ratedSpeeds.Contains(RatedSpeed.Any) || ratedSpeeds.Any(x => x.GetNumericValueFromEnum() == (long)motorProductData.OperationalData.RatedSpeed))
                {
                    validationResult = ValidationResult.Ok;
                }
                else
                {
                    validationResult = ValidationResult.Error;
                }
            }
            return validationResult;
        }

        /// <summary>
        /// Only the motor's series id and the axis data are passed on, and the injected functions
        /// decide the result.
        /// </summary>
        private ValidationResult CheckControlMode(IAxisDataForMotors axisDataForMotors, MotorProductData motorProductData, ControlMode? selectedControlMode)
        {
            return MotorDimSpecCheckFunctions.CheckControlMode(axisDataForMotors, motorProductData.BasicData.SeriesId, selectedControlMode);
        }
    }
}
