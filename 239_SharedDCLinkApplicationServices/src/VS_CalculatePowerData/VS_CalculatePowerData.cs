/*
 * Computes one power curve per axis for DC link dimensioning and runs as a high-priority job of
 * the shared service base. JobFunction checks the inputs and gets the mechanical system data from
 * its provider once. It then decides whether any axis can be calculated at all and walks every
 * power group and its axes. For each axis it builds a load distribution and calls
 * GetActualPowerCurve, which either calls PowerCurveCalculations.DetermineRequiredPowerForDcLink
 * or returns a zero-valued curve. The overall ValidationResult comes from how many of the
 * resulting curves are valid, and cancellation is checked before the data is fetched and again for
 * every group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.Load.DomainModel;

namespace Shared.DCLink.ApplicationServices.VS_CalculatePowerData
{
    public class VS_CalculatePowerData :  ServiceBase<CalculatePowerDataInput, CalculatePowerDataResult>, IVS_CalculatePowerData
    {
        private const int MaxRequestTableSize = 25;

        public VS_CalculatePowerData(IServiceInfrastructure serviceInfrastructure) : base(serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
        {
        }

        /// <summary>
        /// Returns Unknown with an empty list when required inputs or mechanical data are missing.
        /// Returns Ok or Error with an empty list when no axis can be calculated. Otherwise it
        /// returns one curve per axis of every power group, in group and axis order, graded by
        /// curve validity.
        /// </summary>
        protected override CalculatePowerDataResult JobFunction(CalculatePowerDataInput input,
                                                                CancelableProgress<int> progress,
                                                                CancellationToken cancellationToken)
        {
            var powerCurvesForEachAxes = new List<PowerData>();
            if (!CheckInputParameters(input))
            {
                return new CalculatePowerDataResult(powerCurvesForEachAxes, ValidationResult.Unknown);
            }

            cancellationToken.ThrowIfCancellationRequested();

            // The same mechanical data object is shared by every axis calculation below, so the
            // provider is queried only here.
            var mechanicalSystemDataForDcLink = input.MechanicalSystemDataProviderForDcLink.GetMechanicalSystemDataForDcLink();
            if (mechanicalSystemDataForDcLink == null)
            {
                return new CalculatePowerDataResult(powerCurvesForEachAxes, ValidationResult.Unknown);
            }

            // True when at least one group lists an axis; groups without axes contribute no
            // curves.
            var isAxesDataExists = input.PowerGroupInfo.Any(x => x.AxisIds.Any());
            // Both dictionaries must be non-null and hold a non-null value. GetActualPowerCurve
            // depends on this, because it null-checks only the converter data dictionary before
            // reading the calculators dictionary.
            var isConverterDataExists = input.ConverterDataForDcLink != null && input.ConverterDataForDcLink.Any(x => x.Value != null) &&
                                          input.ConverterDimensioningCalculatorsForDcLink != null && input.ConverterDimensioningCalculatorsForDcLink.Any(x => x.Value != null);
            
            var isValidMechanicalSystemDataExists = mechanicalSystemDataForDcLink.ValidMechanicalSystemDataExists();
            var isValidLoadCycleDataExists = mechanicalSystemDataForDcLink.ValidLoadCycleDataExists();
            // MotorDataForDcLink may be null, since CheckInputParameters does not require it to
            // be non-null.
            var isMotorSelected = input.MotorDataForDcLink?.Values.Any(x => x != null && x.IsSimpleMotorSelection()) == true;
            var isLoadCharacteristicLoadExists = input.MotorDataForDcLink?.Values.Any(x => x != null && x.IsLoadCharacteristicLoad()) == true;
            
            // Calculation needs axes, converter data and at least one source of load: a simple
            // motor selection, a load characteristic load, or valid mechanical system data
            // together with valid load cycle data.
            if (!isAxesDataExists || !isConverterDataExists || !(isMotorSelected || isLoadCharacteristicLoadExists  || (isValidMechanicalSystemDataExists && isValidLoadCycleDataExists) ))
            {
                // With no axes the empty result counts as Ok; with axes but a missing prerequisite
                // it is an Error.
                var validationResult = isAxesDataExists ? ValidationResult.Error : ValidationResult.Ok;
                return new CalculatePowerDataResult(new List<PowerData>(), validationResult);
            }

            // Overwritten for every group, so each group's axes use the delta T computed from that
            // group's own axis ids.
            double? commonDeltaT = 0;
            foreach (var powerGroupInfo in input.PowerGroupInfo)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Re-discretization applies only to paraxial rating groups whose axes have an
                // identical cycle time.
                var shouldReDiscretize = powerGroupInfo.CalculationMethod == PowerCalculationMethod.ParaxialRating && mechanicalSystemDataForDcLink.IsCycleTimeIdentical(powerGroupInfo.AxisIds.ToArray());
                commonDeltaT = mechanicalSystemDataForDcLink.CalculateCommonDeltaT(powerGroupInfo.AxisIds.ToArray());
                foreach (var actualAxisId in powerGroupInfo.AxisIds)
                {
                    // An axis listed in neither collection keeps both settings null, and an axis
                    // listed in both GantryAxes and MainSubAxes gets both default settings.
                    var gantrySettings = input.GantryAxes.Contains(actualAxisId) ? GantrySettings.DefaultForDcLink : null;
                    var mainSubSettings = input.MainSubAxes.Contains(actualAxisId) ? MainSubSettings.DefaultForDcLink : null;
                    var loadDistribution = new LoadDistribution() { GantrySettings = gantrySettings, MainSubSettings = mainSubSettings };
                    powerCurvesForEachAxes.Add(GetActualPowerCurve(actualAxisId, commonDeltaT, shouldReDiscretize, 
                                                                    input.ConverterDataForDcLink,
                                                                    input.ConverterDimensioningCalculatorsForDcLink,
                                                                    mechanicalSystemDataForDcLink, 
                                                                    input.MotorDataForDcLink, 
                                                                    loadDistribution,  
                                                                    cancellationToken));
                }
            }
            
            var validResult = ValidationResult.Ok;
            // Example: with three curves of which one is invalid the result is Warning; if all
            // three are invalid it is Error; if none is invalid it stays Ok.
            if (powerCurvesForEachAxes.Any(powerCurve => !powerCurve.IsValid))
            {
                validResult = powerCurvesForEachAxes.All(powerCurve => !powerCurve.IsValid) ?  ValidationResult.Error : ValidationResult.Warning;
            }
            
            return new CalculatePowerDataResult(powerCurvesForEachAxes, validResult);
        }
        
        /// <summary>
        /// Returns the calculated curve only when all of these hold: the axis id is not blank, the
        /// converter dictionary exists and the axis qualifies. Converter data, dimensioning
        /// calculator and motor data must also all be present for this axis. Every other case falls
        /// through to a PowerData with zero and an empty list.
        /// </summary>
        private PowerData GetActualPowerCurve(string axisId, 
                                                double? commonDeltaT,
                                                bool shouldReDiscretize,
                                                Dictionary<string, IConverterDataForDclink> converterDataForDcLink,
                                                Dictionary<string, IConverterDimensioningCalculatorForDcLink> converterDimensioningCalculatorsForDcLink,
                                                IMechanicalSystemDataForDcLink mechanicalSystemDataForDcLink,
                                                Dictionary<string, IMotorData4DcLink> motorDataForDcLink,
                                                LoadDistribution loadDistribution,
                                                CancellationToken cancellationToken)
        {
            // The full calculation runs when the mechanical system is valid for this axis or the
            // motor is a simple selection or load characteristic load; otherwise the axis gets the
            // empty curve.
            var shouldDoEmptyCalculation = mechanicalSystemDataForDcLink.IsValidMechanicalSystem(axisId) || (motorDataForDcLink?.GetValueOrDefault(axisId)?.IsSimpleMotorSelection() == true) ||
                                            motorDataForDcLink?.GetValueOrDefault(axisId)?.IsLoadCharacteristicLoad() == true;
            if (!string.IsNullOrWhiteSpace(axisId) && converterDataForDcLink != null && shouldDoEmptyCalculation)
            {
                var converterData = converterDataForDcLink.GetValueOrDefault(axisId);
                var converterDimensioningCalculator = converterDimensioningCalculatorsForDcLink.GetValueOrDefault(axisId);
                var motorData = motorDataForDcLink?.GetValueOrDefault(axisId);

                // Motor data is required here even when the axis qualified only through a valid
                // mechanical system.
                if (converterData != null && converterDimensioningCalculator != null && motorData != null)
                {
                    var powerCurve = PowerCurveCalculations.DetermineRequiredPowerForDcLink(axisId, mechanicalSystemDataForDcLink, converterData,
                                        converterDimensioningCalculator, motorData, commonDeltaT, shouldReDiscretize, loadDistribution, cancellationToken);
                    return powerCurve;
                }
            }

            return new PowerData(axisId, 0, new List<double>(), false, null, false);
        }
        
        /// <summary>
        /// Only these three inputs are required; motor data, the calculators dictionary and the
        /// axis lists are handled later in JobFunction.
        /// </summary>
        private bool CheckInputParameters(CalculatePowerDataInput input)
        {
            if (input.PowerGroupInfo != null && input.ConverterDataForDcLink != null
                                            && input.MechanicalSystemDataProviderForDcLink != null)
            {
                return true;
            }

            return false;
        }
        
    }
}
