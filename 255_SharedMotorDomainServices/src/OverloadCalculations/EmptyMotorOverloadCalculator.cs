using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainServices.OverloadCalculations
{
    public class EmptyMotorOverloadCalculator : IMotorOverloadCalculator
    {
        public (ValidationResult, DimensioningResultsOverload) CalculateOverload()
        {
            // No overload check applies: Irrelevant with an empty result, no verdict of its own,
            // which the sum state ranks below Ok.
            return (ValidationResult.Irrelevant, new DimensioningResultsOverload());
        }
    }
}
