/*
 * Computes a radial force from an optional maximum torque, or returns null when no torque is
 * given.
 */
namespace Shared.Load.DomainServices.MechanicalSystems.ExtendedChecks
{
    public static class RadialForceCalculator
    {
        public static double? CalculateRadialFrorce(double d0, double? maxTorqe, double additionalFactor)
        {
            if (maxTorqe.HasValue)
            {
                // Example: torque 10, d0 200 and factor 1 give 2 * (10 / 0.2) * 1 = 100.
                return 2 * (maxTorqe.Value / (d0 / 1000)) * additionalFactor;
            }
            return null;
        }
    }
}
