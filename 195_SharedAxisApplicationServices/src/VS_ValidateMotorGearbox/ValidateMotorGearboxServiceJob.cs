/*
 * Reports a gearbox mismatch among several motors. Execute counts the distinct non-null gearbox
 * ids across the motors. It sets the flag only when more than one id is found and a tension torque
 * is present whose value is not zero. Every other case yields false.
 */
using Shared.Axis.ApplicationServices.VS_ValidateMotorGearbox;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using System.Linq;
using System.Threading;

namespace Shared.Axis.ApplicationServices.VS_ValidateMotorGearbox
{
    /// <summary>
    /// Defines the <see cref="ValidateMotorGearboxServiceJob" />.
    /// </summary>
    public class ValidateMotorGearboxServiceJob : ServiceJobExBase<ValidateMotorGearboxInput, ValidateMotorGearboxResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateMotorGearboxServiceJob"/> class.
        /// </summary>
        /// <param name="serviceInfrastructure">The serviceInfrastructure<see cref="IServiceInfrastructure"/>.</param>
        public ValidateMotorGearboxServiceJob(IServiceInfrastructure? serviceInfrastructure)
            : base(serviceInfrastructure)
        {
        }

        public override ValidateMotorGearboxResult Execute(ValidateMotorGearboxInput input, CancelableProgress<int>? progress, CancellationToken cancelToken)
        {
            // A null input or an empty motor list cannot disagree, so the result is false.
            if (input is null || !input.MotorData.Any())
            {
                return new ValidateMotorGearboxResult(false);
            }

            // Null ids are ignored before counting. For example, ids {A, A, null} count as 1,
            // while {A, B, null} count as 2.
            int distinctValuesgroupId = input.MotorData.Select(x => x.GetGearBoxId())
                                             .Where(x => x != null)
                                             .Distinct()
                                             .Count();

            if (distinctValuesgroupId > 1)
            {
                if (input.TensionTorque is not null)
                {
                    // This compares the inner numeric value of the torque. A torque of exactly 0
                    // gives false even when the gearboxes differ.
                    if (input.TensionTorque.Value!.Value != 0)
                    {
                        return new ValidateMotorGearboxResult(true);
                    }
                }
            }

            return new ValidateMotorGearboxResult(false);
        }

    }
}
