/*
 * Mechanical limits of a gearbox adapter; only Efficiency is a plain double, and the other values
 * may be null.
 */
namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class GearboxAdapterMechanicalDb
    {
        public double? Inertia { get; set; }
        public double Efficiency { get; set; }
        public double? MaxInputSpeed { get; set; }
        public double? MaxEmergencyInputTorque { get; set; }
    }
}
