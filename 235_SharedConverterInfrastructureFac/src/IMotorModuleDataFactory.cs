/*
 * Extends IConverterDataFactory with a call that returns motor-module-specific data, optionally
 * for a user-selected order number.
 */
using Shared.Converter.DomainServices.Interfaces.Internal;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IMotorModuleDataFactory : IConverterDataFactory
{
    IMotorModuleData GetMotorModuleData(string axisId, string userSelectedOrderNumber = null);
}
