/*
 * Derives environment-adjusted motor ratings and characteristic curves from catalogue product
 * data, a voltage supply description and a derater. The full DetermineAdjustedMotorData overload
 * does the work, and the two shorter overloads forward to it with nulls filled in. It computes a
 * voltage correction factor Ku from the terminal voltage and, from Ku, a field-weakening entry
 * speed. It then feeds both into curve building, speed and torque limiting, current rescaling and
 * rated power. The injected curve builder factory, derater and axis data are set once and read by
 * every call.
 */
using System;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Checks;
using Compare = Siemens.Sizer.Significance.Compare;


namespace Shared.Motor.DomainServices.EnvironmentalAdjustments
{
    public class MotorEnvironmentalAdjustments : IMotorEnvironmentalAdjustments
    {
        /// <summary>
        /// Supplies the builders for the adjusted continuous, max and voltage-limit curves; the
        /// unadjusted max curve is built with SimpleCurveBuilder instead.
        /// </summary>
        public ICurveBuilderFactory CurveBuilderFactory { get; }
        /// <summary>
        /// Source of the horizontal and vertical derating factors; it is also handed to the
        /// continuous curve builder.
        /// </summary>
        public IDerater Derater { get; }
        /// <summary>
        /// Only consulted to decide whether vector control caps the maximum speeds at the
        /// field-weakening entry speed.
        /// </summary>
        public IAxisDataForMotors AxisDataForMotors { get; }

        public MotorEnvironmentalAdjustments(ICurveBuilderFactory curveBuilderFactory, IDerater derater,
            IAxisDataForMotors axisDataForMotors)
        {
            CurveBuilderFactory = curveBuilderFactory;
            Derater = derater;
            AxisDataForMotors = axisDataForMotors;
        }

        public MotorDataAdjusted DetermineAdjustedMotorData(MotorDataForEnvironmentalAdjustments productData,
            IMotorCurveDataContent motorCurveDataContent, IMotorOrDriveSystemVoltageData voltageData,
            ControlMode? controlMode, bool isDriveSystem)
        {

            // Neither option limit is set and no DC-link voltage is given, so the without-VPM
            // speed falls back to the MaxSpeedWithoutVpmInv820V value.
            return DetermineAdjustedMotorData(productData, motorCurveDataContent, voltageData,
                new MaxValuesFromOptionsForDataAdjustments(null, null), controlMode, null, isDriveSystem);
        }

        public MotorDataAdjusted DetermineAdjustedMotorData(MotorDataForEnvironmentalAdjustments productData,
            IMotorCurveDataContent motorCurveDataContent, IMotorOrDriveSystemVoltageData voltageData, MaxValuesFromOptionsForDataAdjustments maxValuesFromOptions,
            ControlMode? controlMode, double? freqConvMaxDcLinkVoltage, bool isDriveSystem)
        {
            // Passing null for the STF curve content makes BuildMotorCurves skip the
            // supply-fluctuation curves.
            return DetermineAdjustedMotorData(productData, motorCurveDataContent, null, voltageData,
                maxValuesFromOptions, controlMode, freqConvMaxDcLinkVoltage, isDriveSystem);
        }

