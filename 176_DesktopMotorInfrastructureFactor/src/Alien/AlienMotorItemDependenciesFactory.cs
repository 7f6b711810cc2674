/*
 * Builds the dependencies an alien motor item needs from a read-only alien motor: its active
 * feature info and a boolean flag from its order data, both read through AlienServiceInputFactory.
 */
namespace Desktop.Motor.Infrastructure.Factories.Alien;

using Infrastructure.Factories.ServiceInputFactories;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor.MotorCalculations;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;

public class AlienMotorItemDependenciesFactory : IAlienMotorItemDependenciesFactory
{
    public IAlienMotorItemDependencies Create(IReadOnlyAlienMotor motor)
    {
        return new AlienMotorDataItemDependencies(
            AlienServiceInputFactory.GetActiveFeatureInfo(motor),
            AlienServiceInputFactory.GetProductData(motor).OrderData.IsSiemens ?? false);
    }
}
