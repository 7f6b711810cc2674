/*
 * Holds an optional calculated radial force, which the service leaves null when the input or its
 * calculator is missing; Clone copies the value.
 */
using Shared.Common.DomainModel;

namespace Shared.Load.ApplicationServices.MechanicalSystems.VS_CalculateRadialForce
{
    public class CalculateRadialForceResult : ICloneable<CalculateRadialForceResult>
    {
        public double? CalculatedRadialForce { get; }

        public CalculateRadialForceResult(double? calculatedRadialForce)
        {
            CalculatedRadialForce = calculatedRadialForce;
        }

        public CalculateRadialForceResult Clone()
        {
            return new CalculateRadialForceResult(CalculatedRadialForce);
        }
    }
}
