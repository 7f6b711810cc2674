/*
 * Join row that links one motor product to one operational record by integer keys, with a
 * navigation property for each end and a generated Id.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class McMotorCombinationDb : IAutoGenerateId
    {
        // Database generated id
        public int Id { get; set; }

        // Connected tables
        public int ProductId { get; set; }
        public McMotorProductDb? Product { get; set; }
        public int OperationalId { get; set; }
        public McMotorOperationalDb? Operational { get; set; }
    }
}
