// Missing service and job (190 registers them): possible gearbox, motor and converter series and their combinations, from 197's IPortfolioProductsProvider.
using System.Threading;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Axis.ApplicationServices.SS_GetPossibleProductSeriesAndCombinations
{
    /// <summary>
    /// The work is done by the job passed in, typically the job class below. The base receives a
    /// request cache size of 20.
    /// </summary>
    public sealed class SS_GetPossibleProductSeriesCombinations : ServiceBaseEx<GetPossibleProductSeriesAndCombinationsInput, GetPossibleProductSeriesAndCombinationsResult>
    {
        private const int MaxRequestCacheSize = 20;

        public SS_GetPossibleProductSeriesCombinations(IServiceJobEx<GetPossibleProductSeriesAndCombinationsInput, GetPossibleProductSeriesAndCombinationsResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
            : base(serviceJob, serviceInfrastructure, TaskPriority.Normal, MaxRequestCacheSize)
        {
        }
    }

    public sealed class GetPossibleProductSeriesCombinationsServiceJob : ServiceJobExBase<GetPossibleProductSeriesAndCombinationsInput, GetPossibleProductSeriesAndCombinationsResult>
    {
        private readonly IPortfolioProductsProvider _portfolioProductsProvider;

        public GetPossibleProductSeriesCombinationsServiceJob(IServiceInfrastructure serviceInfrastructure, IPortfolioProductsProvider portfolioProductsProvider)
            : base(serviceInfrastructure)
        {
            _portfolioProductsProvider = portfolioProductsProvider;
        }

        public override GetPossibleProductSeriesAndCombinationsResult Execute(GetPossibleProductSeriesAndCombinationsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // A null input is rejected before the provider is called.
            ArgumentNullException.ThrowIfNull(input, nameof(input));
            // The motor and frequency-converter query values go to the provider together with the
            // cancel token, so cancellation is handled inside the provider.
            var products = _portfolioProductsProvider.Provide(input.MotorQueryValues, input.FreqConvQueryValues, cancelToken);
            // The provider's five collections are passed through unchanged: the three option
            // lists, then the two combination lists.
            return new GetPossibleProductSeriesAndCombinationsResult(
                products.GearboxOptions,
                products.MotorOptions,
                products.FreqConvOptions,
                products.MotorFreqConvCombinations,
                products.MotorGearboxCombinations);
        }
    }
}
