using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion.Norms;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Calculators;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

namespace Shared.Load.DomainServices.MotionProfile.MotionProfileValidation
{
    /// <summary>
    /// This helpers class is being used to validate Motion Profile inputs.
    /// </summary>
    public static class ValidatorHelpers
    {
        /// <summary>
        /// Determines whether [there are missing parameters] [the specified par 1].
        /// </summary>
        /// <param name="par1">The par 1.</param>
        /// <param name="par2">The par 2.</param>
        /// <param name="par3">The par 3.</param>
        /// <param name="par4">The par 4.</param>
        /// <returns>
        ///   <c>true</c> if [there are missing parameters] [the specified par 1]; otherwise, <c>false</c>.
        /// </returns>
        private static bool AreThereMissingParameters(double par1, double par2, double par3, double par4)
        {
            // NaN marks a value that has not been entered, so any NaN here means the range cannot
            // be worked out.
            return double.IsNaN(par1) || double.IsNaN(par2) || double.IsNaN(par3) || double.IsNaN(par4);
        }

        /// <summary>
        /// Determines whether [there are missing parameters] [the specified par 1].
        /// </summary>
        /// <param name="par1">The par 1.</param>
        /// <param name="par2">The par 2.</param>
        /// <param name="par3">The par 3.</param>
        /// <returns>
        ///   <c>true</c> if [there are missing parameters] [the specified par 1]; otherwise, <c>false</c>.
        /// </returns>
        private static bool AreThereMissingParameters(double par1, double par2, double par3)
        {
            return double.IsNaN(par1) || double.IsNaN(par2) || double.IsNaN(par3);
        }

        /// <summary>
        /// Determines whether [there are missing parameters] [the specified par 1].
        /// </summary>
        /// <param name="par1">The par 1.</param>
        /// <param name="par2">The par 2.</param>
        /// <returns>
        ///   <c>true</c> if [there are missing parameters] [the specified par 1]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool AreThereMissingParameters(double par1, double par2)
        {
            return double.IsNaN(par1) || double.IsNaN(par2);
        }

        /// <summary>
        /// Gets the min max value of the parameter.
        /// </summary>
        /// <param name="editedParameter">The edited parameter.</param>
        /// <param name="validatorFunction">The validator function.</param>
        private static double MinMax(PhysicalParameter editedParameter, MotionDynamics validatorFunction)
        {
            switch (editedParameter)
            {
                // Time is read as a plain double, while the other quantities are read through
                // their Value.
                case PhysicalParameter.Time: return validatorFunction.Time;
                case PhysicalParameter.Distance: return validatorFunction.Distance.Value;
                case PhysicalParameter.Speed: return validatorFunction.Speed.Value;
                case PhysicalParameter.Acceleration: return validatorFunction.Acceleration.Value;
                case PhysicalParameter.Jerk: return validatorFunction.Jerk.Value;
                // An unlisted parameter gives NaN, so the comparisons later on return false.
                default: return double.NaN;
            }
        }

        /// <summary>
        /// Gets the min max value of the parameter from the calculator.
        /// </summary>
        /// <param name="editedParameter">The edited parameter.</param>
        /// <param name="calculator">The calculator.</param>
        private static double MinMax(MotionParameter editedParameter, MotionCalculator calculator)
        {
            switch (editedParameter)
            {
                case MotionParameter.Time: return calculator.Time.Value;
                case MotionParameter.Distance: return calculator.Distance.Value;
                case MotionParameter.Speed: return calculator.Speed.Value;
                case MotionParameter.Acceleration: return calculator.Acceleration.Value;
                case MotionParameter.Jerk: return calculator.Jerk.Value;
                default: return double.NaN;
            }
        }

        /// <summary>
        /// Gets the min value of the parameter.
        /// </summary>
        /// <param name="editedParameter">The edited parameter.</param>
        /// <param name="validatorFunction">The validator function.</param>
        private static double MinValue(PhysicalParameter editedParameter, MotionDynamics validatorFunction)
        {
            switch (editedParameter)
            {
                // For duration this returns the same Time as the other lookup, not a separate
                // minimum.
                case PhysicalParameter.Time: return validatorFunction.Time;
                case PhysicalParameter.Distance: return validatorFunction.Distance.MinValue;
                case PhysicalParameter.Speed: return validatorFunction.Speed.MinValue;
                case PhysicalParameter.Acceleration: return validatorFunction.Acceleration.MinValue;
                case PhysicalParameter.Jerk: return validatorFunction.Jerk.MinValue;
                default: return double.NaN;
            }
        }

