/*
 * Looks up the 24 V electronics current consumption for an order number. It tries the line module
 * table first, then the active interface modules, and falls back to zero. The result carries the
 * caller's original order number.
 */
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Converter.DomainServices.Interfaces.Database;
using Siemens.Sizer.Significance;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleAndAIMConsumption
{
    public sealed class SS_GetLineModuleAndAimConsumption : ServiceBase<GetLineModuleAndAimConsumptionInput,GetLineModuleAndAimConsumptionResult>, ISS_GetLineModuleAndAimConsumption
    {
        private const uint CacheSize = 5;
        private readonly IDBAdapterForLineModules _lineModuleDb;

        public SS_GetLineModuleAndAimConsumption(IServiceInfrastructure serviceInfrastructure, IDBAdapterForLineModules lineModuleDb)
            : base(serviceInfrastructure, TaskPriority.Normal, CacheSize)
        {
            this._lineModuleDb = lineModuleDb;
        }

        protected override GetLineModuleAndAimConsumptionResult JobFunction(GetLineModuleAndAimConsumptionInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Cancellation is checked only here, before any database access.
            cancelToken.ThrowIfCancellationRequested();

            // Hyphens are stripped for the lookups only, so "AB-12-3" is searched as "AB123" while
            // the result keeps "AB-12-3".
            var orderNumber = input.OrderNumber.Replace("-", "");

            var lmDataFromDb = _lineModuleDb.GetLineModuleByOrderNumber(orderNumber);

            // The chain falls through to the interface module lookup whenever the line module
            // lookup yields no value. It ends with a zero consumption when neither lookup finds
            // anything.
            var consumption = lmDataFromDb?.ElectricalData.ElectronicsCurrentConsumption24V
                                  ?? _lineModuleDb.GetActiveInterfaceModule(orderNumber, string.Empty)?.ElectronicsCurrentConsumption24V
                                  ?? new SZDouble(0);

            return new GetLineModuleAndAimConsumptionResult(input.OrderNumber, consumption);
        }
    }
}
