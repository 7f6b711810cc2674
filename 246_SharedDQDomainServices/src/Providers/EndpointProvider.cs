/*
 * Produces the endpoint list for a use case from stored partial endpoints. Each partial is
 * refreshed through the completers, and the result is filtered according to the main control unit.
 * It is then arranged for visualisation using the arrangement info provider. The filter and the
 * arranger come from factories that may return null, and in that case the list from the previous
 * stage passes through unchanged. Equality and hashing consider only the partial endpoints and the
 * arrangement info provider.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Interfaces;
using Siemens.Sizer.Significance;

namespace Shared.DQ.DomainServices.Providers;

/// <summary>
/// Provides DriveCliQ endpoints based on persisted endpoints and DriveCliQ status
/// Since persisted endpoints are not maintained, it is possible that they are outdated.
/// For that reason, endpoints are extended with current information.
/// </summary>
public sealed class EndpointProvider : IEndpointProvider, ICloneable<IEndpointProvider>, IEquatable<EndpointProvider>
{
    private readonly IEnumerable<DriveCliqEndpoint> _partialEndpoints;
    /// <summary>
    /// Used through TryFillEndpoint; when that fails for a partial, the partial is left out of the
    /// result.
    /// </summary>
    private readonly IEnumerable<IDriveCliqEndpointCompleter> _completers;
    private readonly IEndpointFilterFactory _filterFactory;
    private readonly IEndpointArrangerFactory _arrangerFactory;
    private readonly IDQArrangementInfoProvider _arrangementInfoProvider;

    public EndpointProvider(IEnumerable<DriveCliqEndpoint> partialEndpoints,
        IEnumerable<IDriveCliqEndpointCompleter> completers, IEndpointFilterFactory filterFactory,
        IEndpointArrangerFactory arrangerFactory, IDQArrangementInfoProvider arrangementInfoProvider)
    {
        _partialEndpoints = partialEndpoints;
        _completers = completers;
        _filterFactory = filterFactory;
        _arrangerFactory = arrangerFactory;
        _arrangementInfoProvider = arrangementInfoProvider;
    }

    /// <summary>
    /// Partial endpoints, completers and the arrangement info provider go through clone helpers,
    /// while both factories are handed over as the same instances.
    /// </summary>
    public IEndpointProvider Clone()
    {
        return new EndpointProvider(
            _partialEndpoints.CloneEnumerable()?.ToArray(), 
            _completers.CloneEnumerable(_ => _)?.ToArray(), 
            _filterFactory,
            _arrangerFactory,
            _arrangementInfoProvider.CloneSafe());
    }

    // IMP: Current implementation can lead to difficult bugs. Make sure this method will be called only once per use-case.
    public IReadOnlyList<DriveCliqEndpoint> ProvideEndpoints(CancellationToken cancelToken)
    {
        // This return happens before the cancellation check, so an empty store yields an empty
        // list even when the token is already cancelled.
        if (!_partialEndpoints.Any())
        {
            return Array.Empty<DriveCliqEndpoint>();
        }
        
        cancelToken.ThrowIfCancellationRequested();
        IReadOnlyList<DriveCliqEndpoint> endpoints = CompleteEndpoints(cancelToken).ToArray();
        // The main control unit is taken from the completed, unfiltered list and is then used to
        // create both the filter and the arranger.
        DriveCliqEndpoint mainControlUnit = endpoints.GetMainControlUnit();
        IReadOnlyList<DriveCliqEndpoint>? filteredEndpoints = _filterFactory.Create(mainControlUnit)?.Filter(endpoints).ToArray();
        endpoints = filteredEndpoints ?? endpoints;
        IReadOnlyList<DriveCliqEndpoint>? arrangedEndpoints = _arrangerFactory.CreateForVisualization(
            mainControlUnit, _arrangementInfoProvider)?.Arrange(endpoints);
        endpoints = arrangedEndpoints ?? endpoints;
        return endpoints;
    }

    /// <summary>
    /// Walks the partials lazily in their stored order, so the output keeps that order minus any
    /// partials that failed to fill.
    /// </summary>
    private IEnumerable<DriveCliqEndpoint> CompleteEndpoints(CancellationToken cancelToken)
    {
        foreach (DriveCliqEndpoint partial in _partialEndpoints)
        {
            cancelToken.ThrowIfCancellationRequested();
            // Endpoints in the default state are returned without filling
            if (partial.State == default(EndpointState))
            {
                yield return partial;
                continue;
            }
            if (!_completers.TryFillEndpoint(partial, out DriveCliqEndpoint filled))
            {
                continue;
            }
            yield return filled;
        }
    }
    #region Equality

    public override bool Equals(object obj) => Equals(obj as EndpointProvider);

    public bool Equals(EndpointProvider? other)
    {
        if (ReferenceEquals(this, other)) return true;
        if (other is null) return false;
        
        // Completers and both factories take no part in equality, so providers that differ only
        // there compare equal.
        return _partialEndpoints.SequenceEquivalentSafe(other._partialEndpoints) 
               && EqualityComparer<IDQArrangementInfoProvider?>.Default.Equals(_arrangementInfoProvider, other._arrangementInfoProvider);
    }

    public override int GetHashCode() => HashCode.Combine(
        _partialEndpoints.GetEnumerableHashCode(),
        _arrangementInfoProvider
    );

    #endregion
}
