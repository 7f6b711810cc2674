/*
 * Maps an order number to an encoder type, a signal connector type and a motor type from the
 * OtherMotors enums.
 */
using System.ComponentModel.DataAnnotations;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class SignalConnOrderNumbersOtherMotorsDb
{
    public string OrderNumber { get; set; } = null!;
    public OtherMotorsEncoderTypesDb EncoderType { get; set; }
    public OtherMotorsConnectorsSignalDb ConnectorType { get; set; }
    public OtherMotorsTypesDb MotorType { get; set; }
}
