using System;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion
{
    /// <summary>
    /// Calculate all motion parameters from given two parameters.
    /// </summary>
    public class MotionCalculator
    {
        /// <summary>
        /// One entry per motion parameter, ordered by Motion.IndexOf; every rebuild replaces all
        /// four functions together so they stay derivatives of one another.
        /// </summary>
        private FunctionParameter[] parameters;
        private SteadyFunction generatingFunction;
        private MotionParameter generatingParameter;

        /// <summary>
        /// Initializes a new instance of the <see cref="MotionCalculator" /> class.
        /// Provide generating function for motion parameter. Use static methods instead of this constructor.
        /// </summary>
        /// <param name="generatingFunction">The generating function.</param>
        /// <param name="generatingParameter">motion parameter the generatingFunction implements.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">defRngX - The range must be >= 0.</exception>
        private MotionCalculator(SteadyFunction generatingFunction, MotionParameter generatingParameter)
        {
            // Time is the independent axis and cannot itself be a generated curve.
            if (generatingParameter == MotionParameter.Time)
            {
                throw new ArgumentOutOfRangeException(nameof(generatingParameter));
            }

            // The generator must be normalized over the normative range; all later scaling assumes
            // it starts there with Time = 1.
            if (generatingFunction.DefinedRangeX != Math.Constants.NormativeRange)
            {
                throw new ArgumentOutOfRangeException(nameof(generatingFunction));
            }

            this.generatingFunction = generatingFunction;
            this.generatingParameter = generatingParameter;

            // Exactly four curves, filled in the order Motion.ParameterAt gives for indices 0 to
            // 3.
            this.parameters = new FunctionParameter[4];

            // Time has no value until ResetParameters runs, so Time.Value throws until Calculate
            // has been called once.
            this.Time = new TimeParameter(this);

            SteadyFunction[] functionArray = Motion.GenerateFunctions(generatingFunction, generatingParameter);
            for (int i = 0; i < 4; i++)
            {
                this.parameters[i] = new FunctionParameter(this, Motion.ParameterAt(i), functionArray[i]);
            }
        }

        /// <summary>
        /// Gets the time.
        /// </summary>
        /// <value>
        /// The time.
        /// </value>
        public TimeParameter Time { get; private set; }

        /// <summary>
        /// Gets the distance function.
        /// </summary>
        /// <value>
        /// The distance function.
        /// </value>
        public FunctionParameter Distance
        {
            get
            {
                return this.parameters[Motion.IndexOf(MotionParameter.Distance)];
            }
        }

        /// <summary>
        /// Gets the speed function.
        /// </summary>
        /// <value>
        /// The speed function.
        /// </value>
        public FunctionParameter Speed
        {
            get
            {
                return this.parameters[Motion.IndexOf(MotionParameter.Speed)];
            }
        }

        /// <summary>
        /// Gets the acceleration function.
        /// </summary>
        /// <value>
        /// The acceleration function.
        /// </value>
        public FunctionParameter Acceleration
        {
            get
            {
                return this.parameters[Motion.IndexOf(MotionParameter.Acceleration)];
            }
        }

        /// <summary>
        /// Gets the jerk function.
        /// </summary>
        /// <value>
        /// The jerk function.
        /// </value>
        public FunctionParameter Jerk
        {
            get
            {
                return this.parameters[Motion.IndexOf(MotionParameter.Jerk)];
            }
        }

        /// <summary>
        /// Gets the time range.
        /// </summary>
        /// <value>
        /// The time range.
        /// </value>
        public ValueRange TimeRange
        {
            // Built on every read, so it follows Time.Value after each rescale.
            get { return new ValueRange(0, this.Time.Value); }
        }

        /// <summary>
        /// Gets the <see cref="Parameter"/> with the specified <paramref name="parameter"/>.
        /// </summary>
        /// <param name="parameter">The <see cref="MotionParameter"/>.</param>
        /// <returns>A <see cref="Parameter"/>.</returns>
        public Parameter this[MotionParameter parameter]
        {
            get
            {
                // Time is held apart from the four curves and has no index of its own.
                if (parameter == MotionParameter.Time)
                {
                    return Time;
                }

                int index = Motion.IndexOf(parameter);
                return this.parameters[index];
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="MotionCalculator"/> 
        /// from a given <paramref name="distance"/> function.
        /// </summary>
        /// <param name="distance">The distance function.</param>
        /// <returns>A <see cref="MotionCalculator"/>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="distance"/> is null.</exception>
        public static MotionCalculator FromDistance(SteadyFunction distance)
        {
            if (distance == null)
            {
                throw new ArgumentNullException("distance");
            }

            return new MotionCalculator(distance, MotionParameter.Distance);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="MotionCalculator"/> 
        /// from a given <paramref name="speed"/> function.
        /// </summary>
        /// <param name="speed">The speed function.</param>
        /// <returns>A <see cref="MotionCalculator"/>.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="speed"/> is null.</exception>
        public static MotionCalculator FromSpeed(SteadyFunction speed)
        {
            if (speed == null)
            {
                throw new ArgumentNullException("speed");
            }

            return new MotionCalculator(speed, MotionParameter.Speed);
        }

        /// <summary>
        /// Calculates the dependencies between motion parameters from the specified two parameters.
        /// After calling this method the result can be taken from properties like 
        /// Distance, Speed, Acceleration, Jerk, TimeRangeFunction etc.
        /// This method internally resets results of previous calls.
        /// </summary>
        /// <param name="motionParameter1">First motion parameter.</param>
        /// <param name="motionParameter2">Second motion parameter.</param>
        public void Calculate(MotionParameter motionParameter1, MotionParameter motionParameter2)
        {
            // With the two unit values only the shape is normalized; no physical limits are
            // applied.
            Calculate(motionParameter1, 1, motionParameter2, 1);
        }

        /// <summary>
        /// Calculates the dependencies between motion parameters from the specified two parameters.
        /// After calling this method the result can be taken from properties like 
        /// Distance, Speed, Acceleration, Jerk, TimeRangeFunction etc.
        /// This method internally resets results of previous calls.
        /// </summary>
        /// <param name="motionParameter1">First motion parameter.</param>
        /// <param name="value1">Value of first Parameter.</param>
        /// <param name="motionParameter2">Second motion parameter.</param>
        /// <param name="value2">Value of second Parameter.</param>
        /// <exception cref="System.InvalidOperationException">If both parameters are same.</exception>
        public void Calculate(MotionParameter motionParameter1, double value1, MotionParameter motionParameter2, double value2)
        {
            // Two limits on one parameter would leave the profile underdetermined.
            if (motionParameter1 == motionParameter2)
            {
                throw new InvalidOperationException("input parameters must be different");
            }

            // Zero is rejected as well, since every later ratio divides by or takes the square
            // root of these values.
            if (value1 <= 0)
            {
                throw new ArgumentOutOfRangeException("value1", "Parameter {0} is negative".FormatInvariant(motionParameter1));
            }

            if (value2 <= 0)
            {
                throw new ArgumentOutOfRangeException("value2", "Parameter {0} is negative".FormatInvariant(motionParameter2));
            }

            // Must run before Initialize: it marks all parameters calculated, restores Time to 1
            // and rebuilds curves from the generator, so the two Initialize calls leave exactly
            // two parameters uncalculated.
            this.ResetParameters();
            this[motionParameter1].Initialize(value1);
            this[motionParameter2].Initialize(value2);

            this.Calculate();
        }

        private void ResetParameters()
        {
            this.Time.Reset();

            foreach (var p in this.parameters)
            {
                p.SetCalculated();
            }

            // Regenerated rather than reused, so scaling from an earlier call does not carry over.
            SteadyFunction[] functions = Motion.GenerateFunctions(this.generatingFunction, this.generatingParameter);
            for (int i = 0; i < 4; i++)
            {
                this.parameters[i].Function = functions[i];
            }
        }

        private void Calculate()
        {
            // When Time is one of the inputs, exactly one curve is left uncalculated; otherwise
            // exactly two.
            if (!this.Time.IsCalculated)
            {
                // Deferred query, counted and read again below; every IsCalculated flag is fixed
                // by then.
                var uncalcParam = this.parameters.Where(p => !p.IsCalculated);

                if (uncalcParam.Count() != 1)
                {
                    throw new InvalidOperationException("Calculator not properly initialized");
                }

                // Stretches the unit-time curves to the given duration before the amplitude is
                // fitted.
                this.ScaleTime(this.Time.Value);

                var param = uncalcParam.First().MotionParameter;

                // ReSharper disable once SwitchStatementMissingSomeCases
                // ReSharper disable once SwitchStatementHandlesSomeKnownEnumValuesWithDefault
                switch (param)
                {
                    case MotionParameter.Distance:
                        this.CalculateFromTimeDistance();
                        break;
                    case MotionParameter.Speed:
                        this.CalculateFromTimeSpeed();
                        break;
                    case MotionParameter.Acceleration:
                        this.CalculateFromTimeAcceleration();
                        break;
                }

                // No branch for Jerk, so a Time and Jerk pair leaves the curves only stretched in
                // time.
                return;
            }

            var uncalcParams = this.parameters.Where(p => !p.IsCalculated);

            if (uncalcParams.Count() != 2)
            {
                throw new InvalidOperationException("Calculator not properly initialized");
            }

            // Curves are held in Motion.IndexOf order, so the first uncalculated parameter decides
            // the pair; pairs with Jerk match no case and leave the curves unscaled.
            var firstParam = uncalcParams.First().MotionParameter;

            // ReSharper disable once SwitchStatementMissingSomeCases
            switch (firstParam)
            {
                case MotionParameter.Distance:
                    switch (uncalcParams.ElementAt(1).MotionParameter)
                    {
                        case MotionParameter.Speed:
                            this.CalculateFromDistanceSpeed();
                            break;
                        case MotionParameter.Acceleration:
                            this.CalculateFromDistanceAcceleration();
                            break;
                    }

                    break;
                case MotionParameter.Speed:
                    this.CalculateFromSpeedAcceleration();
                    break;
            }
        }

        private void ScaleTime(double scale)
        {
            // Skipped at 1 because the curves already span unit time.
            if (scale != 1)
            {
                // Stretching the distance curve in x by a factor k divides speed by k,
                // acceleration by k² and jerk by k³ once regenerated.
                var functions = Motion.GenerateFunctions(this.Distance.Function.Scale(scale, 1), MotionParameter.Distance);

                for (int i = 0; i < 4; i++)
                {
                    this.parameters[i].Function = functions[i];
                }
            }
        }

        private void ScaleParameterTime(double scale, FunctionParameter parameter)
        {
            if (scale != 1)
            {
                // Stretches only in x, so the fitted peak of this parameter stays put while its
                // derivatives shrink.
                var functions = Motion.GenerateFunctions(parameter.Function.Scale(scale, 1), parameter.MotionParameter);

                for (int i = 0; i < 4; i++)
                {
                    this.parameters[i].Function = functions[i];
                }
            }
        }

        private void CalculateFromTimeDistance()
        {
            double maxDist = Distance.MaxCalculatedValue;

            if (!maxDist.IsVeryCloseTo(Distance.Value))
            {
                // Amplitude ratio, for example a target of 200 with a current peak of 50 gives 4;
                // every derived curve scales by the same factor.
                double s = Distance.Value / maxDist;

                this.ScaleParameter(MotionParameter.Distance, s);
            }
        }

        private void CalculateFromTimeSpeed()
        {
            double maxSpeed = Speed.MaxCalculatedValue;

            if (!maxSpeed.IsVeryCloseTo(Speed.Value))
            {
                double s = Speed.Value / maxSpeed;

                this.ScaleParameter(MotionParameter.Speed, s);
            }
        }

        private void CalculateFromTimeAcceleration()
        {
            double maxAcc = Acceleration.MaxCalculatedValue;

            if (!maxAcc.IsVeryCloseTo(Acceleration.Value))
            {
                double s = Acceleration.Value / maxAcc;

                this.ScaleParameter(MotionParameter.Acceleration, s);
            }
        }

        private void CalculateFromDistanceSpeed()
        {
            // Fits distance first at the current time, then lengthens time to reach the speed
            // limit without changing distance.
            this.CalculateFromTimeDistance();
            double maxSpeed = Speed.MaxCalculatedValue;

            if (!maxSpeed.IsVeryCloseTo(Speed.Value))
            {
                // Speed falls by 1/k under a time stretch, so k = current peak / target; for
                // example a peak of 3 with a limit of 1.5 makes the time twice as long.
                double s = maxSpeed / Speed.Value;

                // Time.Value is updated first, because the peak lookups read TimeRange.
                this.Time.Value *= s;
                this.ScaleParameterTime(s, Distance);
            }
        }

        private void CalculateFromDistanceAcceleration()
        {
            this.CalculateFromTimeDistance();
            double maxAcc = Acceleration.MaxCalculatedValue;

            if (!maxAcc.IsVeryCloseTo(Acceleration.Value))
            {
                // Acceleration falls by 1/k², hence the square root; for example a peak of 8 with
                // a limit of 2 gives k = 2.
                double s = System.Math.Sqrt(maxAcc / Acceleration.Value);

                this.Time.Value *= s;
                this.ScaleParameterTime(s, Distance);
            }
        }

        private void CalculateFromSpeedAcceleration()
        {
            this.CalculateFromTimeSpeed();
            double maxAcc = Acceleration.MaxCalculatedValue;

            if (!maxAcc.IsVeryCloseTo(Acceleration.Value))
            {
                // Speed stays fixed while acceleration falls by 1/k; for example a peak of 6 with
                // a limit of 3 doubles the time.
                double s = maxAcc / Acceleration.Value;

                this.Time.Value *= s;
                this.ScaleParameterTime(s, Speed);
            }
        }

        private void ScaleParameter(MotionParameter parameter, double scale)
        {
            // Scales only in y and keeps the current time range.
            var functions = Motion.GenerateFunctions(this.parameters[Motion.IndexOf(parameter)].Function.Scale(1, scale), parameter);

            for (int i = 0; i < 4; i++)
            {
                this.parameters[i].Function = functions[i];
            }
        }

        /// <summary>
        /// Represents a parameter of MotionCalculator.
        /// </summary>
        public class Parameter
        {
            internal MotionCalculator calculator;
            /// <summary>
            /// Null means no input value is set; it is used only while the parameter is
            /// uncalculated.
            /// </summary>
            internal double? initializedValue;

            /// <summary>
            /// Initializes a new instance of the <see cref="Parameter"/> class.
            /// </summary>
            /// <param name="calculator">The calculator instance.</param>
            /// <param name="motionParameter">The <see cref="MotionParameter"/>.</param>
            protected Parameter(MotionCalculator calculator, MotionParameter motionParameter)
            {
                this.calculator = calculator;
                this.MotionParameter = motionParameter;
            }

            /// <summary>
            /// Gets the parameter.
            /// </summary>
            /// <value>
            /// The parameter.
            /// </value>
            public MotionParameter MotionParameter { get; private set; }

            /// <summary>
            /// Gets a value indicating whether this instance is calculated.
            /// </summary>
            /// <value>
            /// <c>true</c> if this instance is calculated; otherwise, <c>false</c>.
            /// </value>
            public bool IsCalculated { get; protected set; }

            /// <summary>
            /// Initializes the <see cref="Parameter"/> with the specified <paramref name="value"/>.
            /// </summary>
            /// <param name="value">The initialize value.</param>
            internal void Initialize(double value)
            {
                this.initializedValue = value;
                this.IsCalculated = false;
            }

            /// <summary>
            /// Resets the initialized value the the calculated value.
            /// </summary>
            internal void SetCalculated()
            {
                this.initializedValue = null;
                this.IsCalculated = true;
            }
        }

        /// <summary>
        /// Represents a function based parameter of MotionCalculator.
        /// </summary>
        public class FunctionParameter : Parameter
        {
            internal FunctionParameter(MotionCalculator calculator, MotionParameter motionParameter, SteadyFunction function)
                : base(calculator, motionParameter)
            {
                this.Function = function;
            }

            /// <summary>
            /// Gets the function.
            /// </summary>
            /// <value>
            /// The function.
            /// </value>
            public SteadyFunction Function { get; internal set; }

            /// <summary>
            /// Gets the value of this instance.
            /// </summary>
            /// <value>
            /// The value.
            /// </value>
            public double Value
            {
                get
                {
                    // A calculated parameter reports its peak over the current time range; an
                    // input parameter reports the requested value.
                    return this.IsCalculated ? this.MaxCalculatedValue : this.initializedValue.Value;
                }
            }

            // ReSharper disable once UnusedMember.Global
            /// <summary>
            /// Gets the minimum value.
            /// </summary>
            /// <value>
            /// The minimum value.
            /// </value>
            public double MinValue
            {
                get
                {
                    return this.IsCalculated ? this.MinCalculatedValue : this.initializedValue.Value;
                }
            }

            /// <summary>
            /// Gets the maximum calculated value.
            /// </summary>
            /// <value>
            /// The maximum calculated value.
            /// </value>
            public double MaxCalculatedValue
            {
                get
                {
                    // The search covers only 0 to Time.Value, not the function's whole domain.
                    return this.Function.GetExtremumInRange(ExtremaType.Maximum, this.calculator.TimeRange).Y;
                }
            }

            /// <summary>
            /// Gets the minimum calculated value.
            /// </summary>
            /// <value>
            /// The minimum calculated value.
            /// </value>
            public double MinCalculatedValue
            {
                get
                {
                    return this.Function.GetExtremumInRange(ExtremaType.Minimum, this.calculator.TimeRange).Y;
                }
            }

            /// <summary>
            /// Returns a <see cref="System.String"/> that represents this instance.
            /// </summary>
            /// <returns>
            /// A <see cref="System.String"/> that represents this instance.
            /// </returns>
            public override string ToString()
            {
                return "{0} {2}({3}) | {1}".FormatInvariant(
                    this.MotionParameter,
                    this.Function,
                    this.IsCalculated ? string.Empty : "-> {0} ".FormatInvariant(this.initializedValue),
                    this.MaxCalculatedValue);
            }
        }

        /// <summary>
        /// Represents a Time Parameter with double value.
        /// </summary>
        public class TimeParameter : Parameter
        {
            internal TimeParameter(MotionCalculator calculator)
            : base(calculator, MotionParameter.Time)
            {
            }

            /// <summary>
            /// Gets or sets the value.
            /// </summary>
            /// <value>
            /// The value.
            /// </value>
            public double Value
            {
                get
                {
                    return this.initializedValue.Value;
                }

                internal set
                {
                    this.initializedValue = value;
                }
            }

            /// <summary>
            /// Returns a <see cref="System.String"/> that represents this instance.
            /// </summary>
            /// <returns>
            /// A <see cref="System.String"/> that represents this instance.
            /// </returns>
            public override string ToString()
            {
                return "{0} s".FormatInvariant(this.Value);
            }

            /// <summary>
            /// Resets the initialized value the the calculated value to 1.
            /// </summary>
            internal void Reset()
            {
                // Unit time matches the normative range of the freshly generated curves, which
                // ScaleTime relies on.
                this.initializedValue = 1;
                this.IsCalculated = true;
            }
        }
    }
}