        /// <summary>
        /// Valid if the provided edited parameter is symmetrical:
        /// Duration / Distance by default have negative and positive, so they are considered simetrical
        /// Speed is also symmetrical
        /// Acceleration and deceleration as pair are also symmetrical
        /// 
        /// The fix parameter is the one who you have control over and are not being validated, 
        /// the reference parameter is the one you what you want to validate </summary>
        /// <param name="calculator">The calculator.</param>
        /// <param name="editedParameter">The edited parameter.</param>
        /// <param name="editedParameterValue">The edited parameter value.</param>
        /// <param name="fixParameter">The fix parameter.</param>
        /// <param name="fixParameterValue">The fix parameter value.</param>
        /// <param name="referenceParameter">The reference parameter.</param>
        /// <param name="referenceParameter4Min">The reference parameter for min value.</param>
        /// <param name="referenceParameter4Max">The reference parameter for max value.</param>
        /// <param name="dynamicValidationRange">Out parameter for the validation minimum and maximum values calculated.</param>
        public static bool SymmetricValidator(MotionCalculator calculator, MotionParameter editedParameter,
            double editedParameterValue, MotionParameter fixParameter, double fixParameterValue, MotionParameter referenceParameter,
            double referenceParameter4Min, double referenceParameter4Max,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // The edited value itself is not checked for NaN; a NaN edited value fails both
            // comparisons and returns false, but a range is still produced.
            if (AreThereMissingParameters(fixParameterValue, referenceParameter4Min, referenceParameter4Max))
            {
                dynamicValidationRange = null;
                return false;
            }

            // The same calculator instance is reused, so each result has to be read before the
            // next Calculate call overwrites it.
            calculator.Calculate(fixParameter, fixParameterValue, referenceParameter, referenceParameter4Min);
            var minValue = MinMax(editedParameter, calculator);

            calculator.Calculate(fixParameter, fixParameterValue, referenceParameter, referenceParameter4Max);
            var maxValue = MinMax(editedParameter, calculator);

            dynamicValidationRange = new CalculationValidationProperty(minValue, maxValue);

            // The comparisons are tolerance-based rather than exact, so a value that differs from
            // a bound only by rounding still passes.
            return Siemens.Sizer.Significance.Compare.Double.IsGreaterOrEqual(editedParameterValue, minValue) 
                   && Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(editedParameterValue, maxValue);
        }

        /// <summary>
        /// Asymmetric Trapezoid Validator.
        /// The fix parameter is the one who you have control over and are not being validated, 
        /// the reference parameter is the one you what you want to validate
        /// </summary>
        /// <param name="editedParameter">The edited parameter.</param>
        /// <param name="editedParameterValue">The edited parameter value.</param>
        /// <param name="fixParameter1">The fix parameter1.</param>
        /// <param name="fixParameter1Value">The fix parameter1 value.</param>
        /// <param name="fixParameter23">The fix parameter2.</param>
        /// <param name="fixParameter2Value">The fix parameter2 value.</param>
        /// <param name="fixParameter3Value">The fix parameter3 value.</param>
        /// <param name="referenceParameter">The reference parameter.</param>
        /// <param name="referenceParameterValue">The reference parameter value.</param>
        /// <param name="dynamicValidationRange">Out parameter for the validation minimum and maximum values calculated.</param>
        public static bool AsymmetricTrapezoidValidation(PhysicalParameter editedParameter, double editedParameterValue,
            PhysicalParameter fixParameter1, double fixParameter1Value, PhysicalParameter fixParameter23,
            double fixParameter2Value, double fixParameter3Value, PhysicalParameter referenceParameter,
            double referenceParameterValue, out CalculationValidationProperty dynamicValidationRange)
        {
            if (AreThereMissingParameters(fixParameter1Value, fixParameter2Value, fixParameter3Value,
                referenceParameterValue))
            {
                dynamicValidationRange = null;
                return false;
            }

            double minValue = double.NaN;
            double maxValue = double.NaN;

            var calculator = MotionCalculatorFunctions.AsymmetricHalfRule(fixParameter1, fixParameter1Value,
                fixParameter2Value, fixParameter3Value);

            // Duration, and distance whenever the first fixed parameter is not duration, take
            // their minimum from the half-rule calculator and their maximum from the trapezoid
            // calculator; all other parameters use the reverse.
            var specialSituation = editedParameter == PhysicalParameter.Time || 
                                   (editedParameter == PhysicalParameter.Distance && fixParameter1 != PhysicalParameter.Time);


            // Acceleration takes its minimum from a symmetric half-rule solve of the reference
            // value, not from the asymmetric calculator.
            if (editedParameter == PhysicalParameter.Time || specialSituation)
                minValue = MinMax(editedParameter, calculator);
            else if (editedParameter == PhysicalParameter.Acceleration)
            {
                var tempCalculator = MotionCalculator.FromDistance(NormDistanceFunction.HalfRuleLinear);
                tempCalculator.Calculate((MotionParameter)fixParameter1, fixParameter1Value, (MotionParameter)referenceParameter, referenceParameterValue);
                minValue = MinMax((MotionParameter)editedParameter, tempCalculator);
            }
            else
                maxValue = MinMax(editedParameter, calculator);


            // Any bound left unset in the branch above is still NaN at this point and is filled in
            // here.
            calculator = MotionCalculatorFunctions.AsymmetricTrapezoid(
                referenceParameter, referenceParameterValue, fixParameter1, fixParameter1Value,
                fixParameter23, fixParameter2Value, fixParameter3Value);
            //In the speed and duration cases we inverted the lower and upper calculated values, because in those cases
            //the highest acceleration creates the lowest duration and speed.
            if (editedParameter == PhysicalParameter.Time || specialSituation || editedParameter == PhysicalParameter.Acceleration)
                maxValue = MinMax(editedParameter, calculator);
            else
                minValue = MinMax(editedParameter, calculator);


            dynamicValidationRange = new CalculationValidationProperty(minValue, maxValue);

            return Siemens.Sizer.Significance.Compare.Double.IsGreaterOrEqual(editedParameterValue, minValue)
                   && Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(editedParameterValue, maxValue);
        }

