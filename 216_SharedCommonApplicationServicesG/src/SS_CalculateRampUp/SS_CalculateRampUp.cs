/*
 * Background service that turns a request holding a ramp-up calculator into a
 * CalculateRampUpResult. The base class is set up with low task priority and a request table size
 * of five, and JobFunction is the work it runs for each request. Invalid input does not throw: it
 * yields a result wrapping null, so callers must check RampUpResult before using it.
 */
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;

namespace Shared.Common.ApplicationServices.General.SS_CalculateRampUp
{
    /// <summary>
    /// Service with the task to calculate the ramp-up result
    /// </summary>
    public class SS_CalculateRampUp : ServiceBase<CalculateRampUpInput, CalculateRampUpResult>, ISS_CalculateRampUp
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SS_CalculateRampUp(IServiceInfrastructure serviceInfrastructure) : base(serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
        { }

        // ++++++++++++++++++++ service method ++++++++++++++++++++

        #region ServiceMethods

        private const int MaxRequestTableSize = 5;

        /// <inheritdoc />
        protected override CalculateRampUpResult JobFunction(CalculateRampUpInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (!CheckInputParameters(input))
            {
                return new CalculateRampUpResult(null);
            }
            // All calculation is delegated to the calculator carried in the input, and the
            // cancellation token is passed on so the calculator can see that this job was
            // cancelled.
            var result = input.RampUpCalculator.CalculateRampUp(cancelToken);
            var output = new CalculateRampUpResult(result);
            return output;
        }

        private bool CheckInputParameters(CalculateRampUpInput input)
        {
            // Both checks are needed because JobFunction dereferences the input and then its
            // calculator.
            if (input is null)
            {
                return false;
            }
            if (input.RampUpCalculator is null)
            {
                return false;
            }
            return true;
        }
        #endregion ServiceMethods
    }
}
