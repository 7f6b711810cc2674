using System;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.GearBoxCalculations;

namespace Shared.Motor.DomainServices.Checks
{
    /// <summary>
    /// Modified dimensioning specification checks designed for find suitable operations.
    /// Some checks are skipped intentionally to allow better motor selection flexibility.
    /// </summary>
    public class DimSpecChecker4FindSuitables : IMotorDimSpecChecks4FindSuitable, IGearboxDimSpecChecks4FindSuitable
    {
        /// <summary>
        /// shared calculations to compare single motor product features with its corresponding dimensioning specification
        /// </summary>
        public IMotorDimSpecCheckFunctions MotorDimSpecCheckFunctions { get; }

        /// <summary>
        /// constructor with shared calculations to compare single motor product features with its corresponding dimensioning specification
        /// </summary>
        public DimSpecChecker4FindSuitables(IMotorDimSpecCheckFunctions motorDimSpecCheckFunctions)
        {
            this.MotorDimSpecCheckFunctions = motorDimSpecCheckFunctions;
        }

        /// <summary>
        /// Check one motor against its relevant MotorDimensioningSpecifications for "Find by specifications"
        /// NOTE: Only efficiency class and brake are checked, all other checks are considered as not relevant to allow for motor selection flexibility
        /// </summary>
        public MotorDimensioningStatusDimensioningSpecs CheckMotorAgainstDimSpecs(MotorProductData? motorProductData, MechanicalBrakeProductData? brakeProductData, MotorDimensioningSpecifications motorDimSpecs, IAxisDataForMotors axisDataForMotors)
        {
            // Unlike the full check, a null spec throws here. A null motor is allowed and simply
            // leaves the efficiency result IsNotRelevant.
            ArgumentNullException.ThrowIfNull(motorDimSpecs, nameof(motorDimSpecs));

            var efficiencyClassResult = ValidationResult.Irrelevant;
            if (motorDimSpecs.EfficiencyClass.HasValue)
            {
                // A motor without product or operational data is not judged on efficiency; the
                // result stays IsNotRelevant and does not count as a failure.
                if (motorProductData?.OperationalData is not null)
                {
                    var motorEfficiencyClass = EfficiencyClassEnumExtension.GetRelevantEfficiencyClass(
                        motorDimSpecs.EfficiencyClass.Value,
                        motorProductData.OperationalData.EfficiencyClassEu,
                        motorProductData.OperationalData.EfficiencyClassUs,
                        motorProductData.OperationalData.EfficiencyClassChina);

                    efficiencyClassResult = this.MotorDimSpecCheckFunctions.GetValidationResult4EfficiencyClass(motorEfficiencyClass, motorDimSpecs.EfficiencyClass.Value);
                }
            }

            var brakeRequiredResult = ValidationResult.Irrelevant;
            // A null brake requirement is treated as NotRelevant. A required brake only fails when
            // no brake product is attached; the product's own Brake values are not consulted, and
            // a passing brake stays IsNotRelevant rather than CorrectlyDimensioned.
            if (motorDimSpecs.BrakeRequired.GetValueOrDefault(BrakeRequired.No) != BrakeRequired.No && brakeProductData is null)
            {
                brakeRequiredResult = ValidationResult.Error;
            }

            // All criteria other than brake and efficiency are fixed to IsNotRelevant so they
            // never exclude a motor during the suitability search.
            return new MotorDimensioningStatusDimensioningSpecs(

                brakeRequiredResult,
                efficiencyClassResult,
                ValidationResult.Irrelevant,
                ValidationResult.Irrelevant,
                ValidationResult.Irrelevant,
                ValidationResult.Irrelevant,
                ValidationResult.Irrelevant,
                ValidationResult.Irrelevant,
                ValidationResult.Irrelevant,
                ValidationResult.Irrelevant,
                ValidationResult.Irrelevant,
                ValidationResult.Irrelevant,
                ValidationResult.Irrelevant,
                ValidationResult.Irrelevant,
                ValidationResult.Irrelevant
            );
        }

        /// <summary>
        /// Check one Gearbox against its relevant GearedSpecificDimSpecs
        /// NOTE: All checks are bypassed (which are considered as not relevant)
        /// </summary>
        public GearboxDimensioningStatusDimSpecs CheckGearboxAgainstDimSpecs(GearBoxProductData? gearBoxProductData, GearedSpecificDimSpecs gearedSpecificDimSpecs)
        {
            // Gearbox spec criteria are never evaluated here, so no gearbox is excluded by them.
            return new GearboxDimensioningStatusDimSpecs(ValidationResult.Irrelevant);
        }
    }
}
