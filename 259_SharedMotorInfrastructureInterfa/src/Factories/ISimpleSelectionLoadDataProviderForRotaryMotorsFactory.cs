/*
 * Rotary counterpart of the linear simple-selection factory. Here the load factors overload also
 * takes the axis id, so both creation methods are tied to an axis.
 */
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;

namespace Shared.Motor.Infrastructure.Interfaces.Factories
{
    public interface ISimpleSelectionLoadDataProviderForRotaryMotorsFactory
    {
        ISimpleSelectionLoadDataProviderForRotaryMotors Create(string axisId);

        ISimpleSelectionLoadDataProviderForRotaryMotors Create(string axisId, LoadFactorsForSimpleSelection loadFactorsForSimpleSelection);
    }
}