        public MotorDataAdjusted DetermineAdjustedMotorData(MotorDataForEnvironmentalAdjustments productData,
            IMotorCurveDataContent motorCurveDataContent, IMotorCurveDataContent motorCurveDataContentForStf,
            IMotorOrDriveSystemVoltageData voltageData, MaxValuesFromOptionsForDataAdjustments maxValuesFromOptions,
            ControlMode? controlMode, double? freqConvMaxDcLinkVoltage, bool isDriveSystem)
        {
            // sanity checks
            if (motorCurveDataContent == null)
            {
                throw new ArgumentNullException(nameof(motorCurveDataContent));
            }

            if (voltageData == null) { throw new ArgumentNullException(nameof(voltageData)); }

            // productData must be non-null with ReferenceVoltageMotor, RatedSpeed and RatedTorque
            // set, since they are read via .Value below.
            if (maxValuesFromOptions == null)
            {
                throw new ArgumentNullException(nameof(maxValuesFromOptions));
            }

            // The operational voltage drives Ku and every regular curve; the fluctuation voltage
            // is only used inside BuildMotorCurves.
            var terminalVoltage = voltageData.VoltageForOperationalDataAndCurves;

            var correctionFactorHorizontal4ContinuousCurve = Derater.GetHorizontalDeratingFactor();
            var correctionFactorVertical4ContinuousCurve = Derater.GetVerticalDeratingFactor();

            // Ku is terminal over reference voltage, capped at the main curve's MaxShiftFactor:
            // 380 / 400 gives 0.95, while 480 / 400 = 1.2 with a shift limit of 1.1 becomes 1.1.
            var voltageCorrectionFactorKu = DetermineVoltageCorrectionFactor(terminalVoltage,
                productData.ReferenceVoltageMotor.Value, motorCurveDataContent.GetMainCurveData().MaxShiftFactor.Value);
            // Rated speed scaled by Ku and the horizontal factor, e.g. 3000 × 0.95 × 1.0 = 2850;
            // it serves as a speed cap under vector control and as the position of the vertical
            // voltage-limit line for asynchronous torque motors.
            var fieldWeakeningRangeEntrySpeed =
                productData.RatedSpeed.Value * voltageCorrectionFactorKu * correctionFactorHorizontal4ContinuousCurve;

            var motorCurvesAdjusted = BuildMotorCurves(productData, motorCurveDataContent, motorCurveDataContentForStf, isDriveSystem, voltageData,
                voltageCorrectionFactorKu, freqConvMaxDcLinkVoltage, fieldWeakeningRangeEntrySpeed);

            // The torque limit comes from the catalogue value or the unadjusted max curve, capped
            // by the option limit; Ku and derating play no part in it.
            var maxTorque = DetermineMaxTorque(productData, motorCurveDataContent, maxValuesFromOptions?.MaxTorqueFromOptions);

            // Yields the with-VPM and without-VPM maximum speeds; the options' speed limit and,
            // under vector control, the field-weakening entry speed both act as caps.
            var maxSpeedWithVpmNoSpikes =
                DetermineMaxSpeedWithWithoutVpm(productData, AxisDataForMotors, maxValuesFromOptions.MaxSpeedFromOptions, controlMode,
                    freqConvMaxDcLinkVoltage, fieldWeakeningRangeEntrySpeed);

            var adjustedMotorCurrents = AdjustMotorCurrents(productData);

            // Unlike the field-weakening entry speed, this speed omits the horizontal derating
            // factor and is left unchanged for synchronous motors.
            var shiftedRatedSpeed = ShiftRatedSpeed(productData, voltageCorrectionFactorKu);

            // Rated power is computed from the derated torque at the shifted rated speed.
            var ratedTorqueAndPower = DetermineRatedTorqueAndRatedPower(productData.RatedTorque.Value, correctionFactorVertical4ContinuousCurve, shiftedRatedSpeed);

            var thermalStaticTorqueDerated = DetermineThermalStaticTorqueDerated(productData, correctionFactorVertical4ContinuousCurve);

            return new MotorDataAdjusted(maxSpeedWithVpmNoSpikes.MaxSpeedWithVpm, maxSpeedWithVpmNoSpikes.MaxSpeedWithoutVpm, maxTorque, 
                fieldWeakeningRangeEntrySpeed, adjustedMotorCurrents.AdjustedRatedCurrent,
                adjustedMotorCurrents.AdjustedMaxCurrent, adjustedMotorCurrents.EffectiveMagnetisingCurrent,
                adjustedMotorCurrents.InterpolationCurrentPoint1, adjustedMotorCurrents.InterpolationCurrentPoint2,
                ratedTorqueAndPower.ratedPowerAdjusted, ratedTorqueAndPower.ratedTorqueFromCatalogDerated,
                thermalStaticTorqueDerated, motorCurvesAdjusted);
        }

        /// <summary>
        /// Exposes the same horizontal factor that enters the field-weakening entry speed, so
        /// callers can reproduce that speed.
        /// </summary>
        public double GetCorrectionFactorHorizontal4ContinuousCurve() => Derater.GetHorizontalDeratingFactor();

