/*
 * Stores a motion profile's default or edited parts as objects under fixed property keys on a
 * given motion profile node, and removes the braking ramp data by the same key. The constructor
 * reads the accessor's Current store once and gives that same store to the read-only base class
 * and to the writers here, so reads and writes act on one store.
 */
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;
using Shared.Load.Infrastructure.Interfaces.Persistence.MotionProfile;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;

namespace Shared.Load.Infrastructure.Persistence.MotionProfile
{
    public class MotionProfilePersistence : ReadOnlyMotionProfilePersistence, IMotionProfilePersistence
    {
        /// <summary>
        /// Holds the store captured at construction, so a later change of the accessor's Current is
        /// not seen by this instance.
        /// </summary>
        private IPropertyPersistence PropertyPersistence { get; }

        public MotionProfilePersistence(IPersistenceAccessor persistenceAccessor) : base(persistenceAccessor.Current)
        {
            PropertyPersistence = persistenceAccessor.Current;
        }

        public void SetMotionProfile(SizerMotionProfile sizerMotionProfile,
            PersistedMotionProfile motionProfile)
        {
            // Each setter overwrites the object stored under its key. The keys must match the ones
            // the read-only base reads, or the data written here is not found again.
            PropertyPersistence.WriteObject(sizerMotionProfile, "MotionProfile", motionProfile);
        }

        public void SetUnits(SizerMotionProfile sizerMotionProfile, PersistedMotionProfileTableUnits units)
        {
            PropertyPersistence.WriteObject(sizerMotionProfile, "MotionProfileUnits", units);
        }

        public void SetAdditionalOptions(SizerMotionProfile sizerMotionProfile, IList<PersistedAdditionalOption> selectedItems)
        {
            PropertyPersistence.WriteObject(sizerMotionProfile, "MotionProfileAdditionalOptions", selectedItems);
        }

        public void SetElectricalBrakingRampData(SizerMotionProfile sizerMotionProfile, 
            PersistedElectricalBrakingRampData brakingRampData)
        {
            PropertyPersistence.WriteObject(sizerMotionProfile, "ElectricalBrakingRampData", brakingRampData);
        }

        public void DeleteElectricalBrakingRampData(SizerMotionProfile sizerMotionProfile)
        {
            // Uses the same key that SetElectricalBrakingRampData writes, so a later read finds
            // nothing under that key.
            PropertyPersistence.DeleteString(sizerMotionProfile, "ElectricalBrakingRampData");
        }

        public void SetMotionProfileBrakingEnvironmentsUnits(SizerMotionProfile sizerMotionProfile,
            PersistedMotionProfileBrakingRequirementsUnits units)
        {
            PropertyPersistence.WriteObject(sizerMotionProfile,
                "MotionProfileBrakingEnvironmentsUnits",
                units);
        }
    }
}
