/*
 * Contract for a cloneable calculator that produces all loads for motor dimensioning and, given a
 * motor transmission chain, the discretized load on the motor shaft.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.Interfaces.Transmission;

namespace Shared.Motor.DomainServices.Interfaces
{
    public interface IAllLoads4MotorDimensioningCalculator : ICloneable<IAllLoads4MotorDimensioningCalculator>
    {
        public AllLoads4MotorDimensioning Calculate();
        public IDiscretizedLoad CalculateDiscretizedLoadOnMotorShaft(ITransmissionChain motorTransmissionChain);
    }
}