        /// <summary>
        /// Builds all curves over one common speed span from 0 to the curve-extension maximum; only
        /// the SPM voltage-limit curve is left open-ended. The max curve has to be built first: the
        /// continuous curve is built up to its first falling point and clipped beneath it, and each
        /// voltage-limit curve takes its peak torque as height.
        /// </summary>
        internal MotorCurvesAdjusted BuildMotorCurves(MotorDataForEnvironmentalAdjustments productData,
            IMotorCurveDataContent motorCurveDataContent, IMotorCurveDataContent motorCurveDataContentForStf, bool isDriveSystem,
            IMotorOrDriveSystemVoltageData voltageData, double voltageCorrectionFactorKu, double? freqConvMaxDcLinkVoltage, double fieldWeakeningRangeEntrySpeed)
        {
            double maxSpeed4CurveBuilding =
                DetermineMaxSpeedForCurveExtension(productData, freqConvMaxDcLinkVoltage);

            var maxCurveAdjusted = BuildMaxCurveAdjusted(productData, motorCurveDataContent,
                voltageData.VoltageForOperationalDataAndCurves, maxSpeed4CurveBuilding);

            var continuousCurveAdjusted = BuildContinuousCurveAdjusted(productData, motorCurveDataContent, Derater,
                voltageData.VoltageForOperationalDataAndCurves, isDriveSystem, maxSpeed4CurveBuilding, maxCurveAdjusted);

            var voltageLimitCurveAdjusted = BuildVoltageLimitCurveAdjusted(productData, motorCurveDataContent,
                voltageData.VoltageForOperationalDataAndCurves, fieldWeakeningRangeEntrySpeed, maxCurveAdjusted.GetMaxY(), maxSpeed4CurveBuilding, 
                isDriveSystem);

            // Same curve but built up to double.MaxValue, so the SPM variant is not cut at the
            // curve-extension speed.
            var voltageLimitCurveAdjustedForSPM = BuildVoltageLimitCurveAdjusted(productData, motorCurveDataContent,
                voltageData.VoltageForOperationalDataAndCurves, fieldWeakeningRangeEntrySpeed, maxCurveAdjusted.GetMaxY(),
                double.MaxValue, isDriveSystem);

            ICurve2DAccessor maxCurveWithFluctuationsAdjusted = null;
            ICurve2DAccessor voltageLimitCurveWithFluctuationsAdjusted = null;

            // Fluctuation curves are produced only when the supply fluctuates and STF curve
            // content was supplied; otherwise both stay null in the result.
            if (voltageData.HasSupplyFluctuations && motorCurveDataContentForStf != null)
            {
                // Ku is recomputed for the fluctuation voltage but still capped by the shift
                // factor of the regular curve content, not the STF content.
                var voltageCorrectionFactorKuWithFluctuations = DetermineVoltageCorrectionFactor(voltageData.VoltageForCurveWithFluctuations,
                    productData.ReferenceVoltageMotor.Value, motorCurveDataContent.GetMainCurveData().MaxShiftFactor.Value);
                var fieldWeakeningRangeEntrySpeedWithFluctuations =
                    productData.RatedSpeed.Value * voltageCorrectionFactorKuWithFluctuations * Derater.GetHorizontalDeratingFactor();

                maxCurveWithFluctuationsAdjusted = BuildMaxCurveAdjusted(productData, motorCurveDataContentForStf,
                    voltageData.VoltageForCurveWithFluctuations, maxSpeed4CurveBuilding);

                // The height comes from the regular max curve's peak, not from the fluctuation max
                // curve just built.
                voltageLimitCurveWithFluctuationsAdjusted =
                    BuildVoltageLimitCurveAdjusted(productData, motorCurveDataContentForStf,
                        voltageData.VoltageForCurveWithFluctuations, fieldWeakeningRangeEntrySpeedWithFluctuations,
                        maxCurveAdjusted.GetMaxY(), maxSpeed4CurveBuilding, isDriveSystem);
            }
           
            var ratedAndMaxTorqueFromContinuousCurves = GetRatedAndMaxTorqueFromContinuousCurve(productData, voltageCorrectionFactorKu, continuousCurveAdjusted);

            // The tuple from the continuous curve is passed as Item2 (peak torque) followed by
            // Item1 (torque at rated speed).
            return new MotorCurvesAdjusted(continuousCurveAdjusted, maxCurveAdjusted,
                voltageLimitCurveAdjusted, voltageLimitCurveAdjustedForSPM, maxCurveWithFluctuationsAdjusted,
                voltageLimitCurveWithFluctuationsAdjusted, Derater.GetHorizontalDeratingFactor(), ratedAndMaxTorqueFromContinuousCurves.Item2,
                ratedAndMaxTorqueFromContinuousCurves.Item1);
        }

