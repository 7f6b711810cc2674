/*
 * Describes the selected motor for cable selection: whether it is selected and available, separate
 * identifiers for power and signal connections, ventilation, DQ need, encoder type, connection and
 * group drive.
 */
using Shared.Common.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.DomainServices.Interfaces;

public interface ISelectedMotorInfo : ICloneable<ISelectedMotorInfo>
{
    bool IsMotorSelected();
    bool IsMotorAvailable();

    string GetMotorIdentifier4PowerConn();
    string GetMotorIdentifier4SignalConn();

    bool IsForceVentilated();
    bool NeedsDqConnection();
    EncoderType GetSelectedMotorEncoderType();
    Connection GetMotorConnection();
    bool IsGroupDrive();

}
