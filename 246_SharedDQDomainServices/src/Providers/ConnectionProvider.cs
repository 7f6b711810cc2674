/*
 * Builds the DriveCLiQ connection list for a given set of current endpoints: each persisted
 * connection is refreshed, and then the connections from the predefined-connections provider are
 * appended. Each refreshed connection re-resolves its module and motor devices by endpoint Id. It
 * keeps a stored port only if the resolved endpoint still has it. It gets a recommended cable
 * length from the cable provider. Its cable articles get the cable speed looked up by order
 * number. The predefined provider is optional, and equality and hashing cover the persisted
 * connections and both providers.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Extensions;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.DomainServices.Providers;

/// <summary>
/// Provides DriveCLiQ connections based on persisted connections, persisted cables, predefined connections and predefined cables.
/// Since persisted connections and cables are not maintained, it is possible that endpoints, articles and cable dependencies of connections are outdated.
/// For that reason, connections are extended with current dependencies and up-to-date information.
/// </summary>
public sealed class ConnectionProvider : IConnectionProvider, ICloneable<IConnectionProvider>, IEquatable<ConnectionProvider>
{
    private readonly IEnumerable<DriveCliqConnection> _persistedConnections;
    private readonly IPredefinedConnectionsProvider _predefinedConnectionsProvider;
    private readonly ICableProvider _cableProvider;
    
    public ConnectionProvider(IEnumerable<DriveCliqConnection> persistedConnections, 
                              IPredefinedConnectionsProvider predefinedConnectionsProvider, 
                              ICableProvider cableProvider)
    {
        _persistedConnections = persistedConnections;
        _predefinedConnectionsProvider = predefinedConnectionsProvider;
        _cableProvider = cableProvider;
    }
    public IConnectionProvider Clone()
    {
        return new ConnectionProvider(
            _persistedConnections.CloneEnumerable()?.ToArray(),
            _predefinedConnectionsProvider.CloneSafe(),
            _cableProvider.CloneSafe()
        );
    }

    /// <summary>
    /// Refreshed persisted connections come first and predefined ones follow. A null endpoint
    /// sequence returns an empty list without touching either provider or the token.
    /// </summary>
    public IReadOnlyList<DriveCliqConnection> ProvideConnections(IEnumerable<DriveCliqEndpoint> endpoints, CancellationToken cancelToken)
    {
        if (endpoints == null)
        {
            return Array.Empty<DriveCliqConnection>();
        }
        cancelToken.ThrowIfCancellationRequested();
        // The collection expression drains the lazy iterator right here, so a cancellation raised
        // inside it surfaces during this call.
        List<DriveCliqConnection> completedConnections = [..CompletePersistedConnections(endpoints, cancelToken)];
        IReadOnlyList<DriveCliqConnection> predefinedConnections = GetPredefinedConnections(endpoints);
        completedConnections.AddRange(predefinedConnections);
        return completedConnections;
    }

    /// <summary>
    /// This iterator is lazy, and the endpoint sequence is searched twice for every persisted
    /// connection, so that sequence is enumerated repeatedly.
    /// </summary>
    private IEnumerable<DriveCliqConnection> CompletePersistedConnections(IEnumerable<DriveCliqEndpoint> endpoints,
                                                                          CancellationToken cancelToken)
    {
        foreach (DriveCliqConnection persisted in _persistedConnections)
        {
            cancelToken.ThrowIfCancellationRequested();
            // Matching is by Id only. If no current endpoint has the stored device's Id, moduleEnd
            // is null and the refreshed connection carries a null module device.
            DriveCliqEndpoint? moduleEnd = endpoints.FirstOrDefault(x => x.Id == persisted.ModuleEndDevice?.Id);
            // A persisted port is kept only when HasPort confirms it on the current endpoint;
            // otherwise the port is reset to Port.None.
            Port moduleEndPort = moduleEnd.HasPort(persisted.ModuleEndPort) ? persisted.ModuleEndPort : Port.None;
            DriveCliqEndpoint? motorEnd = endpoints.FirstOrDefault(x => x.Id == persisted.MotorEndDevice?.Id);
            Port motorEndPort = motorEnd.HasPort(persisted.MotorEndPort) ? persisted.MotorEndPort : Port.None;
            // The length is computed from the freshly resolved endpoints, so the stored
            // recommendation is always replaced, possibly by null.
            double? recommendedCableLength = _cableProvider.GetRecommendedCableLength(moduleEnd, motorEnd);

            yield return persisted with
            {
                ModuleEndDevice = moduleEnd,
                ModuleEndPort = moduleEndPort,
                MotorEndDevice = motorEnd,
                MotorEndPort = motorEndPort,
                RecommendedCableLength = recommendedCableLength,
                Articles = GetNewArticlesWithCableSpeed(persisted)
            };
        }
    }

    /// <summary>
    /// Returns a new list in the original order. Only DriveCLiQ cable articles are replaced by
    /// copies whose CableSpeed comes from the cable found by order number; other articles stay the
    /// same instances.
    /// </summary>
    private List<DriveCliqConnectionArticle> GetNewArticlesWithCableSpeed(DriveCliqConnection persisted)
    {
       List<DriveCliqConnectionArticle> articles = [];

        foreach (DriveCliqConnectionArticle article in persisted.Articles)
        {
            DriveCliqConnectionArticle newArticle;
            if (article.Type.IsDriveCliqCable())
            {
                DriveCliqCable cable = _cableProvider.GetDriveCliqCableByOrderNumber(article.OrderNumber);
                newArticle = article with
                {
                    CableSpeed = cable.Speed
                };
            }
            else
            {
                newArticle = article;
            }
            
            articles.Add(newArticle);
        }

        return articles;
    }

    /// <summary>
    /// The provider receives the endpoints materialised as an array, and a null provider
    /// contributes no connections.
    /// </summary>
    private IReadOnlyList<DriveCliqConnection> GetPredefinedConnections(IEnumerable<DriveCliqEndpoint> endpoints)
    {
        if (_predefinedConnectionsProvider == null) {
            return Array.Empty<DriveCliqConnection>();
        }
        return _predefinedConnectionsProvider.ProvidePredefinedConnections(endpoints.ToArray());
    }
    #region Equality

    public override bool Equals(object obj) => Equals(obj as ConnectionProvider);
    public bool Equals(ConnectionProvider? other)
    {
        if (ReferenceEquals(this, other)) return true;
        if (other is null) return false;
        
        // Persisted connections are compared with SequenceEquivalentSafe and the providers with
        // default equality; all three must agree.
        return _persistedConnections.SequenceEquivalentSafe(other._persistedConnections) &&
               EqualityComparer<IPredefinedConnectionsProvider?>.Default.Equals(_predefinedConnectionsProvider, other._predefinedConnectionsProvider) &&
               EqualityComparer<ICableProvider?>.Default.Equals(_cableProvider, other._cableProvider);
    }

    /// <summary>
    /// Hashes the same three members that Equals compares, so equal instances get equal hash codes.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(
        _persistedConnections.GetEnumerableHashCode(),
        _predefinedConnectionsProvider,
        _cableProvider
    );

    #endregion
}
