/*
 * Creates derating objects from one input bundle by forwarding its fields to
 * DeraterFactory.CreateDerater, throwing on a null input.
 */
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments
{
    public class StandardDeraterFactory : EqualityComparerBase<StandardDeraterFactory>, IStandardDeraterFactory, IDeraterFactory<StandardDeraterFactoryInput>
    {
        public IDerater CreateDerater(StandardDeraterFactoryInput input)
        {
            if (input == null) {
                throw new System.ArgumentNullException(nameof (input));
            }
            return DeraterFactory.CreateDerater(input.DeratingType, input.DeratingCurveHorizontal, input.DeratingCurveVertical, input.MotorTechnology, input.CoolantTemperatureProvider, input.Altitude);
        }

        /// <summary>
        /// Every StandardDeraterFactory equals every other one, which matches the constant hash
        /// code of 0.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is StandardDeraterFactory))
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            return 0;
        }
    }
}
