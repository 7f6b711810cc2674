/*
 * Declares a factory for simple-selection load data providers for linear motors, created either
 * per axis or from load factors without any axis.
 */
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;

namespace Shared.Motor.Infrastructure.Interfaces.Factories
{
    public interface ISimpleSelectionLoadDataProviderForLinearMotorsFactory
    {
        ISimpleSelectionLoadDataProviderForLinearMotors Create(string axisId);

        /// <summary>
        /// Built from the load factors alone, so no axis id is involved.
        /// </summary>
        ISimpleSelectionLoadDataProviderForLinearMotors Create(LoadFactorsForSimpleSelection loadFactorsForSimpleSelection);
    }
}
