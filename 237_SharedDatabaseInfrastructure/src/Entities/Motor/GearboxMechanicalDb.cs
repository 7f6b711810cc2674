/*
 * Mechanical ratings of a gearbox: ratio parts, inertia, efficiency, output torque limits, input
 * speed limits and stage count.
 */
namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class GearboxMechanicalDb
    {
        public double RatioNumerator { get; set; }
        public double RatioDenominator { get; set; }
        /// <summary>
        /// Ratio is stored on its own, and nothing in this class derives it from RatioNumerator and
        /// RatioDenominator. Whoever writes these values must keep the three in agreement.
        /// </summary>
        public double Ratio { get; set; }
        public double Inertia { get; set; }
        public double Efficiency { get; set; }
        public double OutputTorqueEmergencyStop { get; set; }
        public double OutputTorqueContinuous { get; set; }
        public double OutputTorqueMax { get; set; }
        public double InputSpeedMax { get; set; }
        public double? ReferenceOutputSpeed { get; set; }
        public double? InputSpeedMaxThermal { get; set; }
        public double? InputSpeedMaxThermalTimeConstant { get; set; }
        public int Stages { get; set; }
    }
}
