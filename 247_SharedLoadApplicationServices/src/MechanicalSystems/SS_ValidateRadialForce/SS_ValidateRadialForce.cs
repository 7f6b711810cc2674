/*
 * Runs radial-force validation as a normal-priority service job with a request cache of five. It
 * validates the input's radial-force data and returns a clone of that data, taken after
 * validation, as the result.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Load.DomainServices.MechanicalSystems.ExtendedChecks;
using System.Threading;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_ValidateRadialForce
{
    public class SS_ValidateRadialForce : ServiceBase<ValidateRadialForceInput, ValidateRadialForceResult>, ISS_ValidateRadialForce
    {
        public SS_ValidateRadialForce(IServiceInfrastructure serviceInfrastructure)
        : base(serviceInfrastructure, TaskPriority.Normal, maxRequestCacheSize: 5)
        {
        }

        protected override ValidateRadialForceResult JobFunction(ValidateRadialForceInput input,
            CancelableProgress<int> progress,
            CancellationToken cancelToken)
        {
            // Cancellation is checked only before validation starts; once begun, validation and
            // cloning run to completion.
            cancelToken.ThrowIfCancellationRequested();
            // Validation runs before the clone, so the returned copy reflects the data's state
            // after validation.
            RadialForceValidator.ValidateRadialForce(input.RadialForceData);

            return new ValidateRadialForceResult(input.RadialForceData.Clone());
        }
    }
}
