/*
 * Gearbox adapter entity made of a generated Id, optional general and mechanical detail records,
 * and two combination lists. One list connects the adapter to gearboxes and the other connects it
 * to motor-gearbox pairs.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class GearboxAdapterDb : IAutoGenerateId
    {
        public GearboxAdapterDb()
        {
            // Both lists start empty, so callers can add combinations to a new adapter without a
            // null check.
            GearboxAdapterCombinations = new List<GearboxAdapterCombinationDb>();
            MotorGearboxAdapterCombinations = new List<MotorGearboxAdapterCombinationDb>();
        }

        // Database generated id
        public int Id { get; set; }

        // Connected tables
        public GearboxAdapterGeneralDb? General { get; set; }
        public GearboxAdapterMechanicalDb? Mechanical { get; set; }
        public IList<GearboxAdapterCombinationDb> GearboxAdapterCombinations { get; set; }
        public IList<MotorGearboxAdapterCombinationDb> MotorGearboxAdapterCombinations { get; set; }
    }
}
