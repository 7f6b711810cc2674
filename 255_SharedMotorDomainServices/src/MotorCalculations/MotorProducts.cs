/*
 * Bundles a motor with its gearbox mechanical data and adapter data, set once at construction; the
 * segment calculation reads gearbox and adapter only for geared or adapter geared motors.
 */
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainServices.MotorCalculations
{
    public class MotorProducts
    {
        public MotorProductData Motor { get; init; }

        public GearBoxMechanicalData GearboxMech { get; init; } 

        public GearBoxAdapterProductData Adapter { get; init; }

        public MotorProducts(MotorProductData motor, GearBoxMechanicalData gearboxMech, GearBoxAdapterProductData adapter)
        {
            Motor = motor;
            GearboxMech = gearboxMech;
            Adapter = adapter;
        }
    }
}
