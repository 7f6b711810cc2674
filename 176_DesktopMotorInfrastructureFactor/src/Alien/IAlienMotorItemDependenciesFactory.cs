/*
 * Declares how a read-only alien motor is turned into the dependencies an alien motor item uses;
 * AlienMotorItemDependenciesFactory implements it.
 */
using Shared.Motor.DomainServices.AlienMotor.MotorCalculations;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;

namespace Desktop.Motor.Infrastructure.Factories.Alien
{
    public interface IAlienMotorItemDependenciesFactory
    {
        IAlienMotorItemDependencies Create(IReadOnlyAlienMotor motor);
    }
}
