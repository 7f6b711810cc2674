/*
 * Decides whether a single alien motor data item is relevant.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.AlienMotor;

namespace Shared.Motor.DomainServices.AlienMotor.MotorCalculations;

public interface IAlienMotorItemDependencies
{
    bool IsMotorDataItemRelevant(AlienMotorDataItem dataItem);
}
