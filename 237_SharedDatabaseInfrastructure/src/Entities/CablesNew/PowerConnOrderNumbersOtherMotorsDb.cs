/*
 * Maps an order number to a connection variant, a power connector type, a core description and a
 * motor type, all drawn from the OtherMotors enums.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.CablesNew;

public class PowerConnOrderNumbersOtherMotorsDb
{
    public string OrderNumber { get; set; } = null!;
    public OtherMotorsCableVariantDb ConnectionVariant { get; set; }
    public OtherMotorsConnectorsPowerDb ConnectorType { get; set; }
    public string CoresDescription { get; set; } = null!;
    public OtherMotorsTypesDb MotorType { get; set; }
}
