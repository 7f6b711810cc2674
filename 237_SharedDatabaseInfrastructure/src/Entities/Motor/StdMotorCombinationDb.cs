/*
 * Join record linking one StdMotorProductDb to one StdMotorOperationalDb; both classes hold lists
 * of these records, which gives a many-to-many relation.
 */
namespace Shared.Database.Infrastructure.Entities.Motor;


public class StdMotorCombinationDb : IAutoGenerateId
{
    public int Id { get; set; }
    public int ProductId { get; set; }
    public StdMotorProductDb Product { get; set; } // Navigation Property
    public int OperationalId { get; set; }
    public StdMotorOperationalDb Operational { get; set; } // Navigation Property
}
