/*
 * Checks a linear motor against the user's dimensioning specs for five criteria: cooling method,
 * traversing distance, precision cooler, secondary-section configuration and air gap. Each is
 * computed by its own helper and returned together. Null product data or specs reach the helpers
 * as null, and most helpers treat a missing spec as Error. The traversing-distance and air-gap
 * checks have their own outcomes for missing input.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainServices.MotorCalculationLinear;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.Checks;

public class LinearDimSpecChecks : ILinearMotorDimSpecChecks
{
    public LinearMotorStatusDimSpecs CheckMotorAgainstDimSpecs(LinearMotorProductData? motorProductData, LinearMotorDimSpecs motorDimSpecs, double? requiredTraversingDistanceByLoad)
    {
        var coolingMethodStatus = CheckCoolingMethods(motorProductData, motorDimSpecs?.CoolingMethod);
        var traversingDistanceStatus = CheckTraversingDistance(motorDimSpecs?.MaxTraversingDistance, requiredTraversingDistanceByLoad);
        var precisionCoolerStatus = CheckPrecisionCooler(motorProductData?.WaterCoolingData, motorDimSpecs?.PrecisionCoolerNeeded);
        var secondarySectionConfigStatus = CheckSecondaryConfig(motorProductData?.BasicData, motorDimSpecs?.SecondarySectionConfig);
        var airGapStatus = CheckAirGap(motorProductData?.BasicData?.AirGap, motorDimSpecs?.AirGap);
        // Argument order matters: cooling, traversing distance, precision cooler, secondary
        // section, air gap.
        return new LinearMotorStatusDimSpecs(coolingMethodStatus, traversingDistanceStatus, precisionCoolerStatus, secondarySectionConfigStatus, airGapStatus);
    }

    private static ValidationResult CheckSecondaryConfig(LinearMotorPrimaryBasicData? motorBasicData, SecondarySectionConfiguration? secondaryConfig)
    {
        // A missing configuration fails. Only the configuration with extension needs the motor
        // to name a secondary section extension; any other configuration passes.
        if (secondaryConfig == null)
        {
            return ValidationResult.Error;
        }

        if (secondaryConfig.Value == SecondarySectionConfiguration.StandardWithExtension)
        {
            if (!String.IsNullOrEmpty(motorBasicData?.SecondarySectionExt))
            {
                return ValidationResult.Ok;
            }
            return ValidationResult.Error;
        }
        return ValidationResult.Ok;
    }

    /// <summary>
    /// A null need fails. A needed cooler passes only when the water-cooling data reports it
    /// available as exactly true, so missing data or a null flag fails. A cooler that is not needed
    /// passes.
    /// </summary>
    private static ValidationResult CheckPrecisionCooler(LinearMotorWaterCoolingData? motorWaterCoolingData, bool? coolerNeeded)
    {
        if (coolerNeeded is null)
        {
            return ValidationResult.Error;
        }

        if (coolerNeeded.Value)
        {
            if (motorWaterCoolingData?.PrecisionCoolerAvailable != true)
            {
                return ValidationResult.Error;
            }
            return ValidationResult.Ok;
        }

        return ValidationResult.Ok;
    }

    /// <summary>
    /// A missing maximum in the spec is Error, while a missing load requirement is Irrelevant.
    /// Otherwise the maximum must be at least the requirement: max 2.0 against 2.0 is Ok, against
    /// 2.5 is Error.
    /// </summary>
    private ValidationResult CheckTraversingDistance(double? maxTraversingDistance, double? requiredDistanceByLoad)
    {
        if (maxTraversingDistance is null)
        {
            return ValidationResult.Error;
        }

        if (requiredDistanceByLoad is null)
        {
            return ValidationResult.Irrelevant;
        }

        if (!Double.IsGreaterOrEqual(maxTraversingDistance.Value, requiredDistanceByLoad.Value))
        {
            return ValidationResult.Error;
        }
        return ValidationResult.Ok;
    }

    /// <summary>
    /// Missing operational data or a missing spec cooling method fails. Otherwise the two cooling
    /// methods must be equal.
    /// </summary>
    private static ValidationResult CheckCoolingMethods(LinearMotorProductData motorProductData, CoolingMethodLinearMotor? coolingMethod)
    {
        if (motorProductData?.OpData is null)
        {
            return ValidationResult.Error;
        }

        if (coolingMethod is null)
        {
            return ValidationResult.Error;
        }

        if (motorProductData.OpData.CoolingMethod != coolingMethod)
        {
            return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }

    /// <summary>
    /// The motor's gap is checked first, so a motor without an air gap fails even when the user
    /// gave none.
    /// </summary>
    internal static ValidationResult CheckAirGap(double? motorAirGap, double? userAirGap)
    {
        if (motorAirGap is null)
        {
            return ValidationResult.Error;
        }

        // No user air gap accepts the motor. A user gap at least the motor's gap passes; a smaller
        // one gives Irrelevant (not checked) rather than Error.
        if (userAirGap is null)
        {
            return ValidationResult.Ok;
        }

        // For example, with a motor gap of 1.0, a user gap of 1.5 or 1.0 is Ok and 0.8 is
        // Irrelevant.
        if (!Double.IsLower(userAirGap.Value, motorAirGap.Value))
        {
            return ValidationResult.Ok;
        }
        return ValidationResult.Irrelevant;
    }
}