        /// <summary>
        /// Reads the continuous curve's torque at the shifted rated speed and its highest torque,
        /// returned as (rated, max).
        /// </summary>
        private (double, double) GetRatedAndMaxTorqueFromContinuousCurve(MotorDataForEnvironmentalAdjustments productData,
            double voltageCorrectionFactorKu, ICurve2DAccessor continuousCurve)
        {
            var shiftedRatedSpeed = ShiftRatedSpeed(productData, voltageCorrectionFactorKu);
            

            double ratedTorque;
            continuousCurve.TryGetYFromX(shiftedRatedSpeed, shiftedRatedSpeed, out ratedTorque);

            double maxTorque = continuousCurve.GetMaxY();
            return (ratedTorque, maxTorque);
        }

        /// <summary>
        /// Derates the catalogue rated torque by the vertical factor and converts it into power at
        /// the shifted rated speed; e.g. 10 × 0.9 = 9 at 3000 gives about 2.83.
        /// </summary>
        public (double ratedTorqueFromCatalogDerated, double ratedPowerAdjusted) DetermineRatedTorqueAndRatedPower(double ratedTorque, double correctionFactorVertical4ContinuousCurve, double shiftedRatedSpeed)
        {
            var ratedTorqueAdjusted = DetermineRatedTorqueFromCatalogDerated(ratedTorque, correctionFactorVertical4ContinuousCurve);
            var ratedPowerAdjusted = DetermineRatedPowerAdjusted(shiftedRatedSpeed, ratedTorqueAdjusted);

            return (ratedTorqueAdjusted, ratedPowerAdjusted);
        }

        public static double DetermineRatedPowerAdjusted(double shiftedRatedSpeed, double ratedTorqueFromCatalogDerated)
        {
            // Speed times torque divided by the fixed constant: 3000 × 10 / 9549.29658551372 ≈
            // 3.14.
            return shiftedRatedSpeed * ratedTorqueFromCatalogDerated / 9549.29658551372;
        }

        public double DetermineRatedTorqueFromCatalogDerated(double ratedTorque, double correctionFactorVertical4ContinuousCurve)
        {
            return ratedTorque * correctionFactorVertical4ContinuousCurve;
        }

        /// <summary>
        /// Only asynchronous motors get their currents rescaled; for any other technology the
        /// rated, max and interpolation currents pass through, and the magnetising current is
        /// returned as null even if product data has one.
        /// </summary>
        internal AdjustedMotorCurrents AdjustMotorCurrents(MotorDataForEnvironmentalAdjustments productData)
        {
            var currentRatedAdjusted = productData.RatedCurrent.Value;
            var currentMaxAdjusted = productData.MaxCurrent.Value;
            double? currentMagnetisingAdjusted = null;
            double? currentInterpolationPoint1Adjusted = productData.CurrentInterpolationPoint1?.Value;
            double? currentInterpolationPoint2Adjusted = productData.CurrentInterpolationPoint2?.Value;
            if (MotorTechnology.Asynchronous == productData.MotorTechnology)
            {
                var correctionFactorCurrent = 1d;
                // Without a separate reference voltage for the rated current the factor stays 1,
                // so the divisions below leave the values unchanged.
                if (productData.ReferenceVoltage4RatedCurrent != null)
                {
                    // Example: reference voltages 400 and 380 give a factor of about 1.0526, so a
                    // rated current of 10 becomes 9.5.
                    correctionFactorCurrent = DetermineCorrectionFactorForCurrentsOfAsynchMotors(productData.ReferenceVoltageMotor.Value, productData.ReferenceVoltage4RatedCurrent.Value.Value);
                }

                currentRatedAdjusted /= correctionFactorCurrent;
                currentMaxAdjusted /= correctionFactorCurrent;
                if (null != productData.MagnetisingCurrent)
                {
                    currentMagnetisingAdjusted = productData.MagnetisingCurrent.Value.Value / correctionFactorCurrent;
                }

                if (null != productData.CurrentInterpolationPoint1)
                {
                    currentInterpolationPoint1Adjusted = productData.CurrentInterpolationPoint1.Value.Value / correctionFactorCurrent;
                }

                if (null != productData.CurrentInterpolationPoint2)
                {
                    currentInterpolationPoint2Adjusted = productData.CurrentInterpolationPoint2.Value.Value / correctionFactorCurrent;
                }

                return new AdjustedMotorCurrents(currentRatedAdjusted, currentMaxAdjusted, currentMagnetisingAdjusted,
                    currentInterpolationPoint1Adjusted, currentInterpolationPoint2Adjusted);
            }
            return new AdjustedMotorCurrents(currentRatedAdjusted, currentMaxAdjusted, currentMagnetisingAdjusted,
                currentInterpolationPoint1Adjusted, currentInterpolationPoint2Adjusted);
        }

