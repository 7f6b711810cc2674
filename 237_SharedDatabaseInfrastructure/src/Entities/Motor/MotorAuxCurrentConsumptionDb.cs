/*
 * Auxiliary current consumption row for motors; it adds an excluded short options string to the
 * shared base.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class MotorAuxCurrentConsumptionDb : AuxCurrentConsumptionDb
    {
        public string? ShortOptionsExcl { get; set; }
    }
}
