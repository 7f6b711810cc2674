/*
 * Declares a parameterless factory returning the permissible cable length provider for drive
 * systems, with no axis id involved.
 */
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.Infrastructure.Interfaces.Factories;

public interface IFCPermissibleCableLengthProvider4DriveSystemFactory
{
    IFCPermissibleCableLengthProvider4DriveSystem GetFCPermissibleCableLengthProvider4DriveSystem();
}
