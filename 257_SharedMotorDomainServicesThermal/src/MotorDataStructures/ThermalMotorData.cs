/*
 * Pairs motor product data with thermal data for the thermal calculation; both are required, and
 * the constructor throws if either is null.
 */
using System;
using Shared.Motor.DomainServices.ThermalModel.MotorDataStructures;

namespace Shared.Motor.DomainServices.ThermalModel.MotorDataStructures
{
    public class ThermalMotorData
    {
        public ThermalCalculationMotorProductData ProductData { get; }
        public MotorThermicData ThermicData { get; }

        public ThermalMotorData(ThermalCalculationMotorProductData productData, MotorThermicData thermicData)
        {
            if (productData == null)
            {
                throw new ArgumentNullException(nameof(productData));
            }

            if (thermicData == null)
            {
                throw new ArgumentNullException(nameof(thermicData));
            }

            ProductData = productData;
            ThermicData = thermicData;
        }
    }
}
