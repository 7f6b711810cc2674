/*
 * Read side of the motion-profile store, keyed by the SizerMotionProfile passed to each getter.
 * IMotionProfilePersistence adds the setters.
 */
using System.Collections.Generic;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.MotionProfile;

public interface IReadOnlyMotionProfilePersistence
{
    /// <summary>
    /// The matching write is SetMotionProfile, which takes the same PersistedMotionProfile type.
    /// </summary>
    PersistedMotionProfile GetStoredMotionProfile(
        SizerMotionProfile sizerMotionProfile);

    List<PersistedAdditionalOption> GetAdditionalOptions(
        SizerMotionProfile sizerMotionProfile);

    PersistedMotionProfileTableUnits GetMotionProfileTableUnits(
        SizerMotionProfile sizerMotionProfile);

    PersistedMotionProfileBrakingRequirementsUnits GetMotionProfileBrakingRequirementsUnits(
        SizerMotionProfile sizerMotionProfile);

    /// <summary>
    /// Pairs with SetElectricalBrakingRampData and DeleteElectricalBrakingRampData.
    /// </summary>
    PersistedElectricalBrakingRampData GetElectricalBrakingRampData(
        SizerMotionProfile sizerMotionProfile);
}
