/*
 * Declares one query that returns the updated selected motor base type.
 */
using Shared.Motor.DomainModel;

namespace Shared.Converter.DomainServices.Interfaces;

public interface IUpdatedMotorBaseTypeProvider
{
    MotorBasetypeInformation GetUpdatedSelectedMotorBaseType();
}
