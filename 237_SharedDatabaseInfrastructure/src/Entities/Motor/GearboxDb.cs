/*
 * Gearbox entity that groups its general, mechanical, worm-efficiency and planetary records. It
 * also holds the lists of adapter combinations and motor-adapter combinations that refer to it by
 * key.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class GearboxDb : IAutoGenerateId
    {
        public GearboxDb()
        {
            // The lists are created here, so a new gearbox has empty combination collections
            // rather than null ones.
            GearboxAdapterCombinations = new List<GearboxAdapterCombinationDb>();
            MotorGearboxAdapterCombinations = new List<MotorGearboxAdapterCombinationDb>();
        }

        // Database generated id
        public int Id { get; set; }

        // Connected tables
        public GearboxGeneralDb? General { get; set; }
        public GearboxMechanicalDb? Mechanical { get; set; }
        public GearboxWormEfficiencyDb? WormEfficiency { get; set; }
        public GearboxPlanetaryDb? Planetary { get; set; }
        public IList<GearboxAdapterCombinationDb> GearboxAdapterCombinations { get; set; }
        public IList<MotorGearboxAdapterCombinationDb> MotorGearboxAdapterCombinations { get; set; }
    }
}
