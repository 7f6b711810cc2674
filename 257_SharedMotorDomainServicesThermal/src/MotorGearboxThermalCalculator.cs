/*
 * Builds the max curve, the S1 torque curve and a single S1 torque at one chosen speed for a motor
 * driven through a gearbox. Each public method creates speed points and turns the speed-dependent
 * losses into loss torques. It then wires current, voltage, gearbox-loss and winding-temperature
 * helpers into a curve calculator. The S1 methods also assemble a thermal model, solve a stall
 * current and starting temperatures, and seed a temperature handler with them. The class holds
 * only readonly fields set in the constructor, so its methods need no call order. Speeds are
 * worked in 1/s and returned per minute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Motor.DomainServices.ThermalModel.Common;
using Shared.Motor.DomainServices.ThermalModel.CurrentOperations;
using Shared.Motor.DomainServices.ThermalModel.GearboxDataStructures;
using Shared.Motor.DomainServices.ThermalModel.GearboxLossCalculation;
using Shared.Motor.DomainServices.ThermalModel.MaxCurveCalculation;
using Shared.Motor.DomainServices.ThermalModel.MotorDataStructures;
using Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation;
using Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation.Comparer4S1;
using Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation.ThermalModel;
using Shared.Motor.DomainServices.ThermalModel.ThermalConductanceCalculation;
using Shared.Motor.DomainServices.ThermalModel.TorqueLossCalculation;
using MathNet.Numerics.Interpolation;

namespace Shared.Motor.DomainServices.ThermalModel
{
    /// <summary>
    /// Every helper is rebuilt inside each call, so a result depends only on the four constructor
    /// values and the data objects they reference.
    /// </summary>
    public class MotorGearboxThermalCalculator
    {
        /// <summary>
        /// Count handed to SpeedPointsFactory.CreateSpeedPoints by all three curve methods; how
        /// many points come back in total is decided by the factory and its flag.
        /// </summary>
        private const int NumberSpeedPointsUpToRatedSpeed = 25;

        private readonly ThermalMotorData _thermalMotorData;
        private readonly GearboxData _gearboxData;
        /// <summary>
        /// Read by the S1 paths for the conductance calculator, the thermal matrix and the starting
        /// temperatures; CalculateMaxCurve does not use it.
        /// </summary>
        private readonly double _ambientTemperature;
        /// <summary>
        /// Read only to derive torqueCurrentLowerLimit as this value divided by √3, e.g. 400 gives
        /// about 230.9.
        /// </summary>
        private readonly double _terminalVoltage;

        /// <summary>
        /// No argument is checked here; null motor or gearbox data surfaces only when a calculation
        /// dereferences it.
        /// </summary>
        public MotorGearboxThermalCalculator(
            ThermalMotorData thermalMotorData,
            GearboxData gearboxData,
            double ambientTemperature,
            double terminalVoltage
            )
        {
            _thermalMotorData = thermalMotorData;
            _gearboxData = gearboxData;
            _ambientTemperature = ambientTemperature;
            _terminalVoltage = terminalVoltage;
        }

        /// <summary>
        /// Returns per-minute speeds paired with the torques from MaxCurveCalculator. The speed
        /// list keeps every factory point, so the two lengths match only if the calculator returns
        /// one torque per speed.
        /// </summary>
        public (List<double> speedPoints, List<double> torquePoints) CalculateMaxCurve()
        {
            double torqueCurrentLowerLimit = _terminalVoltage / Math.Sqrt(3);

            var speedPointsFactory = new SpeedPointsFactory(_thermalMotorData.ProductData.RatedSpeed, _thermalMotorData.ProductData.MaxSpeed, _gearboxData.MaxSpeed, _gearboxData.MaxSpeedSeal);
            // The flag is false here and true in both S1 paths, so the grids of the two curves are
            // built differently by the factory.
            var speedPointsUpToRatedSpeed = speedPointsFactory.CreateSpeedPoints(NumberSpeedPointsUpToRatedSpeed, false);

            var torqueLossCalc = new TorqueLossCalculatorSpeedDependent(
            _thermalMotorData.ThermicData.PowerLossCoefficients.SpeedLinear,
            _thermalMotorData.ThermicData.PowerLossCoefficients.SpeedQuadratic);

            // One loss torque per speed point; element 0 also sets the zero-speed offset of the
            // current interpolator built below.
            var torqueLosses = torqueLossCalc.CalculateTorqueLoss(speedPointsUpToRatedSpeed);


            var currentHandler = new CurrentHandler(
                _thermalMotorData.ProductData.ShortCircuitCurrent,
                _thermalMotorData.ProductData.StallCurrent,
                _thermalMotorData.ProductData.MaxCurrent,
                _thermalMotorData.ProductData.Inductance,
                _thermalMotorData.ProductData.InductanceAtImax,
                _thermalMotorData.ProductData.InductanceAtIk
            );

            var voltageCalculator = new VoltageCalculator(
                _thermalMotorData.ProductData.StrandResistanceCold,
                _thermalMotorData.ProductData.PolePairs,
                _thermalMotorData.ProductData.TorqueConstantAtI0,
                _thermalMotorData.ProductData.VoltageConstant,
                _thermalMotorData.ProductData.IsRotorCold,
                false
            );

            var currentSplitter = new CurrentSplitter(currentHandler, voltageCalculator);

            var currentInterpolator = CreateCurrentInterpolator(torqueLosses);

            var gearboxLossCalc = new GearboxLossCalculator(
                _gearboxData.Ratio,
                _gearboxData.MaxTorqueM2Continuous,
                _gearboxData.Stages,
                _gearboxData.LossCoefficientData);

            // Output-side torque at MaxCurrent. With no losses the interpolator returns exactly
            // TorqueConstantAtIMax at that node, so this is that constant × MaxCurrent × ratio ×
            // 1.1. MaxT1Calculator receives it together with the gearbox MaxTorqueM2.
            var torqueAtInitialStallCurrent = CalculateInitialTorqueM2(_thermalMotorData.ProductData.MaxCurrent);

            var maxT1Calculator = new MaxT1Calculator(
                _gearboxData.Ratio,
                torqueAtInitialStallCurrent,
                _gearboxData.MaxTorqueM2,
                gearboxLossCalc
            );

            var maxCurrentCalculator = new MaxCurrentAtSpeedPointCalculator(
                _thermalMotorData.ProductData.MaxCurrent,
                maxT1Calculator,
                currentInterpolator
            );

            var windingConstraint = new WindingTempCalculator(_thermalMotorData.ProductData.WindingTempCurve);

            // Winding temperatures over the same speed points with the false flag, handed to
            // MaxCurveCalculator as a per-speed list.
            var windingConstraint_speedPoints = windingConstraint.CalculateWindingTemp(speedPointsUpToRatedSpeed, _thermalMotorData.ProductData.IsWindingCold, false);

            var maxCurveCalculator = new MaxCurveCalculator(
                _thermalMotorData.ProductData.MaxCurrent,
                torqueCurrentLowerLimit,
                currentSplitter,
                currentInterpolator,
                maxCurrentCalculator,
                gearboxLossCalc,
                torqueLosses,
                windingConstraint_speedPoints);

            var torquePoints = maxCurveCalculator.CalculateMaxCurve(speedPointsUpToRatedSpeed);

            // Converts 1/s to per minute, e.g. 50 becomes 3000; the torque list is returned
            // unchanged.
            var speedPointsPerMinute = new List<double>(speedPointsUpToRatedSpeed.Count);
            foreach (double speedPoint in speedPointsUpToRatedSpeed)
            {
                speedPointsPerMinute.Add(speedPoint * 60);
            }

            return (speedPointsPerMinute, torquePoints);
        }

        /// <summary>
        /// Computes the S1 curve on the true-flag speed grid and returns only as many per-minute
        /// speeds as the calculator produced torques.
        /// </summary>
        public (List<double> speedPoints, List<double> torquePoints) CalculateS1Curve()
        {
            double torqueCurrentLowerLimit = _terminalVoltage / Math.Sqrt(3);

            var speedPointFactory = new SpeedPointsFactory(_thermalMotorData.ProductData.RatedSpeed, _thermalMotorData.ProductData.MaxSpeed, _gearboxData.MaxSpeed, _gearboxData.MaxSpeedSeal);
            var speedPoints = speedPointFactory.CreateSpeedPoints(NumberSpeedPointsUpToRatedSpeed, true);

            var torqueLossCalculator = new TorqueLossCalculatorSpeedDependent(
               _thermalMotorData.ThermicData.PowerLossCoefficients.SpeedLinear,
               _thermalMotorData.ThermicData.PowerLossCoefficients.SpeedQuadratic);

            var torqueLosses = torqueLossCalculator.CalculateTorqueLoss(speedPoints);

            var currentHandler = new CurrentHandler(
               _thermalMotorData.ProductData.ShortCircuitCurrent,
               _thermalMotorData.ProductData.StallCurrent,
               _thermalMotorData.ProductData.MaxCurrent,
               _thermalMotorData.ProductData.Inductance,
               _thermalMotorData.ProductData.InductanceAtImax,
               _thermalMotorData.ProductData.InductanceAtIk
            );

            var voltageCalculator = new VoltageCalculator(
                _thermalMotorData.ProductData.StrandResistanceCold,
                _thermalMotorData.ProductData.PolePairs,
                _thermalMotorData.ProductData.TorqueConstantAtI0,
                _thermalMotorData.ProductData.VoltageConstant,
                _thermalMotorData.ProductData.IsRotorCold,
                true
            );

            var currentSplitter = new CurrentSplitter(currentHandler, voltageCalculator);

            var currentInterpolator = CreateCurrentInterpolator(torqueLosses);

            var thermalConductanceCalculator = new ThermalConductanceCalculator(
                _thermalMotorData.ThermicData.Surface,
                _gearboxData.Surface,
                _thermalMotorData.ThermicData.EmissionCoefficient,
                _gearboxData.EmissionCoefficient,
                _ambientTemperature,
                _thermalMotorData.ThermicData.CorrFactorAlphaK
            );

            var thermalMatrixProvider = new ThermalMatrixProvider(
                _thermalMotorData.ThermicData.ThermalConductanceData,
                _gearboxData.ThermalConductanceData,
                _ambientTemperature
            );

            var thermalModelCalculator = new ThermalModelCalculator(
                thermalConductanceCalculator,
                thermalMatrixProvider,
                _thermalMotorData.ProductData.StrandResistanceCold
            );

            (double initialFeStatorTemp, double initialGearboxTemp) = S1TempHandler.GetInitialTemperatures(_ambientTemperature);

            var stallCurrentCalc = new StallCurrentCalculator(thermalModelCalculator, _thermalMotorData.ProductData.StallCurrent);

            var windingTempCalculator = new WindingTempCalculator(_thermalMotorData.ProductData.WindingTempCurve);

            var windingTemp = windingTempCalculator.CalculateWindingTemp(speedPoints, _thermalMotorData.ProductData.IsWindingCold, true);
            // Stall current and the stator-iron and gearbox temperatures are solved once, from the
            // ambient-based start values and the winding temperature at the first speed point; an
            // empty speed list would fail at windingTemp[0].
            var temperatures = stallCurrentCalc.CalculateStallCurrent(initialFeStatorTemp, initialGearboxTemp, windingTemp[0]);
            var feStatorTemp = temperatures.temperatures.TemperatureFeStator;
            var gearboxTemp = temperatures.temperatures.TemperatureGearbox;

            // Gearbox temperature is checked against the gearbox MaxAllowedTemp and current
            // against the product StallCurrent; the housing and winding comparers take no limits
            // here.
            var gearboxComparer = new GearboxTempComparer(_gearboxData.MaxAllowedTemp);
            var housingComparer = new HousingTempComparer();
            var windingComparer = new WindingTempComparer();
            var currentComparer = new CurrentComparer(_thermalMotorData.ProductData.StallCurrent);

            // The handler is seeded with the temperatures solved at stall, not with the
            // ambient-based start values.
            var temphandler = new S1TempHandler(
               _ambientTemperature,
               feStatorTemp,
               gearboxTemp,
               windingTemp[0],
               housingComparer,
               gearboxComparer,
               windingComparer,
               currentComparer
            );

            var gearboxLossCalculator = new GearboxLossCalculator(_gearboxData.Ratio, _gearboxData.MaxTorqueM2Continuous, _gearboxData.Stages, _gearboxData.LossCoefficientData);

            var torqueLossCalculatorLd = new TorqueLossCalculatorLoadDependent(_thermalMotorData.ThermicData.PowerLossCoefficients);

            // stallCurrent is the value solved by StallCurrentCalculator, not
            // ProductData.StallCurrent, which the interpolator, current handler and current
            // comparer take instead.
            var s1CurveCalc = new S1CurveCalculator(
                torqueCurrentLowerLimit,
                stallCurrent: temperatures.stallCurrent,
                s1TempHandler: temphandler,
                currentSplitter: currentSplitter,
                currentInterpolator: currentInterpolator,
                thermalModelCalculator: thermalModelCalculator,
                gearboxLossCalculator: gearboxLossCalculator,
                torqueLossCalculatorLoadDependent: torqueLossCalculatorLd,
                noLoadTorqueLosses: torqueLosses,
                windingTemps: windingTemp
                );

            var torquePoints = s1CurveCalc.CalculateS1Curve(speedPoints);

            // The calculator can stop early, so surplus speeds are cut to pair each torque with
            // its speed: 30 speeds and 22 torques remove 8 from index 22. More torques than speeds
            // would give a negative count, and RemoveRange throws.
            int countToRemove = speedPoints.Count - torquePoints.Count;
            speedPoints.RemoveRange(torquePoints.Count, countToRemove);

            var speedPointsPerMinute = new List<double>(speedPoints.Count);

            foreach (var speedPoint in speedPoints)
            {
                speedPointsPerMinute.Add(speedPoint * 60);
            }

            return (speedPointsPerMinute, torquePoints);
        }

        /// <summary>
        /// Returns the S1 torque at position index of the true-flag speed grid, running the curve
        /// on three points instead of the whole grid; index outside the grid makes the list indexer
        /// throw.
        /// </summary>
        public double CalculateS1PointAtIndex(int index)
        {
            double torqueCurrentLowerLimit = _terminalVoltage / Math.Sqrt(3);

            var speedPointFactory = new SpeedPointsFactory(_thermalMotorData.ProductData.RatedSpeed, _thermalMotorData.ProductData.MaxSpeed, _gearboxData.MaxSpeed, _gearboxData.MaxSpeedSeal);
            var speedPointsUpToRatedSpeed = speedPointFactory.CreateSpeedPoints(NumberSpeedPointsUpToRatedSpeed, true);

            // Keeping the first point means torqueLosses[0], which sets the interpolator offset,
            // and windingTemp[0], which seeds the stall solve, are taken at the same speed as in
            // CalculateS1Curve. The requested point sits at position 1, and the grid's last point
            // closes the list. With index 0 the first speed appears twice.
            var speedPoints = new List<double>
            {
                speedPointsUpToRatedSpeed[0],
                speedPointsUpToRatedSpeed[index],
                speedPointsUpToRatedSpeed[speedPointsUpToRatedSpeed.Count - 1]
            };


            var torqueLossCalculator = new TorqueLossCalculatorSpeedDependent(
               _thermalMotorData.ThermicData.PowerLossCoefficients.SpeedLinear,
               _thermalMotorData.ThermicData.PowerLossCoefficients.SpeedQuadratic);

            var torqueLosses = torqueLossCalculator.CalculateTorqueLoss(speedPoints);

            var currentHandler = new CurrentHandler(
               _thermalMotorData.ProductData.ShortCircuitCurrent,
               _thermalMotorData.ProductData.StallCurrent,
               _thermalMotorData.ProductData.MaxCurrent,
               _thermalMotorData.ProductData.Inductance,
               _thermalMotorData.ProductData.InductanceAtImax,
               _thermalMotorData.ProductData.InductanceAtIk
            );

            var voltageCalculator = new VoltageCalculator(
                _thermalMotorData.ProductData.StrandResistanceCold,
                _thermalMotorData.ProductData.PolePairs,
                _thermalMotorData.ProductData.TorqueConstantAtI0,
                _thermalMotorData.ProductData.VoltageConstant,
                _thermalMotorData.ProductData.IsRotorCold,
                true
            );

            var currentSplitter = new CurrentSplitter(currentHandler, voltageCalculator);

            var currentInterpolator = CreateCurrentInterpolator(torqueLosses);

            var thermalConductanceCalculator = new ThermalConductanceCalculator(
                _thermalMotorData.ThermicData.Surface,
                _gearboxData.Surface,
                _thermalMotorData.ThermicData.EmissionCoefficient,
                _gearboxData.EmissionCoefficient,
                _ambientTemperature,
                _thermalMotorData.ThermicData.CorrFactorAlphaK
            );

            var thermalMatrixProvider = new ThermalMatrixProvider(
                _thermalMotorData.ThermicData.ThermalConductanceData,
                _gearboxData.ThermalConductanceData,
                _ambientTemperature
            );

            var thermalModelCalculator = new ThermalModelCalculator(
                thermalConductanceCalculator,
                thermalMatrixProvider,
                _thermalMotorData.ProductData.StrandResistanceCold
            );

            (double initialFeStatorTemp, double initialGearboxTemp) = S1TempHandler.GetInitialTemperatures(_ambientTemperature);

            var stallCurrentCalc = new StallCurrentCalculator(thermalModelCalculator, _thermalMotorData.ProductData.StallCurrent);

            var windingTempCalculator = new WindingTempCalculator(_thermalMotorData.ProductData.WindingTempCurve);

            var windingTemp = windingTempCalculator.CalculateWindingTemp(speedPoints, _thermalMotorData.ProductData.IsWindingCold, true);
            var temperatures = stallCurrentCalc.CalculateStallCurrent(initialFeStatorTemp, initialGearboxTemp, windingTemp[0]);
            var feStatorTemp = temperatures.temperatures.TemperatureFeStator;
            var gearboxTemp = temperatures.temperatures.TemperatureGearbox;

            var gearboxComparer = new GearboxTempComparer(_gearboxData.MaxAllowedTemp);
            var housingComparer = new HousingTempComparer();
            var windingComparer = new WindingTempComparer();
            var currentComparer = new CurrentComparer(_thermalMotorData.ProductData.StallCurrent);

            var temphandler = new S1TempHandler(
               _ambientTemperature,
               feStatorTemp,
               gearboxTemp,
               windingTemp[0],
               housingComparer,
               gearboxComparer,
               windingComparer,
               currentComparer
            );

            var gearboxLossCalculator = new GearboxLossCalculator(_gearboxData.Ratio, _gearboxData.MaxTorqueM2Continuous, _gearboxData.Stages, _gearboxData.LossCoefficientData);

            var torqueLossCalculatorLd = new TorqueLossCalculatorLoadDependent(_thermalMotorData.ThermicData.PowerLossCoefficients);

            var s1CurveCalc = new S1CurveCalculator(
                torqueCurrentLowerLimit,
                stallCurrent: temperatures.stallCurrent,
                s1TempHandler: temphandler,
                currentSplitter: currentSplitter,
                currentInterpolator: currentInterpolator,
                thermalModelCalculator: thermalModelCalculator,
                gearboxLossCalculator: gearboxLossCalculator,
                torqueLossCalculatorLoadDependent: torqueLossCalculatorLd,
                noLoadTorqueLosses: torqueLosses,
                windingTemps: windingTemp
                );

            var torquePoints = s1CurveCalc.CalculateS1Curve(speedPoints);

            // Fewer than two torques means the calculation ended at the first point or earlier, so
            // no value exists for the requested speed.
            if (torquePoints.Count < 2)
            {
                throw new InvalidOperationException("The continuous-duty calculation stopped before the requested speed point.");
            }

            // Position 1 holds the requested speed; the torque for the grid's last point is
            // discarded.
            return torquePoints[1];
        }

        /// <summary>
        /// Piecewise-linear torque constant over current. It is flat at TorqueConstantAtI0 from 0
        /// to StallCurrent, then runs linearly to TorqueConstantAtIMax plus the first loss torque
        /// spread over MaxCurrent. Example: constants 0.5 and 0.4, offset 0.02, StallCurrent 4 and
        /// MaxCurrent 10 give 0.402 at 10 and 0.451 at 7.
        /// </summary>
        public LinearSpline CreateCurrentInterpolator(IReadOnlyList<double> torqueLosses)
        {

            // Loss torque at the first speed point. An empty list, as passed by
            // CalculateInitialTorqueM2, leaves the last node at plain TorqueConstantAtIMax.
            double zeroSpeedOffset = torqueLosses.Any() ? torqueLosses[0] : 0;

            double[] currentValues =
            {
                0, _thermalMotorData.ProductData.StallCurrent, _thermalMotorData.ProductData.MaxCurrent
            };

            // Adding offset / MaxCurrent makes constant × MaxCurrent grow by exactly the offset
            // torque, e.g. 0.402 × 10 = 4.0 + 0.02.
            double[] torqueConstantValues =
            {
                _thermalMotorData.ProductData.TorqueConstantAtI0,
                _thermalMotorData.ProductData.TorqueConstantAtI0,
                _thermalMotorData.ProductData.TorqueConstantAtIMax + zeroSpeedOffset / _thermalMotorData.ProductData.MaxCurrent
            };

            return LinearSpline.Interpolate(currentValues, torqueConstantValues);
        }

        /// <summary>
        /// Turns a current into gearbox output torque as the torque constant at that current
        /// (without loss offset) × current × ratio × 1.1. Example: current 10 at constant 0.4 gives
        /// 4, ratio 5 gives 20, and the factor gives 22.
        /// </summary>
        public double CalculateInitialTorqueM2(double current)
        {
            double currentIK = CreateCurrentInterpolator(new List<double>()).Interpolate(current);
            
            double testTorqueM1 = currentIK * current;

            return testTorqueM1 * _gearboxData.Ratio * 1.1;
        }
    }
}
