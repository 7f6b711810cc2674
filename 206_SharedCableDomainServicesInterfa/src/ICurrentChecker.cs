/*
 * Runs the current check for one power cable, returns the result and motor technology, and takes a
 * cancellation token.
 */
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel;

namespace Shared.Cable.DomainServices.Interfaces;
public interface ICurrentChecker : ICloneable<ICurrentChecker>
{
    (CurrentCheckResult, MotorTechnology) CheckCurrent(BasePowerCable powerCable, CancellationToken cancelToken);
}
