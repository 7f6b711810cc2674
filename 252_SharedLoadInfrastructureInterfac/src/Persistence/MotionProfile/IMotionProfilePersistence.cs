/*
 * Write side of the motion-profile store. Each member names its target through a
 * SizerMotionProfile and stores the profile, table units, additional options, electrical braking
 * ramp data or braking units. It extends IReadOnlyMotionProfilePersistence.
 */
using System.Collections.Generic;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.MotionProfile;

public interface IMotionProfilePersistence : IReadOnlyMotionProfilePersistence
{
    void SetMotionProfile(SizerMotionProfile sizerMotionProfile, PersistedMotionProfile motionProfile);

    void SetUnits(SizerMotionProfile sizerMotionProfile,
        PersistedMotionProfileTableUnits units);

    void SetAdditionalOptions(SizerMotionProfile sizerMotionProfile,
        IList<PersistedAdditionalOption> selectedItems);

    void SetElectricalBrakingRampData(SizerMotionProfile sizerMotionProfile,
        PersistedElectricalBrakingRampData brakingRampData);

    /// <summary>
    /// Removes the ramp data stored by SetElectricalBrakingRampData; it is the only delete member
    /// here.
    /// </summary>
    void DeleteElectricalBrakingRampData(SizerMotionProfile sizerMotionProfile);

    /// <summary>
    /// Read back through GetMotionProfileBrakingRequirementsUnits, which returns the same units
    /// type.
    /// </summary>
    void SetMotionProfileBrakingEnvironmentsUnits(SizerMotionProfile sizerMotionProfile,
        PersistedMotionProfileBrakingRequirementsUnits units);
}
