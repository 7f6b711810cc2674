/*
 * Reads a SizerMotionProfile's stored profile, additional options, table and braking units, and
 * electrical braking ramp from the read-only property store. Each getter calls
 * IReadOnlyPropertyPersistence.ReadObject with a fixed property name and returns a nullable
 * result, so a caller should be prepared for null.
 */
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;
using Shared.Load.Infrastructure.Interfaces.Persistence.MotionProfile;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;

namespace Shared.Load.Infrastructure.Persistence.MotionProfile;

public class ReadOnlyMotionProfilePersistence(IReadOnlyPropertyPersistence propertyPersistence) : IReadOnlyMotionProfilePersistence
{
    /// <summary>
    /// The primary-constructor parameter is kept in this get-only property at construction, and
    /// every getter reads through it.
    /// </summary>
    private IReadOnlyPropertyPersistence PropertyPersistence { get; } = propertyPersistence;

    public PersistedMotionProfile? GetStoredMotionProfile(SizerMotionProfile sizerMotionProfile)
    {
        return PropertyPersistence.ReadObject<PersistedMotionProfile>(sizerMotionProfile, "MotionProfile");
    }

    public List<PersistedAdditionalOption>? GetAdditionalOptions(SizerMotionProfile sizerMotionProfile)
    {
        return PropertyPersistence.ReadObject<List<PersistedAdditionalOption>>(sizerMotionProfile, "MotionProfileAdditionalOptions");
    }

    public PersistedMotionProfileTableUnits? GetMotionProfileTableUnits(SizerMotionProfile sizerMotionProfile)
    {
        return PropertyPersistence.ReadObject<PersistedMotionProfileTableUnits>(sizerMotionProfile, "MotionProfileUnits");
    }

    public PersistedMotionProfileBrakingRequirementsUnits? GetMotionProfileBrakingRequirementsUnits(SizerMotionProfile sizerMotionProfile)
    {
        // The property name says Environments while the method and type say Requirements; what is
        // looked up is the string here, not the method name.
        return PropertyPersistence.ReadObject<PersistedMotionProfileBrakingRequirementsUnits>(sizerMotionProfile, "MotionProfileBrakingEnvironmentsUnits");
    }

    public PersistedElectricalBrakingRampData? GetElectricalBrakingRampData(SizerMotionProfile sizerMotionProfile)
    {
        return PropertyPersistence.ReadObject<PersistedElectricalBrakingRampData>(sizerMotionProfile, "ElectricalBrakingRampData");
    }
}
