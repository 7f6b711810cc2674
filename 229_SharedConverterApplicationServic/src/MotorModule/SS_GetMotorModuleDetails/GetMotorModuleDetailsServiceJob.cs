using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.CommonCalculations;
using System;
using System.Threading;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails
{
    /// <summary>
    /// Service job for <see cref="SS_GetMotorModuleDetails"/> service
    /// </summary>
    public class GetMotorModuleDetailsServiceJob : ServiceJobExBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>
    {
        private readonly IMotorModuleCalculationHelper _calculationHelper;

        /// <summary>
        /// Creates a new instance of <see cref="GetMotorModuleDetailsServiceJob"/>
        /// </summary>
        /// <param name="serviceInfrastructure">The <see cref="IServiceInfrastructure"/> needed for the service infrastucture.</param>
        /// <param name="calculationHelper">used for getting the motor module details</param>
        public GetMotorModuleDetailsServiceJob(IServiceInfrastructure serviceInfrastructure, IMotorModuleCalculationHelper calculationHelper) : base(serviceInfrastructure)
        {
            _calculationHelper = calculationHelper;
        }

        /// <summary>
        /// Executes the job by doing the work.
        /// </summary>
        /// <param name="input">The <see cref="GetMotorModuleDetailsInput"/> with the input data.</param>
        /// <param name="progress">The <see cref="CancelableProgress{TProgressType}"/> to which the job should report the progress.</param>
        /// <param name="cancelToken">The <see cref="CancellationToken"/> that can be used to cancel a long-lasting task.</param>
        /// <returns>The result of the job.</returns>
        public override GetMotorModuleDetailsResult Execute(GetMotorModuleDetailsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // A null input is passed on as a null calculations input, so null handling and
            // cancellation are left to the helper; no progress is reported here.
            return _calculationHelper.GetMotorModuleDetails(input?.MotorModuleCalculationsInput, cancelToken);
        }
    }
}
