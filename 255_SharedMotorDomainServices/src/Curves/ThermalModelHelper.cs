/*
 * Converts the product records of a motor and a gearbox into the input structures for the thermal
 * calculator, keeping no state between calls. The motor entry point builds product data and
 * thermal coefficient data through two private builders and pairs them in ThermalMotorData. The
 * gearbox entry point assembles loss coefficients, thermal conductances and mechanical limits into
 * GearboxData. Values that the code tests against null fall back to 0 when absent, while the
 * remaining values are read directly through .Value.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ThermalParameterData;
using Shared.Motor.DomainServices.ThermalModel.GearboxDataStructures;
using Shared.Motor.DomainServices.ThermalModel.MotorDataStructures;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.Curves
{
    /// <summary>
    /// Static helper class for creation of data structures needed as input for the MotorGearboxThermalCalculator
    /// </summary>
    public static class ThermalModelHelper
    {
        /// <summary>
        /// Creates the complete motor data input for the MotorGearboxThermalCalculator
        /// </summary>
        /// <param name="motorProductDataWithThermalParam"></param>
        /// <returns></returns>
        public static ThermalMotorData CreateMotorData4ThermalModel(MotorProductDataWithThermalParameter motorProductDataWithThermalParam)
        {
            // Product data is built first and thermal data second, but the two builders share no
            // state, so swapping them would not change the result.
            ThermalCalculationMotorProductData motorNameplateData = CreateMotorProductData4ThermalModel(motorProductDataWithThermalParam);
            MotorThermicData motorThermalData = CreateMotorThermalData4ThermalModel(motorProductDataWithThermalParam.MotorThermalParameter);
            return new ThermalMotorData(motorNameplateData, motorThermalData);
        }

        /// <summary>
        /// Copies the thermal parameters into three groups (power loss, heat capacity and
        /// conductance), then adds surface, emission coefficient and the correction value to form
        /// MotorThermicData; the power loss offset is the only value that is rescaled.
        /// </summary>
        private static MotorThermicData CreateMotorThermalData4ThermalModel(MotorThermalParameterData motorThermalParameter)
        {
            // The offset is multiplied by 1000, so 0.25 becomes 250, while the four speed and load
            // coefficients pass through unchanged.
            PowerLossCoefficientData powerLossCoefficient = new PowerLossCoefficientData(
                motorThermalParameter.PowerLossOffsetConstant.Value * 1000, //motorThermalParameter.PowerLossOffsetConstant unit is kW, PowerLossCoefficientData needs W
                motorThermalParameter.PowerLossCoefficientSpeedLinear.Value,
                motorThermalParameter.PowerLossCoefficientSpeedQuadratic.Value,
                motorThermalParameter.PowerLossCoefficientLoadLinear.Value,
                motorThermalParameter.PowerLossCoefficientLoadQuadratic.Value);
            HeatCapacityData heatCapacityData = new HeatCapacityData(
                motorThermalParameter.HeatCapacityCopper.Value,
                motorThermalParameter.HeatCapacityStator.Value,
                motorThermalParameter.HeatCapacityRotor.Value);
            // The type is fully qualified because the imported gearbox namespace also defines a
            // ThermalConductanceData, so the short name would be ambiguous.
            ThermalModel.MotorDataStructures.ThermalConductanceData thermalConductanceData = new ThermalModel.MotorDataStructures.ThermalConductanceData(
                motorThermalParameter.ThermalConductanceCuFe.Value,
                motorThermalParameter.ThermalConductanceRFe.Value,
                motorThermalParameter.ThermalConductanceHousingFlange.Value);
            MotorThermicData motorThermalData = new MotorThermicData(
                powerLossCoefficient,
                heatCapacityData,
                thermalConductanceData,
                motorThermalParameter.Surface.Value,
                motorThermalParameter.EmissionCoefficient.Value,
                motorThermalParameter.CorrectionAlphaK.Value);
            return motorThermalData;
        }

        /// <summary>
        /// Gathers motor product values and thermal parameters into
        /// ThermalCalculationMotorProductData; the two temperature flags are true only when the
        /// related parameter equals Warm.
        /// </summary>
        private static ThermalCalculationMotorProductData CreateMotorProductData4ThermalModel(MotorProductDataWithThermalParameter motorProductDataWithThermalParam)
        {
            // The winding temperature curve is copied point by point into the calculator's own
            // CurvePoint type.
            List<CurvePoint> windingTempCurvePoints = CreateCurvePointsFrom(motorProductDataWithThermalParam.MotorThermalParameter.MaxWindingTemperatureCurve.CurvePoints);
            // This is integer division, so 8 poles give 4 pole pairs and an odd count such as 7
            // truncates to 3.
            int numberOfPolePairs = motorProductDataWithThermalParam.MotorProductData.BasicData.NumberOfPoles / 2;
            double motorRatedSpeed = motorProductDataWithThermalParam.MotorProductData.OperationalData.RatedSpeed.Value;
            double motorMaxSpeed = motorProductDataWithThermalParam.MotorProductData.OperationalData.MaxSpeed.Value;
            double motorMaxCurrent = motorProductDataWithThermalParam.MotorProductData.OperationalData.MaxCurrent.Value;
            // A missing cold strand resistance becomes 0 instead of causing a null dereference.
            double motorStrandResistance = motorProductDataWithThermalParam.MotorProductData.BasicData.StrandResistanceCold != null
                ? motorProductDataWithThermalParam.MotorProductData.BasicData.StrandResistanceCold.Value.Value : 0;
            // Inductances are scaled by 0.000001, so a value of 2500 becomes 0.0025.
            double motorInductance4Ik = motorProductDataWithThermalParam.MotorThermalParameter.InductanceAtIk.Value * 0.000001;
            double motorInductance4IMax = motorProductDataWithThermalParam.MotorThermalParameter.InductanceAtIMax.Value * 0.000001;
            double motorInductance4Is1 = motorProductDataWithThermalParam.MotorThermalParameter.InductanceAtIk.Value * 0.000001;
            // Short-circuit current and stall current each default to 0 when absent.
            double motorStarCurrent = motorProductDataWithThermalParam.MotorProductData.OperationalData.ShortCircuitCurrent != null
                ? motorProductDataWithThermalParam.MotorProductData.OperationalData.ShortCircuitCurrent.Value.Value : 0;
            double stallCurrent = motorProductDataWithThermalParam.MotorProductData.OperationalData.StallCurrent != null
                ? motorProductDataWithThermalParam.MotorProductData.OperationalData.StallCurrent.Value.Value : 0;
            // kt is stall torque divided by stall current, for example 10 / 4 = 2.5; it is 0 when
            // stall current is absent, and a present stall current of 0 gives infinity or NaN from
            // double division.
            double kt = motorProductDataWithThermalParam.MotorProductData.OperationalData.StallCurrent != null
                ? motorProductDataWithThermalParam.MotorProductData.OperationalData.StallTorque.Value.Value / stallCurrent : 0;
            double maxTorque = motorProductDataWithThermalParam.MotorProductData.OperationalData.MaxTorque != null
                ? motorProductDataWithThermalParam.MotorProductData.OperationalData.MaxTorque.Value.Value : 0;
            // Max torque is divided by max current, for example 30 / 10 = 3; when max torque is
            // absent the quotient is 0.
            double maxTorqueCurrent = maxTorque / motorProductDataWithThermalParam.MotorProductData.OperationalData.MaxCurrent.Value;
            double voltageConstant = motorProductDataWithThermalParam.MotorProductData.BasicData.VoltageConstant != null
                ? motorProductDataWithThermalParam.MotorProductData.BasicData.VoltageConstant.Value.Value : 0;

            // The arguments are positional and many are doubles, so swapping two of them still
            // compiles; their order must follow the constructor exactly.
            ThermalCalculationMotorProductData motorProductData = new ThermalCalculationMotorProductData(
                numberOfPolePairs, motorRatedSpeed, motorMaxSpeed, windingTempCurvePoints, motorProductDataWithThermalParam.MotorThermalParameter.WindingTemperatureColdWarm == Motor.DomainModel.Enums.MotorTemperatureColdWarm.Warm, motorMaxCurrent, motorStrandResistance, motorInductance4Ik, motorInductance4IMax,
                motorInductance4Is1, motorStarCurrent, stallCurrent, kt, maxTorqueCurrent, voltageConstant,
                motorProductDataWithThermalParam.MotorThermalParameter.RotorTemperatureColdWarm == Motor.DomainModel.Enums.MotorTemperatureColdWarm.Warm);
            return motorProductData;
        }

        /// <summary>
        /// Keeps the source order and presizes the list to the source count, so an empty input
        /// gives an empty list.
        /// </summary>
        private static List<CurvePoint> CreateCurvePointsFrom(IReadOnlyList<CurvePoint2D> curvePoints)
        {
            List<CurvePoint> ret = new List<CurvePoint>(curvePoints.Count);
            foreach (CurvePoint2D item in curvePoints)
            {
                ret.Add(new CurvePoint(item.X, item.Y));
            }
            return ret;
        }

        /// <summary>
        /// Creates the complete gearbox data input for the MotorGearboxThermalCalculator
        /// </summary>
        /// <param name="gbProductData"></param>
        /// <returns></returns>
        public static GearboxData CreateGearboxData4ThermalModel(GearBoxProductData gbProductData)
        {
            // Loss coefficients + ThermalConductance
            LossCoefficientData gearLossCoefficients = new LossCoefficientData(
                gbProductData.ThermalParameterData.LossCoefficientA.Value,
                gbProductData.ThermalParameterData.LossCoefficientB.Value,
                gbProductData.ThermalParameterData.LossCoefficientC.Value,
                gbProductData.ThermalParameterData.LossCoefficientD.Value,
                gbProductData.ThermalParameterData.LossCoefficientF != null ? gbProductData.ThermalParameterData.LossCoefficientF.Value.Value : 0,
                gbProductData.ThermalParameterData.LossCoefficientG != null ? gbProductData.ThermalParameterData.LossCoefficientG.Value.Value : 0
                );

            // This type is fully qualified for the same name clash as in the motor builder; above
            // it, loss coefficients F and G default to 0 when absent, while A to D are read
            // directly.
            ThermalModel.GearboxDataStructures.ThermalConductanceData gearTherCondData = new ThermalModel.GearboxDataStructures.ThermalConductanceData(
                gbProductData.ThermalParameterData.ThermalConductanceToothingOutputFlange.Value,
                gbProductData.ThermalParameterData.ThermalConductanceToothingInputFlange.Value,
                gbProductData.ThermalParameterData.ThermalConductanceOutputFlange.Value
                );

            // The ratio is the numerator divided by the denominator, so 10 over 1 gives 10; a
            // missing max seal speed becomes 0, and the positional argument order must follow the
            // GearboxData constructor.
            GearboxData gbThermicData = new GearboxData(
                gbProductData.MechanicalData.InputSpeedMax.Value,
                gbProductData.ThermalParameterData.MaxSealSpeed != null ? gbProductData.ThermalParameterData.MaxSealSpeed.Value.Value : 0,
                gbProductData.ThermalParameterData.MaxGearTemperature.Value,
                gbProductData.MechanicalData.RatioNumerator.Value / gbProductData.MechanicalData.RatioDenominator.Value,
                gbProductData.MechanicalData.OutputTorqueMax.Value,
                gbProductData.MechanicalData.OutputTorqueContinuous.Value,
                gbProductData.MechanicalData.Stages,
                gearLossCoefficients,
                gearTherCondData,
                gbProductData.ThermalParameterData.HeatCapacity.Value,
                gbProductData.ThermalParameterData.Surface.Value,
                gbProductData.ThermalParameterData.EmissionCoefficient.Value);
            return gbThermicData;
        }
    }
}
