/*
 * Read-only view of a converter that adds its MotorModuleType, a master check, and a string id for
 * a connected device.
 */
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule
{
    public interface IReadOnlyMotorModule : IReadOnlyConverter
    {
        MotorModuleType MotorModuleType { get; }

        bool IsMaster();

        string GetConnectedDmmDeviceId();
    }
}
