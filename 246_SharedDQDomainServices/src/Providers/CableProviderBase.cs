/*
 * Chooses DRIVE-CLiQ cables for connections set to the basic cable option. SelectRecommendedCables
 * first resets each connection it is given, which refreshes the recommended length through the
 * derived class and drops bundled articles. It then builds a query from each connection's end
 * devices, ports and length, and asks the injected IQueryDQCablesByConfig for candidate cables.
 * The best candidate replaces the connection's articles. Connections without a length or with
 * another option keep what they had.
 */
using Siemens.Sizer.Significance;

using Shared.DQ.DomainModel;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;


namespace Shared.DQ.DomainServices.Providers;

public abstract class CableProviderBase : ICableProvider, ICloneable<ICableProvider>
{
   protected readonly IQueryDQCablesByConfig _query;



   protected CableProviderBase(IQueryDQCablesByConfig query)
   {
      _query = query;
   }



   /// <summary>
   /// Returns 5.0 when at least one end lies outside the cabinet, and 1.0 when both ends are
   /// cabinet internal or either end is null. For example, an internal module end with an external
   /// motor end gives 5.0.
   /// </summary>
   public virtual double GetDefaultCableLength(DriveCliqEndpoint moduleEnd, DriveCliqEndpoint motorEnd)
   {
      if (moduleEnd == null || motorEnd == null) return 1.0;

      return (!moduleEnd.IsCabinetInternal || !motorEnd.IsCabinetInternal) ? 5.0 : 1.0;
   }



   public abstract ICableProvider Clone();



   /// <summary>
   /// ResetCable uses this to refresh a basic connection's length. A null result makes
   /// GetRecommendedCable skip that connection.
   /// </summary>
   public abstract double? GetRecommendedCableLength(DriveCliqEndpoint moduleEnd, DriveCliqEndpoint motorEnd);



   /// <summary>
   /// Select cable depending on side and length config manually set
   /// </summary>
   /// <param name="connectionsToUpdate"> Connections with node's endpoints and manual side and length config</param>
   /// <param name="endpoints"> Endpoints with node's endpoints and side and length config</param>
   /// <param name="allConnections">All connections including manual ones</param>
   /// <param name="cancelToken"> cancellation token to request operation's cancellation </param>
   /// <returns>Connections updated with recommended cable</returns>
   public IEnumerable<DriveCliqConnection> SelectRecommendedCables(IEnumerable<DriveCliqConnection> connectionsToUpdate, 
      IEnumerable<DriveCliqEndpoint> endpoints, IEnumerable<DriveCliqConnection> allConnections, 
      CancellationToken cancelToken)
   {
      if (connectionsToUpdate == null || endpoints == null || allConnections == null) return Array.Empty<DriveCliqConnection>();

      var updaterState = new ConnectionUpdaterState(allConnections, connectionsToUpdate);


      // Every connection is reset before any cable is picked, so the second pass builds its
      // queries from the state left after all resets.
      foreach (var connection in updaterState.ConnectionsToUpdate)
      {
         var resetted = ResetCable(connection);

         updaterState.Update(connection, resetted);
      }



      foreach (var connection in updaterState.ConnectionsToUpdate)
      {
         // Cancellation is checked only in the selection pass, not while resetting.
         cancelToken.ThrowIfCancellationRequested();

         var recommendedCable = GetRecommendedCable(connection, endpoints, updaterState.AllConnections);
         var updated = SetCable(connection, recommendedCable);

         updaterState.Update(connection, updated);
      }

      return updaterState.ConnectionsToUpdate;
   }



   private DriveCliqConnection ResetCable(DriveCliqConnection connection)
   {
      var provideOption = connection.CableConnectorsConfiguration?.CableConfigurationOption;

      //** Reset Valid Cables of Connection to prevent invalid cables from being stored in file
      if (provideOption == CableConfigurationOptions.Basic)
      {
         return connection with
         {
            RecommendedCableLength = GetRecommendedCableLength(connection.ModuleEndDevice, connection.MotorEndDevice),
            Articles = connection.Articles.Where(x => !x.IsBundled).ToArray()
         };
      }

      return connection;
   }



