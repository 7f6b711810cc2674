/*
 * Answers thermal-model curve requests with the standard curves. Each method throws
 * ArgumentNullException on a null input, then passes the wrapped MotorProductData to the matching
 * static method of StandardMotorCurveData. The ambient temperature, terminal voltage, gearbox and
 * supply system in the input are not read here. So the thermal and standard routes give the same
 * curves for the same product data.
 */
namespace Shared.Motor.DomainServices.Curves
{
    using System;
    using System.Collections.Generic;
    using Shared.Motor.DomainModel.Curves;

    public class StandardThermalMotorCurveData : IThermalMotorCurveData
    {
        public CurveData GetMainCurveData(ThermalMotorCurveDataInput input)
        {
            if (input == null)
            {
                throw new System.ArgumentNullException(nameof(input));
            }

            // The wrapper inside the input is not null-checked here; a null MotorProductData
            // inside it makes the static method throw ArgumentNullException.
            return StandardMotorCurveData.GetMainCurveData(input!.MotorProductDataWithThermalParameter.MotorProductData);
        }

        public CurveData? GetSecondaryCurveData(ThermalMotorCurveDataInput input)
        {
            if (input == null)
            {
                throw new System.ArgumentNullException(nameof(input));
            }

            return StandardMotorCurveData.GetSecondaryCurveData(input!.MotorProductDataWithThermalParameter.MotorProductData);
        }

        public bool HasSecondaryCurveData(ThermalMotorCurveDataInput input)
        {
            if (input == null)
            {
                throw new System.ArgumentNullException(nameof(input));
            }

            return StandardMotorCurveData.HasSecondaryCurveData(input!.MotorProductDataWithThermalParameter.MotorProductData);
        }

        public List<CurveData> GetAllMaxCurvesData(ThermalMotorCurveDataInput input)
        {
            ArgumentNullException.ThrowIfNull(input);

            return StandardMotorCurveData.GetAllMaxCurvesData(input!.MotorProductDataWithThermalParameter.MotorProductData);
        }
    }
}