        /// <summary>
        /// Works in three steps: pick the without-VPM catalogue speed by DC-link voltage, cap both
        /// speeds by the option limit (and by the field-weakening entry speed when vector control
        /// limits speed), then copy the without-VPM speed into the with-VPM slot for motors flagged
        /// as not allowing VPM.
        /// </summary>
        internal MaxVpmSpeeds DetermineMaxSpeedWithWithoutVpm(MotorDataForEnvironmentalAdjustments productData, IAxisDataForMotors axisDataForMotors,
            SZDouble? maxSpeedFromOptions, ControlMode? controlMode, double? freqConvMaxDcLinkVoltage, double fieldWeakeningRangeEntrySpeed)
        {
            SZDouble maxSpeedWithVpm;


            var maxSpeedWithoutVpm = DetermineMaxSpeedWithoutVpmFromProductData(freqConvMaxDcLinkVoltage, productData.MaxSpeedWithoutVpmInv410V, productData.MaxSpeedWithoutVpmInv820V);
            
            if (SimpleChecks.IsSpeedLimitedDueToVectorControl(axisDataForMotors, controlMode))
            {
                maxSpeedWithVpm = DetermineMaxSpeed(productData.MaxSpeed, maxSpeedFromOptions, fieldWeakeningRangeEntrySpeed);
                // The nullable overload keeps a missing without-VPM speed null instead of turning
                // a cap into a speed.
                maxSpeedWithoutVpm = DetermineMaxSpeed(maxSpeedWithoutVpm, maxSpeedFromOptions, fieldWeakeningRangeEntrySpeed);
            }
            else
            {
                maxSpeedWithVpm = DetermineMaxSpeed(productData.MaxSpeed, maxSpeedFromOptions);
                maxSpeedWithoutVpm = DetermineMaxSpeed(maxSpeedWithoutVpm, maxSpeedFromOptions);
            }
        
            // An unknown AllowsVpm leaves the with-VPM speed as computed; only an explicit false
            // with a known without-VPM speed replaces it.
            if (productData.AllowsVpm != null)
            {
                var allowsVpm = productData.AllowsVpm.Value;
                if (!allowsVpm && maxSpeedWithoutVpm != null)
                { 
                    maxSpeedWithVpm = maxSpeedWithoutVpm.Value;
                }
            }

            return new MaxVpmSpeeds(maxSpeedWithVpm, maxSpeedWithoutVpm);
        }

        /// <summary>
        /// Only values above maxShiftFactor are clamped; a Ku below 1 passes unchanged, so there is
        /// no lower bound.
        /// </summary>
        public static double DetermineVoltageCorrectionFactor(double terminalVoltage, double referenceVoltage, double maxShiftFactor)
        {
            var voltageCorrectionFactorKu = terminalVoltage / referenceVoltage;

            if (Compare.Double.IsGreater(voltageCorrectionFactorKu, maxShiftFactor))
            {
                voltageCorrectionFactorKu = maxShiftFactor;
            }
            return voltageCorrectionFactorKu;
        }

        /// <summary>
        /// Ratio of the motor reference voltage to the voltage the rated current refers to;
        /// AdjustMotorCurrents divides currents by it.
        /// </summary>
        public double DetermineCorrectionFactorForCurrentsOfAsynchMotors(double referenceVoltageMotor, double referenceVoltageForRatedCurrent)
        {
            return referenceVoltageMotor / referenceVoltageForRatedCurrent;
        }
        
