/*
 * Provides the fixed catalogue of mechanical system definitions and a lookup into it. The
 * catalogue is rebuilt from the static MechanicalSystemDefinitions members on each call and
 * returned sorted by name. The lookup re-runs that listing and picks the single entry whose device
 * type id text and name both match.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Load.Infrastructure.MechanicalSystems;

public class MechanicalSystemsLoader : Shared.Load.DomainModel.MechanicalSystems.IMechanicalSystemsLoader {
    public IList<MechanicalSystemDefinition> GetMechanicalSystemDefinitions() {
        var list = new List<MechanicalSystemDefinition>
        {
            MechanicalSystemDefinitions.BallScrew,
            MechanicalSystemDefinitions.BeltConveyor,
            MechanicalSystemDefinitions.ChainConveyor,
            MechanicalSystemDefinitions.FeedDrive,
            MechanicalSystemDefinitions.HoistDrive,
            MechanicalSystemDefinitions.RackAndPinion,
            MechanicalSystemDefinitions.RollerConveyor,
            MechanicalSystemDefinitions.SkidConveyor,
            MechanicalSystemDefinitions.SpindleWithLoadPoints,
            MechanicalSystemDefinitions.RotaryTable,
            MechanicalSystemDefinitions.TravellingTrolley,
            MechanicalSystemDefinitions.LoadCycle,
            MechanicalSystemDefinitions.LoadCycleImport,
            MechanicalSystemDefinitions.ConstantLoad,
            MechanicalSystemDefinitions.LoadCharacteristic,
            MechanicalSystemDefinitions.LinearFeeder
            // put new definitions here
        };
        // Sorting by Name means callers see alphabetical order, not the order of the initializer
        // above.
        return list.OrderBy(a => a.Name).ToList();
    }

    public MechanicalSystemDefinition GetMechanicalSystemDefinition(string deviceTypeId, string name) {
        var list = GetMechanicalSystemDefinitions();
        if (list == null) return null;

        // The match is by ordinal equality of the device type id's ToString text and of Name; no
        // match yields null, and more than one match makes SingleOrDefault throw.
        return list.SingleOrDefault(m => m.DeviceTypeId.ToString().Equals(deviceTypeId) && m.Name.Equals(name));
    }
}
