using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Common.Derating
{
    /// <summary>
    /// Provides methods to derate the converter data
    /// </summary>
    public static class ConverterDerating
    {
        private const double _highOverloadFactor = 1.5;

        /// <summary>
        /// Calculates the adjusted data of the converter based on factors and low/high overload current.
        /// </summary>
        /// <param name="ratedCurrent">The rated current</param>
        /// <param name="ratedPower">The rated power</param>
        /// <param name="maxCurrent">The max current</param>
        /// <param name="productMaxRegenerativeCurrent">The max regen current</param>
        /// <param name="lowOverloadCurrent">Low overload current</param>
        /// <param name="highOverloadCurrent">High overload current</param>
        /// <param name="deratingFactors">The derating factors for the power stack</param>
        /// <param name="pulseFrequencyMaxOutputFrequency">Max output frequency based on selected pulse frequency</param>
        /// <param name="maxOutputFrequencyFromOptions">Max output frequency from selected options</param>
        /// <param name="typeOfConstruction">Type of construction of the converter</param>
        /// <param name="dimensioningSpecifications">Specifications for dimensioning (needed for derating factor due to IGBT load reserve)</param>
        /// <returns>The derated converter data or null if no factors are available</returns>
        public static (ConverterAdjustedData AdjustedData, DeratingReason DeratingReason) CalculateAdjustedData(SZDouble ratedCurrent, SZDouble ratedPower, SZDouble maxCurrent, SZDouble? productMaxRegenerativeCurrent, SZDouble? lowOverloadCurrent, SZDouble? highOverloadCurrent, DeratingFactors deratingFactors, SZDouble? pulseFrequencyMaxOutputFrequency, SZDouble? maxOutputFrequencyFromOptions, TypeOfConstruction typeOfConstruction, DimensioningSpecifications dimensioningSpecifications)
        {
            DeratingReason deratingReason = 0;

            // With no factors there is nothing to derate; the caller gets null data and an empty
            // reason.
            if (deratingFactors == null)
            {
                return (null, deratingReason);
            }

            bool isCurrentReductionDueToOutputFrequency = false, isCurrentReductionDueToLineVoltage = false;
            double adjustedRatedPower = ratedPower.Value * deratingFactors.Factor4Continuous;
            double adjustedRatedCurrent = ratedCurrent.Value * deratingFactors.Factor4Continuous;
            double? adjustedLowOverloadCurrent = null;
            double? adjustedHighOverloadCurrent = null;

            if (lowOverloadCurrent.HasValue)
            {
                adjustedLowOverloadCurrent = lowOverloadCurrent.Value.Value * deratingFactors.Factor4Continuous;
            }

            if (highOverloadCurrent.HasValue)
            {
                adjustedHighOverloadCurrent = highOverloadCurrent.Value.Value * deratingFactors.Factor4Continuous;
            }

            // The maximum current is not scaled by Factor4Continuous; only Factor4Max and the IGBT
            // path change it.
            double adjustedMaxCurrent = maxCurrent.Value;

            var isCurrentReductionDueToPulseFrequency = !Compare.Double.IsEqual(deratingFactors.Factor4Max, 1.0);

            // Runs before the pulse-frequency factor is applied, so the high-overload or
            // IGBT-limited value is derated by Factor4Max as well.
            double factor4MaxWithIgbt = CalculateAdjustedMaxCurrentForHighOverload(dimensioningSpecifications, typeOfConstruction, highOverloadCurrent, adjustedMaxCurrent, deratingFactors!.Factor4IGBT);
            // Any change from the IGBT or high-overload path is also reported through the
            // pulse-frequency reduction flag, not only through the derating reason.
            if (!Compare.Double.IsEqual(factor4MaxWithIgbt, adjustedMaxCurrent))
            {
                adjustedMaxCurrent = factor4MaxWithIgbt;
                deratingReason |= GetDeratingReasonForHighOverload(dimensioningSpecifications!);
                isCurrentReductionDueToPulseFrequency = true;
            }

            // Factor4Max is applied after the possible replacement, so it multiplies whichever
            // maximum current was chosen.
            adjustedMaxCurrent *= deratingFactors.Factor4Max;

            double? adjustedMaxOutputFrequency = null;
            // adjusted max output frequency has to be checked separately
            if (pulseFrequencyMaxOutputFrequency.HasValue)
            {
                adjustedMaxOutputFrequency = pulseFrequencyMaxOutputFrequency.Value.Value;
            }

            // The options limit replaces the pulse-frequency limit only when it is lower; an
            // options limit without a pulse-frequency limit is ignored and the result stays null.
            if (pulseFrequencyMaxOutputFrequency.HasValue && maxOutputFrequencyFromOptions.HasValue && Compare.Double.IsLower(maxOutputFrequencyFromOptions.Value, pulseFrequencyMaxOutputFrequency.Value))
            {
                adjustedMaxOutputFrequency = maxOutputFrequencyFromOptions.Value.Value;
                isCurrentReductionDueToOutputFrequency = true;
            }

            double? adjustedProductMaxRegenerativeCurrent = null;
            if (productMaxRegenerativeCurrent.HasValue)
            {
                double productMaxRegenerativeCurrentValue = productMaxRegenerativeCurrent.GetValueOrDefault().Value;
                // The regenerative current is capped by the already derated maximum current, e.g.
                // 120 A regen against 100 A max gives 100 A and sets the line-voltage flag.
                adjustedProductMaxRegenerativeCurrent = Math.Min(productMaxRegenerativeCurrentValue, adjustedMaxCurrent);
                isCurrentReductionDueToLineVoltage = Compare.Double.IsLower(adjustedProductMaxRegenerativeCurrent.Value, productMaxRegenerativeCurrentValue);
            }

            var adjustedValue = new ConverterAdjustedData(adjustedRatedPower, adjustedRatedCurrent, adjustedMaxCurrent, adjustedLowOverloadCurrent, adjustedHighOverloadCurrent, adjustedMaxOutputFrequency, adjustedProductMaxRegenerativeCurrent, isCurrentReductionDueToPulseFrequency, isCurrentReductionDueToLineVoltage, isCurrentReductionDueToOutputFrequency);

            return (adjustedValue, deratingReason);
        }

        private static double CalculateAdjustedMaxCurrentForHighOverload(DimensioningSpecifications? dimensioningSpecifications, TypeOfConstruction typeOfConstruction, SZDouble? highOverloadCurrent, double maxCurrent, double igbtDeratingFactor)
        {
            // The high-overload and IGBT adjustments apply only when the dimensioning
            // specifications ask for them; otherwise the maximum current is returned unchanged.
            if (dimensioningSpecifications == null || !dimensioningSpecifications.ConsiderLowOutputFrequencyOrIgbtDeratingForLoadCycle)
            {
                return maxCurrent;
            }

            double result = maxCurrent;
            // For chassis and cabinet units the maximum current is rebuilt from the high overload
            // current, e.g. 200 A × 1.5 = 300 A, replacing the product maximum.
            if ((typeOfConstruction.IsChassis() || typeOfConstruction.IsCabinet()) && highOverloadCurrent.HasValue)
            {
                result = highOverloadCurrent.Value.Value * _highOverloadFactor;
            }

            // A factor of exactly 1 is skipped; any other value, including 0, scales the result.
            if (!Compare.Double.IsEqual(igbtDeratingFactor, 1))
            {
                result *= igbtDeratingFactor;
            }

            return result;
        }

        /// <summary>
        /// Collects only the reasons enabled in the specifications; returns an empty reason if
        /// neither is set.
        /// </summary>
        private static DeratingReason GetDeratingReasonForHighOverload(DimensioningSpecifications dimensioningSpecifications)
        {
            DeratingReason deratingReason = 0;
            if (dimensioningSpecifications.ConsiderLowOutputFrequency)
            {
                deratingReason |= DeratingReason.OutputFrequency;
            }

            if (dimensioningSpecifications.ConsiderIgbtDerating)
            {
                deratingReason |= DeratingReason.Igbt;
            }

            return deratingReason;
        }

        /// <summary>
        /// Calculates the adjusted data of the braking resistor based on braking chopper factors.
        /// </summary>
        /// <param name="brakingResistorData">Braking resistor data</param>
        /// <param name="deratingFactors">The derating factors</param>
        /// <returns>Adjusted braking resistor data or null if data or factor not available</returns>
        public static BrakingResistorData? CalculateBrakingResistorAdjustedData(BrakingResistorData? brakingResistorData, DeratingFactors? deratingFactors)
        {
            if (brakingResistorData == null || deratingFactors == null)
            {
                return null;
            }

            // Only the continuous power is derated, by the ambient factor times the power derating
            // factor; all other resistor values are copied unchanged.
            return new BrakingResistorData(brakingResistorData.Id, brakingResistorData.OrderNumber, brakingResistorData.ShortOptions, new SZDouble(brakingResistorData.ContinuousPower.Value * deratingFactors.Factor4CurrentFromAmbientConditions * deratingFactors.PowerDeratingFactor), brakingResistorData.PeakPower, brakingResistorData.StrainPeriod, brakingResistorData.CycleTime, brakingResistorData.ManufacturerName, brakingResistorData.Resistance, brakingResistorData.Weight, brakingResistorData.ThermostaticSwitch, brakingResistorData.MinVoltageLimit, brakingResistorData.MaxVoltageLimit, brakingResistorData.RequiredCapacitance);
        }

        /// <summary>
        /// Calculates the adjusted data of the braking chopper based on braking chopper factors.
        /// </summary>
        /// <param name="brakingChopperData">Braking chopper data</param>
        /// <param name="deratingFactors">The derating factors</param>
        /// <returns>Adjusted braking chopper data or null if data or factor not available</returns>
        public static BrakingChopperData? CalculateBrakingChopperAdjustedData(BrakingChopperData? brakingChopperData, DeratingFactors? deratingFactors)
        {
            if (brakingChopperData == null || deratingFactors == null)
            {
                return null;
            }

            // Cycle time, maximum and rated power each use their own factor, e.g. 10 kW rated ×
            // 0.9 continuous = 9 kW.
            return new BrakingChopperData
            {
                BrakingChopperCycleTime = new SZDouble(brakingChopperData.BrakingChopperCycleTime.Value * deratingFactors.Factor4BrakingChopper), // [s]
                BrakingPowerMax = new SZDouble(brakingChopperData.BrakingPowerMax.Value * deratingFactors.Factor4Max), // [kW]
                BrakingPowerRated = new SZDouble(brakingChopperData.BrakingPowerRated.Value * deratingFactors.Factor4Continuous), // [kW]
            };
        }

        /// <summary>
        /// Calculates the adjusted data of the line module based on line module deratings.
        /// </summary>
        /// <param name="lineModuleData">Data of the line module</param>
        /// <param name="deratingFactors">The derating factors</param>
        /// <param name="numberOfParallelConnections">Number of parallel connections</param>
        /// <returns>Adjusted line module data or null if data or factor not available</returns>
        public static LineModuleAdjustedData? CalculateLineModuleAdjustedData(LineModuleElectricalData? lineModuleData, DeratingFactors? deratingFactors, int numberOfParallelConnections)
        {
            if (lineModuleData == null || deratingFactors == null)
            {
                return null;
            }

            // Each derated power is multiplied by the number of parallel connections, so zero
            // connections yields zero power.
            return new LineModuleAdjustedData(lineModuleData.MaxPower.Value * deratingFactors.Factor4Max * numberOfParallelConnections, lineModuleData.RatedPower.Value * deratingFactors.Factor4Continuous * numberOfParallelConnections, lineModuleData.MaxDriveLineUp.Value * deratingFactors.Factor4MaxDriveLineUp * numberOfParallelConnections);
        }

        /// <summary>
        /// Calculates the derating factors of line module based on line module curve data.
        /// </summary>
        /// <param name="curveData">The curve data of line module</param>
        /// <param name="ambientConditions">The ambient conditions</param>
        /// <param name="lowestSupplyVoltage">Lowest supply voltage</param>
        /// <param name="numberOfParallelConnections">Number of parallel connections</param>
        public static DeratingFactors GetLineModuleDeratingFactors(LineModuleDeratingCurveData curveData, AmbientConditions ambientConditions, double lowestSupplyVoltage, int numberOfParallelConnections)
        {
            double factor4AmbientFactor = 1.0;
            double factor4LineVoltage = 1.0;
            double factor4MaxPowerLineVoltage = 1.0;
            double factor4ParallelConnection = 1.0;
            bool elev = false;
            DeratingReason deratingReason = 0;

            if (curveData != null)
            {
                if (curveData.AmbientConditionFactorCurrent != null && ambientConditions != null)
                {
                    // A value outside the curve can yield a factor of zero; the extrapolation flag
                    // is passed on as elev.
                    var limitCurveResult = GetFactorFrom3DCurve(curveData.AmbientConditionFactorCurrent, ambientConditions.AmbientTemperature, ambientConditions.InstallationAltitude);
                    factor4AmbientFactor = limitCurveResult.factor;
                    elev = limitCurveResult.isExtrapolatedLowValue;
                    if (!Compare.Double.IsEqual(factor4AmbientFactor, 1))
                    {
                        deratingReason |= DeratingReason.AmbientCondition;
                    }
                }

                if (curveData.RatedPowerFactorVoltage != null)
                {
                    factor4LineVoltage = GetFactorFrom2DCurve(curveData.RatedPowerFactorVoltage, lowestSupplyVoltage);
                    if (!Compare.Double.IsEqual(factor4LineVoltage, 1))
                    {
                        deratingReason |= DeratingReason.LineVoltage;
                    }
                }

                // Both voltage curves set the same reason, so the flag cannot tell which curve
                // derated.
                if (curveData.MaxPowerFactorVoltage != null)
                {
                    factor4MaxPowerLineVoltage = GetFactorFrom2DCurve(curveData.MaxPowerFactorVoltage, lowestSupplyVoltage);
                    if (!Compare.Double.IsEqual(factor4MaxPowerLineVoltage, 1))
                    {
                        deratingReason |= DeratingReason.LineVoltage;
                    }
                }

                if (curveData.PowerFactorPallelLineModule != null)
                {
                    // The connection count is used as the x value of the parallel-connection
                    // curve.
                    factor4ParallelConnection = GetFactorFrom2DCurve(curveData.PowerFactorPallelLineModule, numberOfParallelConnections);
                    if (!Compare.Double.IsEqual(factor4ParallelConnection, 1))
                    {
                        deratingReason |= DeratingReason.ParallelConnection;
                    }
                }
            }

            // continuous includes (if not 1): ambient conditions, line voltage with rated power curve, parallel connection
            double continuous = factor4AmbientFactor * factor4LineVoltage * factor4ParallelConnection;

            // max includes (if not 1): ambient conditions, line voltage with max power curve, parallel connection
            double max = factor4AmbientFactor * factor4MaxPowerLineVoltage * factor4ParallelConnection;
            // The line module has no power derating, IGBT or braking chopper factor, so those
            // slots are fixed at 1.
            return new DeratingFactors(continuous, max, 1, factor4AmbientFactor, 1, factor4MaxPowerLineVoltage, factor4ParallelConnection, 1, elev, deratingReason);
        }

        /// <summary>
        /// Calculates the derating factors of converter based on drive converter curve data.
        /// </summary>
        /// <param name="curveData">The curve data of converter</param>
        /// <param name="ambientConditions">The ambient conditions</param>
        /// <param name="permanentlyDivergentSupplyVoltage">Permanently diverges supply voltage</param>
        /// <param name="dimensioningSpecifications">The dimensioning specifications</param>
        /// <param name="igbtDeratingCurves">The IGBT derating curves</param>
        /// <param name="motorCurrents">The currents from motor dimensioning</param>
        /// <param name="pulseFrequency">The pulse frequency</param>
        /// <param name="ratedCurrent">The rated current</param>
        /// <param name="powerDeratingFactor">Factor for reducing the power</param>
        public static DeratingFactors GetDeratingFactors(DeratingCurveData curveData, AmbientConditions ambientConditions, double permanentlyDivergentSupplyVoltage, DimensioningSpecifications dimensioningSpecifications, IgbtDeratingCurves igbtDeratingCurves, MotorCurrentsForConverterDimensioning motorCurrents, double? pulseFrequency, double? ratedCurrent, double? powerDeratingFactor = default)
        {
            double factor4AmbientFactor = 1.0;
            double factor4LineVoltage = 1.0;
            double factor4MaxPowerPulseFrequency = 1.0;
            double factor4ContinuousPowerPulseFrequency = 1.0;
            double factor4MaxCurrentWaterCoolingFactor = 1.0;
            // This factor is never changed here and stays 1 in the common product.
            double factor4MaxCurrentWaterCoolingFactorForConversion = 1.0;
            double factor4BrakingChopper = 1.0;
            double factor4PowerDeratingFactor = 1.0;
            bool elev = false;
            DeratingReason deratingReason = 0;

            if (curveData != null)
            {
                if (curveData.AmbientConditionFactorCurrent != null && ambientConditions != null)
                {
                    var limitCurveResult = GetFactorFrom3DCurve(curveData.AmbientConditionFactorCurrent, ambientConditions.AmbientTemperature, ambientConditions.InstallationAltitude);
                    factor4AmbientFactor = limitCurveResult.factor;
                    elev = limitCurveResult.isExtrapolatedLowValue;
                    if (!Compare.Double.IsEqual(factor4AmbientFactor, 1))
                    {
                        deratingReason |= DeratingReason.AmbientCondition;
                    }
                }

                if (curveData.LineVoltageFactorCurrent != null)
                {
                    factor4LineVoltage = GetFactorFrom2DCurve(curveData.LineVoltageFactorCurrent, permanentlyDivergentSupplyVoltage);
                    if (!Compare.Double.IsEqual(factor4LineVoltage, 1))
                    {
                        deratingReason |= DeratingReason.LineVoltage;
                    }
                }

                if (curveData.PulseFrequencyFactorContinuousCurrent is not null && pulseFrequency is not null)
                {
                    factor4ContinuousPowerPulseFrequency = GetFactorFrom2DCurve(curveData.PulseFrequencyFactorContinuousCurrent, pulseFrequency.Value);
                    if (!Compare.Double.IsEqual(factor4ContinuousPowerPulseFrequency, 1))
                    {
                        deratingReason |= DeratingReason.PulseFrequency;
                    }
                }

                if (pulseFrequency is not null)
                {
                    if (curveData.PulseFrequencyFactorMaxCurrent is not null)
                    {
                        factor4MaxPowerPulseFrequency = GetFactorFrom2DCurve(curveData.PulseFrequencyFactorMaxCurrent, pulseFrequency.Value);
                    }
                    else if (curveData.PulseFrequencyFactorContinuousCurrent is not null)
                    {
                        factor4MaxPowerPulseFrequency = factor4ContinuousPowerPulseFrequency;
                    }

                    if (!Compare.Double.IsEqual(factor4MaxPowerPulseFrequency, 1))
                    {
                        deratingReason |= DeratingReason.PulseFrequency;
                    }
                }

                if (curveData.WaterCoolingFactorCurrent != null && ambientConditions != null)
                {
                    factor4MaxCurrentWaterCoolingFactor = GetFactorFrom2DCurve(curveData.WaterCoolingFactorCurrent, ambientConditions.CoolantTemperature);
                    if (!Compare.Double.IsEqual(factor4MaxCurrentWaterCoolingFactor, 1))
                    {
                        deratingReason |= DeratingReason.WaterCooling;
                    }
                }

                if (curveData.BrakingChopper != null && ambientConditions != null)
                {
                    // The braking chopper factor is read against ambient temperature and does not
                    // add a derating reason.
                    factor4BrakingChopper = GetFactorFrom2DCurve(curveData.BrakingChopper, ambientConditions.AmbientTemperature);
                }
            }

            // The IGBT factor is computed only when a current course exists, a rated current is
            // given and IGBT derating is requested; otherwise it is 1.
            double igbtFactor = motorCurrents?.CurrentCourse?.CurrentValues != null && ratedCurrent.HasValue && dimensioningSpecifications?.ConsiderIgbtDerating == true ? IgbtDerating.GetIgbtFactor(igbtDeratingCurves, motorCurrents) : 1;

            // A factor of 0 is not reported as a derating reason, although it still zeroes the
            // continuous factor.
            if (!Compare.Double.IsEqual(igbtFactor, 0) && !Compare.Double.IsEqual(igbtFactor, 1))
            {
                deratingReason |= DeratingReason.Igbt;
            }

            // common part includes (if not 1): ambient conditions, line voltage, water cooling factor
            double common = factor4AmbientFactor * factor4LineVoltage * factor4MaxCurrentWaterCoolingFactor * factor4MaxCurrentWaterCoolingFactorForConversion;
            // continuous additionally includes (if not 1): curve of pulse frequency for continuous current, igbt factor
            double continuous = common * factor4ContinuousPowerPulseFrequency * igbtFactor;
            // max additionally includes (if not 1): curve of pulse frequency for max current
            double max = common * factor4MaxPowerPulseFrequency;

            // Null, zero or negative power derating factors fall back to 1.
            if (powerDeratingFactor != null && powerDeratingFactor.GetValueOrDefault() > 0)
            {
                factor4PowerDeratingFactor = (double)powerDeratingFactor;
            }

            // The parallel-connection slot is 1 because converters take no parallel derating here.
            return new DeratingFactors(continuous, max, factor4PowerDeratingFactor, factor4AmbientFactor, igbtFactor, factor4LineVoltage, 1, factor4BrakingChopper, elev, deratingReason);
        }

        /// <summary>
        /// Calculates the derating overload factors with ambient temperature based on configuration data
        /// </summary>
        /// <param name="powerStackData">The collected power stack data</param>
        /// <param name="ambientTemperature">Ambient temperature in °C</param>
        /// <param name="dcLinkVoltage">DC-link voltage in V</param>
        /// <param name="pulseFrequency">Pulse frequency in Hz</param>
        /// <returns>Overload deratings</returns>
        public static DeratingOverloadFactors GetDeratingOverloadFactors(PowerStackData powerStackData, int ambientTemperature, double dcLinkVoltage, int? pulseFrequency)
        {
            var derating = new DeratingOverloadFactors();

            if (powerStackData == null)
            {
                return derating;
            }

            var factor4AmbientTemperature = powerStackData.DeratingAmbientTemperature is not null
                ? GetFactorFrom2DCurve(powerStackData.DeratingAmbientTemperature, ambientTemperature)
                : 1;

            // This curve is used without a null check; a null curve makes the helper return its
            // fallback of 1.
            var factor4DcLinkVoltage = GetFactorFrom2DCurve(powerStackData.DeratingDcLinkVoltage, dcLinkVoltage);

            var factor4PulseFrequency = pulseFrequency is not null && powerStackData.DeratingPulseFrequency is not null
                ? GetFactorFrom2DCurve(powerStackData.DeratingPulseFrequency, pulseFrequency.Value)
                : 1;

            return new DeratingOverloadFactors(factor4AmbientTemperature, factor4DcLinkVoltage, factor4PulseFrequency);
        }

        /// <summary>
        /// Gets the ambient condition limits for drive converter from provided curves
        /// </summary>
        /// <param name="curveData">Curve data object</param>
        /// <param name="ambientConditions">Ambient conditions that define the limits</param>
        public static AmbientConditionLimits GetAmbientConditionLimits(CurveData3D curveData, AmbientConditions ambientConditions)
        {
            if (curveData == null || ambientConditions == null)
            {
                // Missing curve or conditions give limits of zero.
                return new AmbientConditionLimits(0, 0);
            }

            var result = GetLimitsFrom3DCurve(curveData, ambientConditions.AmbientTemperature, ambientConditions.InstallationAltitude);
            // The limits are truncated toward zero by the integer cast, e.g. 45.8 °C becomes 45.
            int maxAmbientTemperature = (int)result.upperTemperatureLimit;
            int maxInstallationAltitude = (int)result.upperAltitudeLimit;
            return new AmbientConditionLimits(maxAmbientTemperature, maxInstallationAltitude);
        }

        /// <summary>
        /// Gets the minimum and maximum x value of provided curve
        /// </summary>
        /// <param name="curveData">Curve data object</param>
        public static (double? min, double? max) Get2DCurveMinAndMaxValues(CurveData2D curveData)
        {
            if (curveData?.CurvePoints == null)
            {
                return (null, null);
            }

            // Returns the smallest and largest x over the points, regardless of their order.
            return (curveData.CurvePoints.Min(x => x.X), curveData.CurvePoints.Max(x => x.X));
        }

        /// <summary>
        /// Gets the interpolated factor from 2D curve using linear interpolation
        /// </summary>
        /// <param name="curveData">The curve data</param>
        /// <param name="x">The value x to get the corresponding y from the curve</param>
        /// <param name="fallbackFactor">The factor to be returned if the factor could not be determined. default is 1.</param>
        public static double GetFactorFrom2DCurve(CurveData2D? curveData, double x, double fallbackFactor = 1)
        {
            if (curveData == null)
            {
                return fallbackFactor;
            }

            var curve = new Curve2D(curveData);
            // The lookup gets both the raw x and x rounded to three significant digits, e.g. 398.7
            // becomes 399.
            var (roundedX, _) = Significance.RoundToSigDigits(x, (byte)3);

            // If the curve cannot supply a value, the fallback (1 by default) is returned, meaning
            // no derating.
            if (curve.TryGetYFromX(x, roundedX, out double y))
            {
                return y;
            }

            return fallbackFactor;
        }

        /// <summary>
        /// Gets the interpolated factor from 3D curve (ambient condition factor current) using linear interpolation
        /// This method handles extrapolation for values below the minimum curve value by using the first y-axis data for linear interpolation
        /// </summary>
        /// <param name="curveData">The curve data</param>
        /// <param name="x">The x value (ambient temperature)</param>
        /// <param name="y">The y value (altitude)</param>
        private static (double factor, bool isExtrapolatedLowValue) GetFactorFrom3DCurve(CurveData3D? curveData, double x, double y)
        {
            return Curve3D.GetDeratingFactorOrZero(curveData, x, y);
        }

        /// <summary>
        /// Gets the interpolated limits from 3D curve (ambient condition factor current) using linear interpolation
        /// </summary>
        /// <param name="curveData">The curve data</param>
        /// <param name="x">The x value (ambient temperature)</param>
        /// <param name="y">The y value (altitude)</param>
        private static (double upperTemperatureLimit, double upperAltitudeLimit) GetLimitsFrom3DCurve(CurveData3D? curveData, double x, double y)
        {
            return Curve3D.GetXAndYLimit(curveData, x, y);
        }
    }
}