        /// <summary>
        /// A null product speed yields null without looking at the limits; otherwise the
        /// non-nullable overload does the work.
        /// </summary>
        public static SZDouble? DetermineMaxSpeed(SZDouble? maxSpeedFromProductData, SZDouble? maxSpeedFromOptions = default, double? externalSpeedLimit = null)
        {
            if (maxSpeedFromProductData.HasValue)
            {
                return DetermineMaxSpeed(maxSpeedFromProductData.Value, maxSpeedFromOptions, externalSpeedLimit);
            }

            return null;

        }

        /// <summary>
        /// Returns the smallest of the product speed, the option limit and the external limit,
        /// skipping null limits; ties go to the limit. Example: 6000 with options 5000 and external
        /// 4500 gives 4500; with no limits 6000 comes back unchanged.
        /// </summary>
        public static SZDouble DetermineMaxSpeed(SZDouble maxSpeedFromProductData, SZDouble? maxSpeedFromOptions = default(SZDouble?), double? externalSpeedLimit = default(double?))
        {
            var maxSpeed = maxSpeedFromProductData;

            if (maxSpeedFromOptions != null)
            {
                if (Compare.Double.IsGreaterOrEqual(maxSpeed.Value, maxSpeedFromOptions.Value.Value))
                {
                    maxSpeed = maxSpeedFromOptions.Value;
                }
            }

            if (externalSpeedLimit != null)
            {
                if (Compare.Double.IsGreaterOrEqual(maxSpeed.Value, externalSpeedLimit.Value))
                {
                    // The external limit is a plain double, so it is wrapped in a new SZDouble.
                    maxSpeed = new SZDouble(externalSpeedLimit.Value);
                }

            }

            return maxSpeed;
        }
        
        /// <summary>
        /// The 410 value is chosen only when the DC-link voltage is given and equal to 410 under
        /// Compare.Double; null or any other voltage selects the 820V value.
        /// </summary>
        public SZDouble? DetermineMaxSpeedWithoutVpmFromProductData(double? freqConvMaxDcLinkVoltage, SZDouble? maxSpeedFromProductData410V, SZDouble? maxSpeedFromProductData820V)
        {
            if (freqConvMaxDcLinkVoltage == null ||
                !Compare.Double.IsEqual(410, freqConvMaxDcLinkVoltage))
                return maxSpeedFromProductData820V;

            return maxSpeedFromProductData410V;
        }

        /// <summary>
        /// Combines the brake and option speed limits into the lower of the two, or whichever one
        /// is present, or null when both are missing.
        /// </summary>
        public SZDouble? DetermineMaxSpeedFromOptions(SZDouble? maxSpeedFromMechanicalBrake, SZDouble? maxSpeedFromOptions)
        {
            if (maxSpeedFromMechanicalBrake != null && maxSpeedFromOptions != null)
            {
                return new SZDouble(Math.Min(maxSpeedFromMechanicalBrake.Value.Value, maxSpeedFromOptions.Value.Value));
            }

            if (maxSpeedFromMechanicalBrake != null)
            {
                return maxSpeedFromMechanicalBrake;
            }

            return maxSpeedFromOptions;
        }

        /// <summary>
        /// Sets the upper end of curve building: synchronous motors whose AllowsVpm is false or
        /// unknown use the without-VPM catalogue speed when one exists; all other cases, including
        /// a missing without-VPM speed, fall back to MaxSpeed. Option limits are not applied here.
        /// </summary>
        public double DetermineMaxSpeedForCurveExtension(MotorDataForEnvironmentalAdjustments productData, double? freqConvMaxDcLinkVoltage)
        {
            if (productData.MotorTechnology == MotorTechnology.Synchron)
            {
                if (productData.AllowsVpm == null || productData.AllowsVpm.Value == false)
                {
                    var maxSpeedWithoutVpmFromProductData = DetermineMaxSpeedWithoutVpmFromProductData(freqConvMaxDcLinkVoltage, productData
                        .MaxSpeedWithoutVpmInv410V, productData.MaxSpeedWithoutVpmInv820V);

                    if (maxSpeedWithoutVpmFromProductData != null)
                    {
                        return maxSpeedWithoutVpmFromProductData.Value.Value;
                    }
                }
            }

            return productData.MaxSpeed.Value;
        }

