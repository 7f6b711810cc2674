/*
 * Runs a load-characteristic calculation as a low-priority service job. JobFunction returns a
 * result wrapping null when either the input or its calculator is missing. Otherwise it checks for
 * cancellation and wraps whatever the calculator's Calculate returns, which may itself be null.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Load.DomainModel.LoadCharacteristic;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using System.Threading;

namespace Shared.Load.ApplicationServices.LoadCharacteristic.VS_ValidateLoadCharacteristic
{
    /// <inheritdoc />
    public class VS_ValidateLoadCharacteristic : ServiceBase<ValidateLoadCharacteristicInput, ValidateLoadCharacteristicResult>, IVS_ValidateLoadCharacteristic
    {
        /// <summary>
        /// Passed to the base constructor together with TaskPriority.Low; ServiceBase decides what
        /// the limit does.
        /// </summary>
        const uint MaxRequestTableSize = 5;

        /// <inheritdoc />
        public VS_ValidateLoadCharacteristic(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure, Shared.Common.ApplicationServices.Commons.TaskScheduling.TaskPriority.Low, MaxRequestTableSize)
        {
        }

        /// <inheritdoc />
        protected override ValidateLoadCharacteristicResult JobFunction(ValidateLoadCharacteristicInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // The null-conditional covers both a null input and a null calculator, so neither case
            // throws.
            if (input?.LoadCharacteristicCalculator == null)
            {
                return new ValidateLoadCharacteristicResult(null);
            }

            // Cancellation is checked only once, before Calculate starts, so a calculation already
            // running is not interrupted from here.
            cancelToken.ThrowIfCancellationRequested();

            LoadCharacteristicData? result = input.LoadCharacteristicCalculator.Calculate();
            return new ValidateLoadCharacteristicResult(result);
        }
    }
}
