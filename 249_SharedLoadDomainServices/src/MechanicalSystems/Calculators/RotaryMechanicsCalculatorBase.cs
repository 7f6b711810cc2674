/*
 * Base for rotary mechanics: no per-rotation scaling is applied, and there is no anti-slip
 * acceleration limit.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators {
    public abstract class RotaryMechanicsCalculatorBase : MechanicalCalculatorBase {

        protected RotaryMechanicsCalculatorBase(IList<ParameterValue> parameterValues, LoadDistribution loadDistribution) : base(parameterValues, loadDistribution) {
        }

        /// <summary>
        /// A value of 1 makes the base skip the per-rotation division.
        /// </summary>
        protected override double GetDistancePerRotation() {
            return 1;
        }

        public override double GetAntiSlipAccelerationLimit() {
            return 0;
        }
    }
}
