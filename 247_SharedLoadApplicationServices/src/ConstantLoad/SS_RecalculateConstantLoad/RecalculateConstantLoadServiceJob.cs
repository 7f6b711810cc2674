/*
 * Completes constant load data from speed: when power is the input it derives torque, and
 * otherwise it derives power from torque. Execute first rejects a NaN or zero speed and in that
 * case zeroes the derived value. Otherwise it turns the absolute speed into an angular term and
 * divides power by it or multiplies torque by it. The updated data is returned inside the result.
 */
using System;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using System.Threading;
using Siemens.Sizer.Significance;

namespace Shared.Load.ApplicationServices.ConstantLoad.SS_RecalculateConstantLoad
{
    public class RecalculateConstantLoadServiceJob : ServiceJobExBase<RecalculateConstantLoadInput, RecalculateConstantLoadResult>
    {
        /// <summary>
        /// 2π/60, about 0.10472, scales a per-minute revolution count to radians per second; a
        /// speed of 1500 gives about 157.08.
        /// </summary>
        private const double SpeedFactor = (2 * Math.PI) / 60;

        public RecalculateConstantLoadServiceJob(IServiceInfrastructure serviceInfrastructure) : base(serviceInfrastructure)
        {
        }

        public override RecalculateConstantLoadResult Execute(RecalculateConstantLoadInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (IsInvalidSpeed(input.ConstantLoadData.Speed))
                return new RecalculateConstantLoadResult(ResetOtherValueToZero(input.ConstantLoadData));

            // Math.Abs makes the sign of the speed irrelevant, so -1500 and 1500 give the same
            // term.
            var speedTerm = Math.Abs(input.ConstantLoadData.Speed) * SpeedFactor;
            var constantData = input.ConstantLoadData.ConstantLoadInputType == InputType.Power ? 
                                    CalculateTorqueFromPower(input.ConstantLoadData, speedTerm) :
                                        CalculatePowerFromTorque(input.ConstantLoadData, speedTerm);

            return new RecalculateConstantLoadResult(constantData);
        }

        private ConstantLoadData CalculateTorqueFromPower(ConstantLoadData data, double speedTerm)
        {
            // For example, power 15000 at speed 1500 gives 15000 / 157.08 ≈ 95.49. A zero,
            // negative or NaN power gives torque 0.
            data.Torque = IsPositiveNumber(data.Power) ? data.Power / speedTerm : 0;
            return data;
        }

        private ConstantLoadData CalculatePowerFromTorque(ConstantLoadData data, double speedTerm)
        {
            data.Power = IsPositiveNumber(data.Torque) ? data.Torque * speedTerm : 0;
            return data;
        }

        private ConstantLoadData ResetOtherValueToZero(ConstantLoadData data)
        {
            if (data.ConstantLoadInputType == InputType.Power)
                data.Torque = 0;
            else
                data.Power = 0;

            return data;
        }

        /// <summary>
        /// A zero speed would make CalculateTorqueFromPower divide by zero, so it is caught here
        /// before any speed term is formed.
        /// </summary>
        private bool IsInvalidSpeed(double speed) => double.IsNaN(speed) || Compare.Double.IsEqual(speed, 0d);

        private bool IsPositiveNumber(double value) => !double.IsNaN(value) && Compare.Double.IsGreater(value, 0);
    }
}
