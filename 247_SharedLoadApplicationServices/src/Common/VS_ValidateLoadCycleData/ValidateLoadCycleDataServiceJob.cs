/*
 * Validates a load cycle by running the input's load discretizer and keeping only whether the
 * discretization is valid. A missing input, a missing discretizer or a null validation result
 * gives LoadCycleIsValid false, so these cases read as invalid rather than failing. It makes the
 * same Calculate call as the discretized-load job but drops the load itself.
 */
using System.Threading;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;

namespace Shared.Load.ApplicationServices.Common.VS_ValidateLoadCycleData
{
    public class ValidateLoadCycleDataServiceJob : ServiceJobExBase<ValidateLoadCycleDataInput, ValidateLoadCycleDataResult>
    {
        public ValidateLoadCycleDataServiceJob(IServiceInfrastructure serviceInfrastructure) : base(serviceInfrastructure)
        {
        }

        public override ValidateLoadCycleDataResult Execute(ValidateLoadCycleDataInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (input?.LoadDiscretizer == null)
                return new ValidateLoadCycleDataResult();

            progress?.Report(0, cancelToken);
            DiscretizedLoadValidationResult validationResult = input.LoadDiscretizer.Calculate();

            if (validationResult == null)
                return new ValidateLoadCycleDataResult();

            progress?.Report(100, cancelToken);

            return new ValidateLoadCycleDataResult(validationResult.IsValid);
        }
    }
}
