/*
 * Works out which parallel line module options apply to a drive type and its motor module
 * constructions, and whether the requested number of parallel line modules fits any of them. The
 * job checks its input first, reports progress at 1 and then 100 around one call to the
 * calculation helper, and returns the helper's entries together with a support flag. The service
 * class hands this job to the shared service base at very high priority with a request table size
 * of 10.
 */
using System.Linq;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Converter.ApplicationServices.LineModule.CommonCalculations;
using Shared.Converter.DomainModel.LineModule;
using System.Threading;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetDimensioningSpecifications
{
    public class GetDimensioningSpecificationsServiceJob : ServiceJobExBase<GetDimensioningSpecificationsInput, GetDimensioningSpecificationsResult>
    {
        private readonly IParallelLineModuleCalculationHelper _parallelLineModuleCalculationHelper;

        public GetDimensioningSpecificationsServiceJob(IServiceInfrastructure serviceInfrastructure, IParallelLineModuleCalculationHelper parallelLineModuleCalculationHelper) : base(serviceInfrastructure)
        {
            _parallelLineModuleCalculationHelper = parallelLineModuleCalculationHelper;
        }

        public override GetDimensioningSpecificationsResult Execute(GetDimensioningSpecificationsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // A null or empty construction list returns an empty info array marked as supported,
            // and the helper is never called.
            if (!CheckInputParameters(input))
            {
                return new GetDimensioningSpecificationsResult()
                {
                    ParallelLineModuleInfo = new ParallelLineModuleInfo[0],
                    IsNumberOfParallelLineModulesSupported = true
                };
            }

            double percentage = 1;
            progress?.Report((int)percentage, cancelToken);

            var parallelLineModuleInfos = _parallelLineModuleCalculationHelper.GetParallelLineModuleInfo(input.Type, input.MotorModuleConstructions);

            percentage = 100;
            progress?.Report((int)percentage, cancelToken);

            // One matching entry is enough. For example, entries with MaxParallel 2 and 4 and a
            // request for 3 give true because of the second entry. An empty helper result also
            // counts as supported.
            var isSupported = parallelLineModuleInfos.Length == 0 || parallelLineModuleInfos.Any(x => input.NumberOfParallelLineModules <= x.MaxParallel);

            return new GetDimensioningSpecificationsResult
            {
                ParallelLineModuleInfo = parallelLineModuleInfos,
                IsNumberOfParallelLineModulesSupported = isSupported
            };
        }

        private static bool CheckInputParameters(GetDimensioningSpecificationsInput input)
        {
            if (input.MotorModuleConstructions == null)
            {
                return false;
            }

            if (input.MotorModuleConstructions.Count == 0)
            {
                return false;
            }

            return true;
        }
    }

    public class SS_GetDimensioningSpecifications : ServiceBaseEx<GetDimensioningSpecificationsInput, GetDimensioningSpecificationsResult>
    {
        private const int MaxRequestTableSize = 10;

        public SS_GetDimensioningSpecifications(IServiceJobEx<GetDimensioningSpecificationsInput, GetDimensioningSpecificationsResult> serviceJob, IServiceInfrastructure serviceInfrastructure) : base(serviceJob, serviceInfrastructure, TaskPriority.VeryHigh, MaxRequestTableSize)
        {
        }
    }
}
