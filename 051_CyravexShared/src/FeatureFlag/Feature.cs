/*
 * Keeps a static registry from feature ids to FeatureMode objects; subclasses register through
 * Create, and lookup by id returns null for an unregistered id. GetDefaultMode reads the
 * subclass's DefaultMode by reflection.
 */
using System.Reflection;

namespace Cyravex.Shared.FeatureFlag;

public abstract class Feature
{
    private static readonly Dictionary<Guid, FeatureMode> FeatureModes = new Dictionary<Guid, FeatureMode>();

    public abstract Guid Id { get; }

    protected static FeatureMode Create(Guid id)
    {
        var mode = new FeatureMode(id);
        // Calling Create again with the same id replaces the earlier mode.
        FeatureModes[id] = mode;

        return mode;
    }

    public static FeatureMode GetFeatureModeThroughGuid(Guid id)
    {
        if (FeatureModes.TryGetValue(id, out var mode))
        {
            return mode;
        }

        return null;
    }

    public FeatureMode GetDefaultMode()
    {
        // First throws if the runtime type has no public static property named DefaultMode.
        return (FeatureMode)GetType()
            .GetProperties(BindingFlags.Static | BindingFlags.Public)
            .First(x => x.Name.Equals("DefaultMode"))
            .GetValue(this);
    }
}
