/*
 * Declares a single yes-or-no query about the load's characteristic.
 */
namespace Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;

public interface IRampUpLoadInfo
{
    bool IsLoadCharacteristicLoadButNotSpindle();
}
