/*
 * Immutable result of the mass inertia ratio check, created only through two factories. One
 * carries the external inertia sum, the ratio and a validation result; the other yields Irrelevant
 * with both numbers null.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainServices.MotorCalculations
{
    // represents the result of the "MassInertiaRatioCheck"
    internal readonly struct MassInertiaRatioCheckResults
    {
        private readonly double? sumOfExternalInertia;    //  Σ jex in kgm²
        private readonly double? inertiaRatio;            //  JM /J ex

        private MassInertiaRatioCheckResults(double? sumOfExtInertia, double? inertiaRatio, ValidationResult okMassInertiaRatio)
        {
            sumOfExternalInertia = sumOfExtInertia;
            this.inertiaRatio = inertiaRatio;
            OkMassInertiaRatio = okMassInertiaRatio;
        }

        /// <summary>
        /// Backs the irrelevant-status factory, so both numeric results read as null rather than
        /// zero.
        /// </summary>
        private MassInertiaRatioCheckResults(ValidationResult okMassInertiaRatio)
        {
            sumOfExternalInertia = null;
            inertiaRatio = null;
            OkMassInertiaRatio = okMassInertiaRatio;
        }

        public static MassInertiaRatioCheckResults CreateMassInertiaRatioCheckResults(double? sumOfExtInertia, double? inertiaRatio, ValidationResult okMassInertiaRatio) =>
            new MassInertiaRatioCheckResults(sumOfExtInertia, inertiaRatio, okMassInertiaRatio);

        public static MassInertiaRatioCheckResults CreateMassInertiaRatioCheckResults4StatusIrrelevant() =>
            new MassInertiaRatioCheckResults(ValidationResult.Irrelevant);

        //  Σ jex in kgm²
        public double? SumOfExternalInertia => sumOfExternalInertia;

        //  JM /J ex
        public double? InertiaRatio => inertiaRatio;

        /// <summary>
        /// Set by both constructors. A default-initialised struct bypasses them and holds the
        /// default ValidationResult with null numbers.
        /// </summary>
        public ValidationResult OkMassInertiaRatio { get; }
    }
}
