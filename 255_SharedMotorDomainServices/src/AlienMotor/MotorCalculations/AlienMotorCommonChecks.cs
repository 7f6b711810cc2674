/*
 * Static checks shared by the alien motor calculators: completeness of order and load data, and
 * limit comparisons that give Ok, Error, Warning or Unknown depending on which features are
 * active. ValueCheck is the core comparison, and the speed and voltage checks wrap it.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.AlienMotor.Data;
using System;
using System.Linq;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.AlienMotor.MotorCalculations
{
    public static class AlienMotorCommonChecks
    {
        /// <summary>
        /// Order number, short name and IsSiemens must all be set. When IsSiemens is false,
        /// Manufacturer is also required.
        /// </summary>
        public static bool AreMotorOrderDataComplete(AlienMotorOrderData orderData)
        {
            if (string.IsNullOrEmpty(orderData.OrderNumber) || string.IsNullOrEmpty(orderData.ShortName) || !orderData.IsSiemens.HasValue)
            {
                return false;
            }

            if (!orderData.IsSiemens.Value && string.IsNullOrEmpty(orderData.Manufacturer))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both workload factors are always required. MaxRequiredWorkSpeed joins them when either
        /// the output pulse frequency feature or the speed limit feature is active.
        /// </summary>
        public static ValidationResult CheckLoadDataCompleteness(ActiveFeatureInfo activeFeatureInfo, AlienMotorApplicationRequirements appRequirements)
        {
            var appRequirementValues = new[] { appRequirements.BaseloadWorkloadFactor, appRequirements.OverloadWorkloadFactor };

            if (activeFeatureInfo.IsOutputPulseFrequencyFeatureActive() ||
                activeFeatureInfo.IsSpeedLimitFeatureActive())
            {
                appRequirementValues = appRequirementValues.Concat(new[] { appRequirements.MaxRequiredWorkSpeed }).ToArray();
            }

            return appRequirementValues.Any(x => !x.HasValue) ? ValidationResult.Error : ValidationResult.Ok;
        }

        public static ValidationResult CheckVoltage2kVLimit(ActiveFeatureInfo featureInfo, double? value, double? limit)
        {
            if (!featureInfo.IsSpeedLimitFeatureActive())
            {
                return ValidationResult.Unknown;
            }

            var voltageCheck = ValueCheck(value, limit);

            // Going over the limit here is downgraded from Error to Warning. Unknown passes
            // through when either value is null.
            return voltageCheck == ValidationResult.Error ? ValidationResult.Warning : voltageCheck;
        }

        public static ValidationResult CheckMaxSpeed(ActiveFeatureInfo featureInfo, double? value, double? limit)
        {
            // Returns Unknown only when neither feature is on.
            if (!featureInfo.IsSpeedLimitFeatureActive() && !featureInfo.IsOutputPulseFrequencyFeatureActive())
            {
                return ValidationResult.Unknown;
            }

            var maxSpeedCheck = ValueCheck(value, limit);

            return maxSpeedCheck;
        }

        /// <summary>
        /// Unknown when either side is null; otherwise a value exactly at the limit counts as Ok.
        /// </summary>
        public static ValidationResult ValueCheck(double? value, double? limit)
        {
            if (value.HasValue && limit.HasValue)
            {
                return Compare.Double.IsLowerOrEqual(value.Value, limit.Value, 3) ? ValidationResult.Ok : ValidationResult.Error;
            }

            return ValidationResult.Unknown;
        }
    }
}
