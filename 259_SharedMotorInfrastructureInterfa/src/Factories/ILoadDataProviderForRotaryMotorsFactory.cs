/*
 * Declares the rotary counterpart of the linear load data provider factory, with overloads adding
 * a load distribution or simple-selection load factors to the axis id.
 */
using Shared.Load.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;

namespace Shared.Motor.Infrastructure.Interfaces.Factories
{
    public interface ILoadDataProviderForRotaryMotorsFactory
    {
        ILoadDataProviderForRotaryMotors Create(string axisId);

        ILoadDataProviderForRotaryMotors Create(string axisId, LoadDistribution loadDistribution);

        /// <summary>
        /// Unlike the linear factory, the load factors overload here also needs the axis id.
        /// </summary>
        ILoadDataProviderForRotaryMotors Create(string axisId, LoadFactorsForSimpleSelection loadFactorsForSimpleSelection);

        ILoadDataProviderForRotaryMotors CreateForFindSuitables(string axisId);

    }
}
