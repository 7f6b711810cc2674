/*
 * Runs the load discretizer carried by the input and wraps the discretized load it produces in a
 * result. A missing input, a missing discretizer or a null validation result from Calculate each
 * give a result holding a new empty DiscretizedLoad, so every path returns a non-null load.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using System.Threading;

namespace Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad
{
    public sealed class CalculateDiscretizedLoadJob : ServiceJobExBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult>
    {
        public CalculateDiscretizedLoadJob(IServiceInfrastructure serviceInfrastructure) : base(serviceInfrastructure)
        {
        }

        public override CalculateDiscretizedLoadResult Execute(CalculateDiscretizedLoadInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (input?.LoadDiscretizer == null)
                return new CalculateDiscretizedLoadResult(new DiscretizedLoad());

            progress?.Report(0, cancelToken);
            DiscretizedLoadValidationResult validationResult = input.LoadDiscretizer.Calculate();

            // A null validation result leaves progress at 0, because the 100 report comes only
            // after this check.
            if (validationResult == null)
                return new CalculateDiscretizedLoadResult(new DiscretizedLoad());

            progress?.Report(100, cancelToken);

            return new CalculateDiscretizedLoadResult(validationResult.DiscretizedLoad);
        }
    }
}
