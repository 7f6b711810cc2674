/*
 * Worm gearbox efficiency data: four numbered groups of A, B and C factors, a single FactorD
 * placed after the first group, and a worm ratio, a helical efficiency and several limit values.
 * Every property is nullable, so any factor may be missing.
 */
namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class GearboxWormEfficiencyDb
    {
        public double? FactorA1 { get; set; }
        public double? FactorB1 { get; set; }
        public double? FactorC1 { get; set; }
        public double? FactorD { get; set; }
        public double? FactorA2 { get; set; }
        public double? FactorB2 { get; set; }
        public double? FactorC2 { get; set; }
        public double? FactorA3 { get; set; }
        public double? FactorB3 { get; set; }
        public double? FactorC3 { get; set; }
        public double? FactorA4 { get; set; }
        public double? FactorB4 { get; set; }
        public double? FactorC4 { get; set; }
        public double? WormRatio { get; set; }
        public double? HelicalEfficiency { get; set; }
        /// <summary>
        /// T1LH10, T1Stability, T2MaxA, PvLD and Pvmax are standalone values, and this class does
        /// not relate them to the factors above.
        /// </summary>
        public double? T1LH10 { get; set; }
        public double? T1Stability { get; set; }
        public double? T2MaxA { get; set; }
        public double? PvLD { get; set; }
        public double? Pvmax { get; set; }
    }
}
