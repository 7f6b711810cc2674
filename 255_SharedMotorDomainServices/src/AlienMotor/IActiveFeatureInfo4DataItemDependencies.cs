/*
 * Supplies the technology and feature flags that motor data item dependencies are decided on.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Shared.Motor.DomainServices.AlienMotor;

public interface IActiveFeatureInfo4DataItemDependencies
{
    Technology Technology { get; }

    bool IsOutputPulseFrequencyFeatureActive();
    
    bool IsSpeedLimitFeatureActive();
}
