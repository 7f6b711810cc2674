// Missing from the first commit: the feature flags of the program (267 registers it for IFeatureService and
// IStaticFeatureService and hands it to FeatureFlags.Service): the mode of a feature from its stored conditions.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.ServiceLocation;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Platform.Services;

/// <summary>
/// A feature's mode is that of the first of its mode conditions (highest priority first) that holds; a feature without
/// conditions, or none of whose conditions holds, has its default mode. Modes are cached until <see cref="Clear"/> or
/// <see cref="RefreshAsync"/>, which tell the listeners that the feature context changed.
/// </summary>
public class FeatureService : IStaticFeatureService, IFeatureCache
{
    private readonly IFeatureConditionsStorage _storage;
    private readonly ConcurrentDictionary<Guid, FeatureMode> _modes = new();

    public FeatureService(IFeatureConditionsStorage storage)
    {
        _storage = storage;
    }

    public event EventHandler<FeatureContextEventArgs> FeatureContextChanged;

    public FeatureMode GetMode(Feature feature)
    {
        ArgumentNullException.ThrowIfNull(feature);
        return _modes.GetOrAdd(feature.Id, _ => Evaluate(feature));
    }

    public void Clear()
    {
        _modes.Clear();
        FeatureContextChanged?.Invoke(this, FeatureContextEventArgs.Empty);
    }

    public async Task RefreshAsync()
    {
        await _storage.RefreshAsync().ConfigureAwait(false);
        Clear();
    }

    public void Dispose()
    {
        _modes.Clear();
    }

    private FeatureMode Evaluate(Feature feature)
    {
        var conditions = _storage.GetKeyValue(feature.Id);
        var holding = conditions?.FeatureModeConditions
            .OrderByDescending(modeConditions => modeConditions.Priority)
            .FirstOrDefault(modeConditions => modeConditions.Evaluate(ServiceLocator.Current));

        return (holding == null ? null : Feature.GetFeatureModeThroughGuid(holding.ForFeatureMode)) ?? feature.GetDefaultMode();
    }
}
