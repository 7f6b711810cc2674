/*
 * Motor product entity: a generated Id, order number and short options, the series-level Basic
 * record, and the join rows that tie the product to operational records.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class McMotorProductDb : IAutoGenerateId
    {
        public McMotorProductDb()
        {
            // Starts empty, so combinations can be added right away.
            MotorCombinations = new List<McMotorCombinationDb>();
        }

        // Database generated id
        public int Id { get; set; }

        // Specific properties
        public string? OrderNumber { get; set; }
        public string? ShortOptions { get; set; }

        // Connected tables
        public McMotorBasicDb? Basic { get; set; }

        // Connected tables
        public IList<McMotorCombinationDb> MotorCombinations { get; set; }
    }
}
