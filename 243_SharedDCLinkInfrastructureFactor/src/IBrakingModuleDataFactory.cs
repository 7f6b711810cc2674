/*
 * Factory contract that supplies braking module data from a parameterless call.
 */
using Shared.DCLink.DomainServices.Interfaces.Internal;

namespace Shared.DCLink.Infrastructure.Factories.Interfaces;

public interface IBrakingModuleDataFactory
{
    IBrakingModuleData GetBrakingModuleData();
}
