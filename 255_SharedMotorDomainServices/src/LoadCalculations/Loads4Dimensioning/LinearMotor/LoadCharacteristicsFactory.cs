/*
 * Turns a rated force and the velocity at that force into load characteristics made only of load
 * points, for simple selection of a linear motor. Each point scales the velocity and the force by
 * a pair of factors taken from the injected LoadFactorsForSimpleSelection.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor
{
    public class LoadCharacteristicsFactory : ILoadCharacteristicsFactory
    {
        private LoadFactorsForSimpleSelection LoadFactorsForSimpleSelection { get; }

        public LoadCharacteristicsFactory(LoadFactorsForSimpleSelection loadFactorsForSimpleSelection)
        {
            LoadFactorsForSimpleSelection = loadFactorsForSimpleSelection;
        }

        public ILoadCharacteristics Create(double ratedForce, double velocityAtRatedForce)
        {
            // X is velocity and Y is force. For example, with velocity 2, rated force 1000, speed
            // factor 0.5 and load factor 0.8, the base-load point is (1, 800).
            var baseloadPoint = new CurvePoint2D(velocityAtRatedForce * LoadFactorsForSimpleSelection.BaseloadWorkSpeed.Value, 
                ratedForce * LoadFactorsForSimpleSelection.BaseloadWorkLoad.Value);
            var overloadPoint = new CurvePoint2D(velocityAtRatedForce * LoadFactorsForSimpleSelection.OverloadWorkSpeed.Value, 
                ratedForce * LoadFactorsForSimpleSelection.OverloadWorkLoad.Value);
            return LoadCharacteristics.CreateLoadCharacteristics(
                [], 
                [],
                [baseloadPoint],
                [overloadPoint], 
                [], 
                [], 
                null,
                true,
                Shared.Common.DomainModel.Commons.Enums.CharacteristicType.OnlyLoadPoints);
        }
    }
}
