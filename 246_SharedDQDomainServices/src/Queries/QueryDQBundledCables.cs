/*
 * Finds bundled cables that each endpoint can still provide for one connection. For every endpoint
 * it queries the database, using the endpoint's converter order number when one is set. It then
 * removes cables whose order numbers other connections already use as bundled articles from that
 * same endpoint. The survivors are tagged with the providing endpoint. Invalid input gives an
 * empty result.
 */
using Shared.DQ.DomainModel;
using Shared.DQ.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons.DriveCliq;

namespace Shared.DQ.DomainServices.Queries;

public sealed class QueryDQBundledCables
{
   private readonly IDBAdapterForDriveCliq _dbAdapter;


   public QueryDQBundledCables(IDBAdapterForDriveCliq driveCliqDbAdapter)
   {
      _dbAdapter = driveCliqDbAdapter;
   }



   public IEnumerable<DriveCliqCable> GetAvailableBundledCables(BundledCableQueryInput input)
   {
      if (!CheckInput(input)) return Array.Empty<DriveCliqCable>();

      return input.Endpoints.SelectMany(endpoint => QueryBundledCablesOfEndpoint(endpoint, input));
   }



   private IEnumerable<DriveCliqCable> QueryBundledCablesOfEndpoint(DriveCliqEndpoint endpoint, BundledCableQueryInput input)
   {
      var orderNumber = endpoint.OrderNumber;
      // When the converter order number is present, it replaces the endpoint's own order number in
      // the database query.
      if (endpoint.AdditionalProps.TryGet(EndpointProperties.ConverterOrderNumber, out string converterOrderNumber))
      {
         orderNumber = converterOrderNumber;
      }

      var availableBundledCables = _dbAdapter.GetRelevantDriveCliqBundledCables(
            orderNumber, string.Empty, 
            input.ModuleEndConnectors, input.MotorEndConnectors, 
            input.Length, input.Has24VCore);

      // Bundled articles are counted as used only when the same endpoint provides them, so one
      // cable type may still come from a different endpoint.
      var orderNumbersOfAlreadyAddedBundledCables = from connection in input.Connections
                                                    from article in connection.Articles
                                                    where article.IsBundled && article.ProviderEndpointId == endpoint.Id
                                                    select article.OrderNumber;

      // ExceptBy also keeps only the first cable per order number.
      var filteredQueryResult = availableBundledCables.ExceptBy(orderNumbersOfAlreadyAddedBundledCables, cable => cable.OrderNumber);
      foreach (var item in filteredQueryResult)
      {
         item.ProviderEndpointId = endpoint.Id;
      }

      return filteredQueryResult;
   }



   private static bool CheckInput(BundledCableQueryInput input)
   {
      return input != null
         && input.Endpoints != null && input.Connections != null
         && input.ModuleEndConnectors != null && input.MotorEndConnectors != null;
   }
}