        /// <summary>
        /// Asymmetric Triangle Validator.
        /// The fix parameter is the one who you have control over and are not being validated, and has a range (min, max), 
        /// the reference parameter is the one you what you want to validate
        /// </summary>
        /// <param name="editedParameter">The edited parameter.</param>
        /// <param name="editedParameterValue">The edited parameter value.</param>
        /// <param name="aMax">a max value.</param>
        /// <param name="dMax">d max value.</param>
        /// <param name="referenceParameter">The reference parameter.</param>
        /// <param name="referenceParameter4Min">The reference parameter for min value.</param>
        /// <param name="referenceParameter4Max">The reference parameter for max value.</param>
        /// <param name="dynamicValidationRange">Out parameter for the validation minimum and maximum values calculated.</param>
        public static bool AsymmetricTriangleValidator(PhysicalParameter editedParameter, double editedParameterValue,
            double aMax, double dMax, PhysicalParameter referenceParameter,
            double referenceParameter4Min, double referenceParameter4Max,
            out CalculationValidationProperty dynamicValidationRange)
        {
            // All four inputs must be present, because the two calculator solves use both
            // acceleration and deceleration.
            if (AreThereMissingParameters(aMax, dMax, referenceParameter4Min, referenceParameter4Max))
            {
                dynamicValidationRange = null;
                return false;
            }

            var calculator = MotionCalculatorFunctions.AsymmetricHalfRule(referenceParameter,
                referenceParameter4Min, aMax, dMax);

            // The lower reference bound is assumed to give the lower edited value, so callers must
            // order the bounds to match the physics.
            var minValue = MinMax(editedParameter, calculator);

            calculator = MotionCalculatorFunctions.AsymmetricHalfRule(referenceParameter,
                referenceParameter4Max, aMax, dMax);

            var maxValue = MinMax(editedParameter, calculator);

            dynamicValidationRange = new CalculationValidationProperty(minValue, maxValue);

            return Siemens.Sizer.Significance.Compare.Double.IsGreaterOrEqual(editedParameterValue, minValue)
                   && Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(editedParameterValue, maxValue);
        }

        /// <summary>
        /// Try Flying Change Over Validator.
        /// The fix parameter is the one who you have control over and are not being validated, and has a range (min, max), 
        /// the reference parameter is the one you what you want to validate
        /// </summary>
        /// <param name="editedParameter">The edited parameter.</param>
        /// <param name="editedParameterValue">The edited parameter value.</param>
        /// <param name="fixParameter">The fix parameter</param>
        /// <param name="fixParameterValue">The fix parameter value.</param>
        /// <param name="referenceParameterMin">The reference parameter for min value.</param>
        /// <param name="referenceParameter4Min">The reference parameter value for min value.</param>
        /// <param name="referenceParameterMax">The reference parameter for max value.</param>
        /// <param name="referenceParameter4Max">The reference parameter value for max value.</param>
        /// <param name="previousSpeed">The previousSpeed of the motion profile line</param>
        /// <param name="dynamicValidationRange">Out parameter for the validation minimum and maximum values calculated.</param>
        public static bool TryFlyingChangeOverValidator(PhysicalParameter editedParameter, double editedParameterValue,
            PhysicalParameter fixParameter, double fixParameterValue, PhysicalParameter referenceParameterMin,
            double referenceParameter4Min, PhysicalParameter referenceParameterMax, double referenceParameter4Max,
            double previousSpeed, out CalculationValidationProperty dynamicValidationRange)
        {
            if (AreThereMissingParameters(fixParameterValue, referenceParameter4Min, referenceParameter4Max))
            {
                dynamicValidationRange = null;
                return false;
            }

            var calculator = MotionCalculatorFunctions.FlyingChangeOver(fixParameter, fixParameterValue,
                referenceParameterMin, referenceParameter4Min, previousSpeed);

            // The minimum is read through MinValue but the maximum through MinMax, so the two
            // bounds come from different properties of the result.
            var minValue = MinValue(editedParameter, calculator);

            calculator = MotionCalculatorFunctions.FlyingChangeOver(fixParameter, fixParameterValue, 
                referenceParameterMax, referenceParameter4Max, previousSpeed);

            var maxValue = MinMax(editedParameter, calculator);

            dynamicValidationRange = new CalculationValidationProperty(minValue, maxValue);

            return Siemens.Sizer.Significance.Compare.Double.IsGreaterOrEqual(editedParameterValue, minValue) 
                   && Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(editedParameterValue, maxValue);
        }

    }
}
