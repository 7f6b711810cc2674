/*
 * Per-series database lookups: whether current calculation is allowed, its strategy, and a
 * manufacturer flag.
 */
using Shared.Motor.DomainModel.Enums;

namespace Shared.Common.DomainServices.Interfaces.Database
{
    public interface IDBAdapterForMotorSeries
    {
        bool IsCurrentCalculationAllowed(int seriesId);

        CurrentCalculationStrategy GetCurrentCalculationStrategy(int seriesId);

        bool IsSiemensMotor(int seriesId);
    }
}
