using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices.Interfaces;
using Shared.DQ.DomainServices.Interfaces.Database;


namespace Shared.DQ.DomainServices.Queries;

/// <summary>
/// Queries the DQ DB regarding which cables are available for
/// a given configuration of endpoint properties, like length.
/// </summary>
/// <remarks>
/// Bundled cables for line and motor module connections aren't available in the DRIVE-CLiQ configurator yet
/// and probably also won't be included in the future, but we need them in Sizer D&P.
/// Therefore, <see cref="QueryDQBundledCables"/>, which
/// only handles bundled cables, is used as a separate API.
/// </remarks>
public sealed class QueryDQCablesByConfig : IQueryDQCablesByConfig
{
   private readonly IDBAdapterForDriveCliq _dbAdapter;
   private readonly QueryDQBundledCables _queryBundledCables;
   private readonly DriveCliqLengthConfigurator _lengthConfigurator;



   public QueryDQCablesByConfig(IDBAdapterForDriveCliq dbAdapter)
   {
      _dbAdapter = dbAdapter;
      _queryBundledCables = new QueryDQBundledCables(_dbAdapter);
      _lengthConfigurator = new();
   }



   public IReadOnlyList<DriveCliqConfiguratorCableResult> GetDQCables(CableQueryInput input)
   {
      // NaN, zero and negative lengths return no results before any query is made.
      if (input == null || double.IsNaN(input.Length) || Compare.Double.IsLowerOrEqual(input.Length, 0.0))
      {
         return Array.Empty<DriveCliqConfiguratorCableResult>();
      }

      var driveCliqCables = QueryCables(input);

      return CreateCableResults(driveCliqCables, input.Length);
   }



   public DriveCliqCable GetCableByOrderNumber(string orderNumber)
   {
      return _dbAdapter.GetDriveCliqCableByOrderNumber(orderNumber);
   }



   private List<DriveCliqCable> QueryCables(CableQueryInput input)
   {
      var driveCliqCables = new List<DriveCliqCable>(20);

      // Bundled cables are only offered when a cable is requested, and they come before orderable
      // ones so they win ties in later ordering.
      if (input.ArticleType == ArticleAtConnectionType.BasicCable)
      {
         var bundledCables = QueryBundledCables(input);
         driveCliqCables.AddRange(bundledCables);
      }

      var orderableCables = QueryOrderableCables(input);
      driveCliqCables.AddRange(orderableCables);

      return driveCliqCables;
   }



   private IEnumerable<DriveCliqCable> QueryBundledCables(CableQueryInput input)
   {
      // The comparer ranks providers by module end and motor end id, so the same bundled order
      // number offered by both ends keeps one preferred provider.
      var comparer = new BundledCableProviderComparer(input.BundledCableInput?.ModuleEndId, input.BundledCableInput?.MotorEndId);

      return _queryBundledCables.GetAvailableBundledCables(input.BundledCableInput)
         .OrderBy(x => x.FixedLength)
         .ThenBy(x => x.ProviderEndpointId, comparer)
         .DistinctBy(x => x.OrderNumber);
   }



   private IEnumerable<DriveCliqCable> QueryOrderableCables(CableQueryInput input)
   {
      return _dbAdapter.GetRelevantDriveCliqCables(input.ModuleEndConnectors, input.MotorEndConnectors, input.Length, input.Has24VCore, input.IsTrailable)
         .OrderByDescending(x => x.LengthStep == DriveCliqLengthStep.Fixed )
         .ThenBy(x => x.FixedLength);
   }



   /// <remarks>
   /// Calls <see cref="DriveCliqLengthConfigurator.CreateOrderNumber"/> 
   /// for conditionally retrieved cables.
   /// </remarks>
   private DriveCliqConfiguratorCableResult[] CreateCableResults(IEnumerable<DriveCliqCable> driveCliqCables, double inputLength)
   {
      return driveCliqCables.Select(driveCliqCable =>
      {
         var newOrderNumber = driveCliqCable.OrderNumber;
         double resultingLengthInMeter;

         //** Conditionally configured cable
         if (driveCliqCable.LengthStep != DriveCliqLengthStep.Fixed)
         {
            // The order number encodes the requested length rounded to the cable's length step, so
            // the real length is read back from it rather than taken from the input.
            newOrderNumber = _lengthConfigurator.CreateOrderNumber(driveCliqCable.OrderNumber, inputLength, driveCliqCable.LengthStep);
            resultingLengthInMeter = _lengthConfigurator.ParseOrderNumber(newOrderNumber);
         }
         else
         {
            // A fixed cable without a stored length reports 0.0.
            resultingLengthInMeter = driveCliqCable.FixedLength?.Value ?? 0.0;
         }

         // Cloned so that changing the order number does not alter the cable instance returned by
         // the query.
         var clone = driveCliqCable.Clone();
         clone.OrderNumber = newOrderNumber;
         return new DriveCliqConfiguratorCableResult(clone, resultingLengthInMeter);
      }).ToArray();
   }
}
