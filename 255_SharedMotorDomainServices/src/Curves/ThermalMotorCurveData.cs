/*
 * Produces thermal-model curve data for a motor and gearbox combination. The main curve request
 * converts the product records through ThermalModelHelper, scales the terminal voltage by a factor
 * chosen by phase count, and runs MotorGearboxThermalCalculator for an S1 curve and a max curve.
 * Both curves are then wrapped together with the motor's main voltage limit curve. The secondary
 * and peak curve members return null, false and an empty list, and the class holds only constants.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainServices.ThermalModel;
using Shared.Motor.DomainServices.ThermalModel.GearboxDataStructures;
using Shared.Motor.DomainServices.ThermalModel.MotorDataStructures;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Motor.DomainServices.Curves
{

    /// <summary>
    /// Curve data based on the thermal motor and gearbox model
    /// </summary>
    /// <seealso cref="Shared.Motor.DomainModel.Curves.IThermalMotorCurveData" />
    public class ThermalMotorCurveData : IThermalMotorCurveData
    {
        /// <summary>
        /// Scales the terminal voltage before the calculator runs; for 3-phase supply, 400 V
        /// becomes 390.4 V.
        /// </summary>
        private const double Factor4ThermalModelVoltage3Ac = 0.976;
        /// <summary>
        /// The 1-phase factor turns 230 V into 219.65 V.
        /// </summary>
        private const double Factor4ThermalModelVoltage1Ac = 0.955;

        /// <summary>
        /// Each call rebuilds all inputs and recalculates both curves, since nothing is cached.
        /// </summary>
        public CurveData GetMainCurveData(ThermalMotorCurveDataInput input)
        {
            return CreateMainCurveData(input);
        }

        /// <summary>
        /// Die 1. Version der Thermischen Kennlinie gibt keine zuaetzliche Kennlinie
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        
        public CurveData GetSecondaryCurveData(ThermalMotorCurveDataInput input)
        {
            // Callers receive null here, which matches HasSecondaryCurveData returning false.
            return null;
        }

        /// <inheritdoc />
        public bool HasSecondaryCurveData(ThermalMotorCurveDataInput input)
        {
            return false;
        }

        /// <summary>
        /// Bei dem thermischen Modell gibt es keine Peak Kennlinie
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public List<CurveData> GetAllMaxCurvesData(ThermalMotorCurveDataInput input)
        {
            // A new empty list is returned on each call, so a caller adding to it affects no other
            // caller.
            return new List<CurveData>();
        }


        /// <summary>
        /// Both curves are built the same way: list lengths are checked, the paired lists are
        /// zipped into points, and an empty result is replaced by a single (0, 0) point so no curve
        /// is empty.
        /// </summary>
        private static CurveData CreateMainCurveData(ThermalMotorCurveDataInput input)
        {
            ThermalMotorData motorData = ThermalModelHelper.CreateMotorData4ThermalModel(input.MotorProductDataWithThermalParameter);
            GearboxData gearboxData = ThermalModelHelper.CreateGearboxData4ThermalModel(input.GearBoxProductData);
            double calculationVoltage = CalculateVoltageForThermalModel(input.TerminalVoltage, input.StdSupplySystem);

            // The calculator receives the scaled voltage, not the raw terminal voltage.
            MotorGearboxThermalCalculator calc = new MotorGearboxThermalCalculator(motorData, gearboxData, input.AmbientTemperature, calculationVoltage);
            (List<double> speedList, List<double> torqueList) = calc.CalculateS1Curve();
            // Mismatched lengths throw ArgumentException rather than truncating to the shorter
            // list.
            if (speedList.Count != torqueList.Count)
            {
                throw new System.ArgumentException("Number of speeds must be equal to number of torques for a valid curve.");
            }

            List<CurvePoint2D> cp = new List<CurvePoint2D>(speedList.Count);
            for (int i = 0; i < speedList.Count; i++)
            {
                cp.Add(new CurvePoint2D(speedList[i], torqueList[i]));
            }
            if (cp.Count == 0)
            {
                cp.Add(new CurvePoint2D(0, 0));
            }
            MotorRelativeCharacteristicCurve s128Curve = new MotorRelativeCharacteristicCurve((SZDouble)(1), (SZDouble)(1), cp);

            (List<double> maxSpeedList, List<double> maxTorqueList) = calc.CalculateMaxCurve();
            if (maxSpeedList.Count != maxTorqueList.Count)
            {
                throw new System.ArgumentException("Number of speeds must be equal to number of torques for a valid curve.");
            }

            List<CurvePoint2D> maxCp = new List<CurvePoint2D>(maxSpeedList.Count);
            for (int i = 0; i < maxSpeedList.Count; i++)
            {
                maxCp.Add(new CurvePoint2D(maxSpeedList[i], maxTorqueList[i]));
            }
            if (maxCp.Count == 0)
            {
                maxCp.Add(new CurvePoint2D(0, 0));
            }
            MotorRelativeCharacteristicCurve maxCurve = new MotorRelativeCharacteristicCurve((SZDouble)(1), (SZDouble)(1), maxCp);



            // The unscaled terminal voltage is stored here, not the voltage passed to the
            // calculator.
            return new CurveData(
                s128Curve,
                maxCurve,
                input.MotorProductDataWithThermalParameter.MotorProductData.Curves.VoltageLimitCurveMain,
                (SZDouble)(1),
                (SZDouble)(input.TerminalVoltage),
                (SZDouble?)(input.TerminalVoltage),
                (SZDouble)(1));
        }

        /// <summary>
        /// The phase count comes from the supply system enum; only a count of 1 selects the 1-phase
        /// factor, and any other count uses the 3-phase factor.
        /// </summary>
        private static double CalculateVoltageForThermalModel(double terminalVoltage, StandardSupplySystem stdSupplySystem)
        {
            int numberRepresentingNrPhases = stdSupplySystem.GetPhasesFromStandardSupplySystemEnum();
            if (1 == numberRepresentingNrPhases)
            {
                // BLDC / 1-phase
                return terminalVoltage * Factor4ThermalModelVoltage1Ac;
            }
            // 3-phase
            return terminalVoltage * Factor4ThermalModelVoltage3Ac;
        }
    }
}
