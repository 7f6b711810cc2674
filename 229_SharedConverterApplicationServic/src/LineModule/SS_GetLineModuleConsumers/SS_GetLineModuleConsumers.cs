/*
 * Builds the 24 V consumer lists for a line module configuration. The input line module is copied
 * once per parallel connection and each active interface module is copied once, with every copy's
 * OwnConsumption filled from the database. The result also carries the line module type, or
 * Irrelevant when the module is unknown.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using System.Threading;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleConsumers
{
    public sealed class SS_GetLineModuleConsumers : ServiceBase<GetLineModuleConsumersInput,GetLineModuleConsumersResult>, ISS_GetLineModuleConsumers
    {
        private const uint CacheSize = 5;

        private readonly IDBAdapterForLineModules _dbForLm;

        public SS_GetLineModuleConsumers(IServiceInfrastructure serviceInfrastructure, IDBAdapterForLineModules dbForLm)
            : base(serviceInfrastructure, TaskPriority.Normal, CacheSize)
        {
            _dbForLm = dbForLm;
        }

        protected override GetLineModuleConsumersResult JobFunction(GetLineModuleConsumersInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();

            var result = new GetLineModuleConsumersResult();

            // A null input gives an empty result with no database access.
            if (input == null)
            {
                return result;
            }

            // One lookup serves every parallel copy and the type assignment below.
            var lmProducDataFromDB = _dbForLm.GetLineModuleByOrderNumber( input.LineModule.OrderNumber.Replace("-", ""));

            // Three connections add three identical entries, and zero or a negative count adds
            // none.
            for (var i=0;  i < input.NumberOfParallelConnections; i ++ )
            {
                // The with expression produces a modified copy, so input.LineModule itself is left
                // unchanged. An unknown order number sets OwnConsumption to 0.
                result.LineModuleConsumers.Add((input.LineModule with {OwnConsumption = lmProducDataFromDB?.ElectricalData.ElectronicsCurrentConsumption24V.Value ?? 0})); 
            }

            foreach (var aimLmConsumer in input.ActiveInterfaceModules)
            {
                var aimProductData = _dbForLm.GetActiveInterfaceModule(aimLmConsumer.OrderNumber.Replace( "-", ""), string.Empty);

                // Each interface module is still added when it is not found in the database, with
                // OwnConsumption 0.
                result.AimConsumers.Add((aimLmConsumer with { OwnConsumption = aimProductData?.ElectronicsCurrentConsumption24V?.Value ?? 0}));
            }

            result.LineModuleType = lmProducDataFromDB?.GeneralData.LineModuleType ?? Shared.Common.DomainModel.Commons.Enums.LineModule.Irrelevant;
            return result;
        }
    }
}
