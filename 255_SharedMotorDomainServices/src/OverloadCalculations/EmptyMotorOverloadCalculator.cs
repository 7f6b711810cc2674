using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainServices.OverloadCalculations
{
    public class EmptyMotorOverloadCalculator : IMotorOverloadCalculator
    {
        public (ValidationResult, DimensioningResultsOverload) CalculateOverload()
        {
            // Cancelled with an empty result, so a method lacking its inputs produces no verdict
            // rather than a false Ok.
            return (ValidationResult.Unknown, new DimensioningResultsOverload());
        }
    }
}