        /// <summary>
        /// Builds an unadjusted max curve up to the catalogue MaxSpeed; its peak is only used if
        /// the catalogue torque is missing.
        /// </summary>
        public SZDouble? DetermineMaxTorque(MotorDataForEnvironmentalAdjustments productData, IMotorCurveDataContent motorCurveDataContent, SZDouble? maxTorqueFromOptions)
        {
            var maxCurve = BuildMaxCurveUnadjusted(productData, motorCurveDataContent, productData.MaxSpeed.Value);
            return DetermineMaxTorque(maxCurve, productData.MaxTorque, maxTorqueFromOptions);
        }

        /// <summary>
        /// The catalogue torque wins over the curve peak, and the option limit then caps it, with
        /// ties going to the option. Example: no catalogue value, curve peak 20 and option 15 give
        /// 15. With a null option the first value is returned, and it is null if the curve is null
        /// too.
        /// </summary>
        public SZDouble? DetermineMaxTorque(ICurve2DAccessor maxCurve, SZDouble? maxTorqueFromProductData, SZDouble? maxTorqueFromOptions)
        {
            var maxTorque = maxTorqueFromProductData;

            if (maxTorque == null && maxCurve != null)
            {
                maxTorque = new SZDouble(maxCurve.GetMaxY());
            }

            if (maxTorqueFromOptions == null) return maxTorque;

            // A missing torque is replaced by the option limit outright.
            if (maxTorque == null || Compare.Double.IsGreaterOrEqual(maxTorque.Value, maxTorqueFromOptions.Value))
            {
                maxTorque = maxTorqueFromOptions;
            }


            return maxTorque;
        }

        /// <summary>
        /// The continuous curve is built from 0 to maxSpeed, with the max curve's first falling
        /// point and the derater handed to the builder, then clipped so that it never lies above
        /// the max curve.
        /// </summary>
        public ICurve2DAccessor BuildContinuousCurveAdjusted(MotorDataForEnvironmentalAdjustments productData,
            IMotorCurveDataContent motorCurveDataContent,
            IDerater derater, double terminalVoltage, bool isDriveSystem, double maxSpeed, ICurve2DAccessor maxCurve)
        {
            var curveBuilder = CurveBuilderFactory.Create4Continuous(motorCurveDataContent, productData.MotorTechnology,
                productData.HasInterpolationCurve, terminalVoltage);

            var continuousCurveAdjusted = LimitContinuousCurveToMaxCurve(curveBuilder.Build(0, maxSpeed, maxCurve.GetFirstFallingPointX(), derater), maxCurve);
            
            return continuousCurveAdjusted;
        }
        /// <summary>
        /// If either curve is null, the continuous curve is returned as is, without clipping.
        /// </summary>
        internal static ICurve2DAccessor LimitContinuousCurveToMaxCurve(ICurve2DAccessor continuousCurve, ICurve2DAccessor maxCurve)
        {
            if (continuousCurve == null || maxCurve == null)
            {
                return continuousCurve;

            }

            return continuousCurve.LimitYToOtherCurve(maxCurve);
        }

        /// <summary>
        /// Uses SimpleCurveBuilder directly instead of the factory, so terminal voltage, motor
        /// technology and the interpolation flag play no part.
        /// </summary>
        public ICurve2DAccessor BuildMaxCurveUnadjusted(MotorDataForEnvironmentalAdjustments productData,
            IMotorCurveDataContent motorCurveDataContent, double maxSpeed)
        {
            var builder = new SimpleCurveBuilder(CurveBuilderInputData.Create4Max(motorCurveDataContent));
            return builder.CreateMaxMotorCurve(0, maxSpeed);
        }

        /// <summary>
        /// Builds the max curve for the given terminal voltage through the factory, from speed 0 to
        /// maxSpeed.
        /// </summary>
        public ICurve2DAccessor BuildMaxCurveAdjusted(MotorDataForEnvironmentalAdjustments productData,
            IMotorCurveDataContent motorCurveDataContent,
            double terminalVoltage, double maxSpeed)
        {
            var curveBuilder = CurveBuilderFactory.Create4Max(motorCurveDataContent, productData.MotorTechnology, productData.HasInterpolationCurve, 
                terminalVoltage);
           
            return curveBuilder.Build(0, maxSpeed);
        }

