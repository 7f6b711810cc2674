namespace Shared.Database.Infrastructure.Entities.Motor;

public class StdMotorProductDb : IAutoGenerateId
{
    /// <summary>
    /// Starts with an empty combination list, so callers can add to it without a null check.
    /// </summary>
    public StdMotorProductDb()
    {
        // This creates an empty list for every new StdMotor
        MotorCombinations = new List<StdMotorCombinationDb>();
    }

    public int Id { get; set; }
    public string OrderNumber { get; set; }
    public string ShortOptions { get; set; }

    // Navigation Property
    public StdMotorBasicDb Basic { get; set; }
    public IList<StdMotorCombinationDb> MotorCombinations { get; set; }
}