   private DriveCliqConfiguratorCableResult GetRecommendedCable(DriveCliqConnection connection, IEnumerable<DriveCliqEndpoint> endpoints, IEnumerable<DriveCliqConnection> allConnections)
   {
      var provideOption = connection.CableConnectorsConfiguration?.CableConfigurationOption;
      // Returns null when there is no recommended length or the option is not basic, and SetCable
      // then leaves the connection unchanged. This guard is also what lets CreateQueryInput read
      // RecommendedCableLength.Value.
      if (connection.RecommendedCableLength is null || provideOption != CableConfigurationOptions.Basic)
      {
         return null;
      }

      var queryInput = CreateQueryInput(connection, endpoints, allConnections);

      var cableQueryResult = _query.GetDQCables(queryInput);
      string prevOrderNumber = connection.Articles.FirstOrDefault()?.OrderNumber;

      // A descending sort on booleans puts true first. Candidates of the same type as the first
      // current article win, then bundled cables beat non-bundled ones. An empty query result
      // yields null.
      return cableQueryResult
         .OrderByDescending(x => DriveCliqCableHelper.HaveSameType(x.Cable.OrderNumber, prevOrderNumber))
         .ThenByDescending(x => x.Cable.IsBundled).FirstOrDefault();
   }



   private static DriveCliqConnection SetCable(DriveCliqConnection connection, DriveCliqConfiguratorCableResult cableResult)
   {
      if (cableResult is null)
      {
         return connection;
      }

      // Replaces all existing articles with a single basic cable article that carries the
      // candidate's order number, bundled flag, provider endpoint and resulting length.
      var article = new DriveCliqConnectionArticle(string.Empty, cableResult.Cable.OrderNumber, ArticleAtConnectionType.BasicDriveCliQCable, cableResult.Cable.IsBundled,
         cableResult.Cable.ProviderEndpointId, new SZDouble(cableResult.Length), Speed.Megabit);

      return connection with { Articles = new[] { article } };
   }



   public DriveCliqCable GetDriveCliqCableByOrderNumber(string orderNumber)
   {
      return _query.GetCableByOrderNumber(orderNumber);
   }



   private static CableQueryInput CreateQueryInput(DriveCliqConnection connection, IEnumerable<DriveCliqEndpoint> endpoints,
      IEnumerable<DriveCliqConnection> allConnections)
   {
      var recommendedLengthMeters = connection.RecommendedCableLength.Value;
      var has24VCore = DriveCliqCableHelper.Is24VCoreNeeded(connection.ModuleEndDevice, connection.MotorEndDevice);
      GetConnectors(connection, out var moduleEndConnectors, out var motorEndConnectors);

      // The current connection is left out of Connections, so its own bundled article doesn't
      // count as already taken by another connection.
      var bundledCableInput = new BundledCableQueryInput
      {
         Endpoints = endpoints,
         Connections = allConnections.Except(connection).ToArray(),

         ModuleEndId = connection.ModuleEndDevice.Id,
         ModuleEndConnectors = moduleEndConnectors,
         MotorEndId = connection.MotorEndDevice.Id,
         MotorEndConnectors = motorEndConnectors,

         Length = recommendedLengthMeters,
         Has24VCore = has24VCore
      };

      return new CableQueryInput
      {
         ArticleType = ArticleAtConnectionType.BasicCable,
         ModuleEndConnectors = moduleEndConnectors,
         MotorEndConnectors = motorEndConnectors,
         Length = recommendedLengthMeters,
         Has24VCore = has24VCore,

         BundledCableInput = bundledCableInput
      };
   }



   private static void GetConnectors(DriveCliqConnection connection, out IList<DriveCliqConnector> moduleEndConnectors,
      out IList<DriveCliqConnector> motorEndConnectors)
   {
      // The handler sees only the two end devices and no accessories.
      var handler = new DriveCliqConnectorHandler(new[] { connection.ModuleEndDevice, connection.MotorEndDevice },
                                                            Array.Empty<DriveCliqAccessory>());

      (moduleEndConnectors, motorEndConnectors) = handler.GetDriveCliqConnectorsForBasicCable(
         connection.ModuleEndDevice.Id, connection.ModuleEndPort,
         connection.MotorEndDevice.Id, connection.MotorEndPort,
         CableConfigurationOptions.Basic);
   }

   /// <summary>
   /// Any two CableProviderBase instances compare equal whatever their derived type, and the
   /// constant hash stays consistent with that.
   /// </summary>
   public override bool Equals(object obj)
   {
      return this == obj || obj is CableProviderBase;
   }

   public override int GetHashCode()
   {
      return 0;
   }
}
