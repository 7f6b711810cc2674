/*
 * Converts one Hydra result into a HydraResult, mapping each engine status to a ValidationResult
 * and deciding which values to keep. When radial forces were part of the calculation, the main
 * values and the output-shaft values are kept separately. Otherwise the output-shaft values are
 * dropped and folded into the main ones, keeping the higher utilization and the shorter bearing
 * lifetime. A status outside the four handled ones throws ArgumentException, which CallHydra
 * wraps.
 */
using System;
using HydraForSizerApi;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.GearedMotor.Hydra;
using static HydraForSizerApi.IResultsHydra;
using GearboxStatus = HydraForSizerApi.IResultsHydra.GearboxStatus;


namespace Shared.Motor.DomainServices.Hydra
{
    public class HydraResultFactory : IHydraResultFactory
    {
        /// <summary>
        /// Null input throws ArgumentNullException. Oil temperature, oil limit temperature and
        /// thermal utilization are passed through unchanged in both modes.
        /// </summary>
        public HydraResult Create(IResultsHydra calcUtilization, bool isRadialForceAvailable = false)
        {
            if (calcUtilization == null)
            {
                throw new ArgumentNullException(nameof(calcUtilization));
            }

            // All five statuses are mapped before the radial-force check, so an unknown
            // output-shaft status throws even in the mode that later replaces it with Irrelevant.
            ValidationResult bearingLifetimeMotorValidation = GetValidationResult(calcUtilization.StatusBearingLifetime);
            ValidationResult mechanicalUtilizationMotorValidation = GetValidationResult(calcUtilization.StatusMechanicalUtilization);

            ValidationResult mechanicalUtilizationXFileShaftHydraValidationResult = GetValidationResult(calcUtilization.StatusMechanicalUtilizationOutputShaft);
            ValidationResult bearingLifetimeOutputShaftValidation = GetValidationResult(calcUtilization.StatusBearingLifetimeOutputShaft);
            ValidationResult thermalUtilizationValidation = GetValidationResult(calcUtilization.StatusThermalUtilization);

            double? mechanicalUtilizationOutputShaft = calcUtilization.MechanicalUtilizationOutputShaft;
            double? mechanicalUtilization = calcUtilization.MechanicalUtilization;
            double? bearingLifetimeOutputShaft = calcUtilization.BearingLifetimeOutputShaft;
            double? bearingLifetime = calcUtilization.BearingLifetime;

            // Without radial forces, the output-shaft entries become null and Irrelevant, and
            // their values are folded into the main ones. For example, utilizations 0.8 and 0.95
            // give 0.95, and lifetimes 20000 and 15000 give 15000. The main validation results
            // still come from their own statuses, not from the folded values.
            if (!isRadialForceAvailable)
            {
                mechanicalUtilizationOutputShaft = null;
                mechanicalUtilizationXFileShaftHydraValidationResult = ValidationResult.Irrelevant;
                mechanicalUtilization = CalculateUtilizationWhenRadialForceDisabled(calcUtilization);
                bearingLifetimeOutputShaft = null;
                bearingLifetimeOutputShaftValidation = ValidationResult.Irrelevant;
                bearingLifetime = CalculateBearingLifetimeWhenRadialForceDisabled(calcUtilization);
            }

            return new HydraResult(bearingLifetime,
                                   bearingLifetimeOutputShaft,
                                   mechanicalUtilization,
                                   mechanicalUtilizationOutputShaft,
                                   calcUtilization.OilTemperature,
                                   calcUtilization.OilLimitTemperature,
                                   calcUtilization.ThermalUtilization,
                                   bearingLifetimeMotorValidation,
                                   bearingLifetimeOutputShaftValidation,
                                   mechanicalUtilizationMotorValidation,
                                   mechanicalUtilizationXFileShaftHydraValidationResult,
                                   thermalUtilizationValidation);
        }

        /// <summary>
        /// Keeps the larger utilization when both exist. If only the main value exists it is
        /// returned unchanged; if the main value is missing the result is null, even when an
        /// output-shaft value exists.
        /// </summary>
        private static double? CalculateUtilizationWhenRadialForceDisabled(IResultsHydra calcUtilization)
        {
            double? mechanicalUtilization;
            mechanicalUtilization = calcUtilization.MechanicalUtilization;
            if (calcUtilization.MechanicalUtilization.HasValue)
            {
                if (calcUtilization.MechanicalUtilizationOutputShaft.HasValue)
                {
                    mechanicalUtilization = Math.Max(calcUtilization.MechanicalUtilization.Value, calcUtilization.MechanicalUtilizationOutputShaft.Value);
                }
            }
            return mechanicalUtilization;
        }

        /// <summary>
        /// Follows the same rule as the utilization method but takes the minimum, so the shorter
        /// lifetime wins when both exist. A missing main lifetime gives null.
        /// </summary>
        private static double? CalculateBearingLifetimeWhenRadialForceDisabled(IResultsHydra calcUtilization)
        {
            double? bearingLifetime = calcUtilization.BearingLifetime;
            if (calcUtilization.BearingLifetime.HasValue)
            {
                if (calcUtilization.BearingLifetimeOutputShaft.HasValue)
                {
                    bearingLifetime = Math.Min(calcUtilization.BearingLifetime.Value, calcUtilization.BearingLifetimeOutputShaft.Value);
                }
            }
            return bearingLifetime;
        }

        /// <summary>
        /// A value above the error threshold becomes Error, above the warning threshold or above
        /// equilibrium becomes Warning, and below equilibrium becomes Ok. Any other status throws.
        /// </summary>
        internal ValidationResult GetValidationResult(GearboxStatus gearboxStatus)
        {
            switch (gearboxStatus)
            {
                case GearboxStatus.ValueAboveErrorTreshold:
                    return ValidationResult.Error;
                case GearboxStatus.ValueAboveWarningTreshold:
                    return ValidationResult.Warning;
                case GearboxStatus.ValueAboveEquilibrium:
                    return ValidationResult.Warning;
                case GearboxStatus.ValueBelowEquilibrium:
                    return ValidationResult.Ok;
                default:
                    throw new ArgumentException("invalid gearbox status: " + gearboxStatus);
            }
        }
    }
}