        /// <summary>
        /// Asynchronous torque motors (built-in or complete) get a vertical line at
        /// ratedSpeedAdjusted running from maxTorque down to 0 instead of a built curve, so
        /// maxSpeed and terminal voltage do not matter for them. All other motors get a
        /// factory-built curve from 0 to maxSpeed.
        /// </summary>
        public ICurve2DAccessor BuildVoltageLimitCurveAdjusted(MotorDataForEnvironmentalAdjustments productData,
            IMotorCurveDataContent motorCurveDataContent,
            double terminalVoltage, double ratedSpeedAdjusted, double maxTorque, double maxSpeed, bool isDriveSystem)
        {
            if (productData.MotorTechnology == MotorTechnology.Asynchronous && 
                (productData.Type == Motor.DomainModel.Enums.Type.TorqueBuiltIn || productData.Type == Motor.DomainModel.Enums.Type.TorqueComplete))
            {
                var verticalLine = new Curve2D();
                verticalLine.AddPoint(ratedSpeedAdjusted, maxTorque);
                verticalLine.AddPoint(ratedSpeedAdjusted, 0);
                return verticalLine;
            }

            var curveBuilder = CurveBuilderFactory.Create4VoltageLimit(motorCurveDataContent,
                productData.MotorTechnology,productData.HasInterpolationCurve, terminalVoltage, isDriveSystem);
            return curveBuilder.Build(0, maxSpeed);
        }

        /// <summary>
        /// Synchronous motors keep the catalogue rated speed; all others are scaled by Ku, e.g.
        /// 1500 × 0.95 = 1425.
        /// </summary>
        private static double ShiftRatedSpeed(MotorDataForEnvironmentalAdjustments productData, double voltageCorrectionFactorKu)
        {
            var ratedSpeedAdjusted = productData.RatedSpeed.Value;
            if (MotorTechnology.Synchron != productData.MotorTechnology)
            {
                ratedSpeedAdjusted *= voltageCorrectionFactorKu;
            }
            return ratedSpeedAdjusted;
        }

        /// <summary>
        /// A missing thermal static torque stays null through the lifted multiplication; otherwise
        /// it is scaled by the vertical factor.
        /// </summary>
        private static double? DetermineThermalStaticTorqueDerated(MotorDataForEnvironmentalAdjustments productData,
            double correctionFactorVertical4ContinuousCurve)
        {
            var thermalStaticTorque = productData.ThermalStaticTorque;
            return thermalStaticTorque?.Value * correctionFactorVertical4ContinuousCurve;
        }

        /// <summary>
        /// Carries the rescaled currents from AdjustMotorCurrents into the MotorDataAdjusted
        /// constructor.
        /// </summary>
        internal struct AdjustedMotorCurrents
        {
            public double AdjustedRatedCurrent { get; }
            public double AdjustedMaxCurrent { get; }
            public double? EffectiveMagnetisingCurrent { get; }
            public double? InterpolationCurrentPoint1 { get; }
            public double? InterpolationCurrentPoint2 { get; }

            public AdjustedMotorCurrents(double adjustedRatedCurrent, double adjustedMaxCurrent,
                double? effectiveMagnetisingCurrent, double? interpolationCurrentPoint1, double? interpolationCurrentPoint2)
            {
                AdjustedRatedCurrent = adjustedRatedCurrent;
                AdjustedMaxCurrent = adjustedMaxCurrent;
                EffectiveMagnetisingCurrent = effectiveMagnetisingCurrent;
                InterpolationCurrentPoint1 = interpolationCurrentPoint1;
                InterpolationCurrentPoint2 = interpolationCurrentPoint2;
            }
        }

        /// <summary>
        /// The with-VPM speed is never null, while the without-VPM speed stays null when product
        /// data lacks it.
        /// </summary>
        internal struct MaxVpmSpeeds
        {
            public MaxVpmSpeeds(SZDouble maxSpeedWithVpm, SZDouble? maxSpeedWithoutVpm)
            {
                MaxSpeedWithVpm = maxSpeedWithVpm;
                MaxSpeedWithoutVpm = maxSpeedWithoutVpm;
            }

            public SZDouble MaxSpeedWithVpm { get; }
            public SZDouble? MaxSpeedWithoutVpm { get; }
        }
        
    }



}
