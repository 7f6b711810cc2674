/*
 * Decides whether the thermal model applies to a motor and gearbox pair. The static
 * UseThermalModel answers for any two product data objects, and an instance keeps the pair from
 * its constructor and asks the same question.
 */
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainModel
{
    public class ThermalModelSwitch : IThermalModelSwitch
    {
        private readonly MotorProductDataWithThermalParameter _motorProductDataWithThermalParams;
        private readonly GearBoxProductData _gearBoxProductData;

        public ThermalModelSwitch(MotorProductDataWithThermalParameter motorProductDataWithThermalParams, GearBoxProductData gearBoxProductData)
        {
            this._motorProductDataWithThermalParams = motorProductDataWithThermalParams;
            this._gearBoxProductData = gearBoxProductData;
        }

        public static bool UseThermalModel(MotorProductDataWithThermalParameter motorProductDataWithThermalParams, GearBoxProductData gearBoxProductData)
        {
            // Returns true only when both thermal parameter sets are present. The ?. operators
            // turn a null product data object into false instead of an exception.
            if (motorProductDataWithThermalParams?.MotorThermalParameter != null &&
                gearBoxProductData?.ThermalParameterData != null)
            {
                return true;
            }

            return false;
        }

        public bool UseThermalModel()
        {
            return UseThermalModel(this._motorProductDataWithThermalParams, this._gearBoxProductData);
        }
    }
}
