/*
 * Declares a factory for linear motor load data providers, created from an axis, from an axis plus
 * a load distribution, or from simple-selection load factors alone.
 */
using Shared.Load.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;

namespace Shared.Motor.Infrastructure.Interfaces.Factories
{
    public interface ILoadDataProviderForLinearMotorsFactory
    {
        ILoadDataProviderForLinearMotors Create(string axisId);

        ILoadDataProviderForLinearMotors Create(string axisId, LoadDistribution loadDistribution);

        /// <summary>
        /// The only overload with no axis id.
        /// </summary>
        ILoadDataProviderForLinearMotors Create(LoadFactorsForSimpleSelection loadFactorsForSimpleSelection);

        /// <summary>
        /// Separate entry point used when finding suitable motors for the axis.
        /// </summary>
        ILoadDataProviderForLinearMotors CreateForFindSuitables(string axisId);

    }
}
