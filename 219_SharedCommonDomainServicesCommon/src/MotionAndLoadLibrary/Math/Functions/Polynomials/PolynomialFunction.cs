/*
 * Represents a polynomial stored lowest power first, so index i multiplies x to the power i.
 * Create trims trailing zeros and returns ConstantFunction or LinearFunction for the simplest
 * cases. The constructor keeps the array as given and compiles it once into a Horner-form delegate
 * used for evaluation. Solving for y shifts the constant term and finds zeros. Derivative and
 * integral are new coefficient arrays passed back through Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Algorithms;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials
{
    public class PolynomialFunction : SteadyFunction
    {
        /// <summary>
        /// Stored by reference from the constructor and never written here. GetCoefficients,
        /// Resolve and GetGenericTranslate all work on clones.
        /// </summary>
        private double[] coefficients;

        public PolynomialFunction(double[] coefficients)
        {
            this.coefficients = coefficients;
            Initialize(this.Compile());
        }

        public static SteadyFunction Square => Create(0, 0, 1);

        public int Degree => this.coefficients.Length - 1;

        /// <summary>
        /// For example, Create(1, 2, 0, 0) has highest nonzero index 1 and a constant of 1, so it
        /// gives PolynomialFunction([1, 2]). Create(0, 3) gives LinearFunction(3), and Create(0, 0)
        /// gives ConstantFunction(0). NaN or infinite coefficients throw.
        /// </summary>
        public static SteadyFunction Create(params double[] coefficients)
        {
            if (coefficients == null)
            {
                throw new ArgumentNullException("coefficients");
            }

            int degreeNoZeros = -1;
            for (int i = 0; i < coefficients.Length; i++)
            {
                double v = coefficients[i];
                if (MathExtensions.IsUndefined(v))
                {
                    throw new ArgumentException("coefficient must not be NaN or Infinity", "coefficients");
                }

                if (v != 0.0)
                {
                    degreeNoZeros = i;
                }
            }

            switch (degreeNoZeros)
            {
                case -1:
                    return new ConstantFunction(0);
                case 0:
                    return new ConstantFunction(coefficients[0]);
                case 1 when coefficients[0].IsVeryCloseTo(0):
                    return new LinearFunction(coefficients[1]);
            }

            return new PolynomialFunction(coefficients.Take(degreeNoZeros+1).ToArray());
        }

        public double[] GetCoefficients()
        {
            return (double[])this.coefficients.Clone();
        }

        /// <summary>
        /// Zero low-order coefficients mean x is a factor. For example, [0, 0, -4, 1] is x^2 (x -
        /// 4): (0, 0) is added once if 0 is in range, and the rest, [-4, 1], is solved recursively.
        /// </summary>
        public override IEnumerable<IDataPoint> FindZeroesInRange(ValueRange rangeX)
        {
            List<IDataPoint> result = new List<IDataPoint>();

            int zeroCount = 0;
            foreach (var v in coefficients)
            {
                if (v != 0.0)
                {
                    break;
                }
                ++zeroCount;
            }

            if (zeroCount > 0)
            {
                if (rangeX.Contains(0))
                {
                    result.Add(new DataPoint(0, 0));
                }

                var withoutZeroes = Create(coefficients.Skip(zeroCount).ToArray());
                result.AddRange(withoutZeroes.FindZeroesInRange(rangeX));
                return result;
            }

            IEnumerable<IDataPoint> candidates;
            // Quadratics use ResolveVieta on the three coefficients, and other degrees use a
            // numeric search over 20 slices. Either way, the candidates are filtered to rangeX.
            if (this.Degree == 2)
            {
                candidates = GenericFunctionAlgorithms.ResolveVieta(coefficients[0], coefficients[1], coefficients[2]).Select(x => new DataPoint(x, 0));
            }
            else
            {
                candidates = GenericFunctionAlgorithms.FindTargetsInRange(this, 0, rangeX, 20);
            }

            result.AddRange(candidates.Where(p => rangeX.Contains(p.X)));

            return result;
        }

        /// <summary>
        /// Solving p(x) = y is done as the zeros of p(x) - y, so only the constant term changes.
        /// For example, x^2 with y = 4 becomes [-4, 0, 1].
        /// </summary>
        public override IEnumerable<IDataPoint> Resolve(double y, ValueRange rangeX)
        {
            var newCoefficients = (double[])this.coefficients.Clone();
            newCoefficients[0] -= y;
            var resolvedPolynom = Create(newCoefficients);
            return resolvedPolynom.FindZeroesInRange(rangeX);
        }

        public override IDataPoint FindExtremumInRange(ExtremaType extremaType, ValueRange rangeX)
        {
            return GenericFunctionAlgorithms.FindExtremumInRange(this, extremaType, rangeX);
        }

        /// <summary>
        /// Terms run from the highest power down, skipping zeros and printing no factor for 1. For
        /// example, [-4, 0, 1] gives " x^2 - 4", with a leading space from the empty factor.
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;

            int degree = this.Degree;
            double c = this.GetCoefficients()[degree];
            result = MathExtensions.FormatInvariant("{0} x^{1}", c == 1 ? string.Empty : c.ToStringInvariant(), degree);

            for (degree = this.Degree - 1; degree > 0; degree--)
            {
                c = this.GetCoefficients()[degree];
                if (c != 0)
                {
                    if (c < 0)
                    {
                        result += MathExtensions.FormatInvariant(" - {0} x^{1}", -c, degree);
                    }
                    else
                    {
                        result += MathExtensions.FormatInvariant(" + {0} x^{1}", (c == 1 ? string.Empty : c.ToStringInvariant()), degree);
                    }
                }
            }

            degree = 0;
            c = this.GetCoefficients()[degree];
            if (c != 0)
            {
                if (c < 0)
                {
                    result += MathExtensions.FormatInvariant(" - {0}", -c);
                }
                else
                {
                    result += MathExtensions.FormatInvariant(" + {0}", c);
                }
            }

            return result;
        }

        /// <summary>
        /// Each coefficient moves up one power and is divided by its new exponent, with integration
        /// constant 0. For example, [3, 2] (3 + 2x) becomes [0, 3, 1].
        /// </summary>
        public override SteadyFunction CreateIndefiniteIntegral()
        {
            double[] integralCoeffs = new double[this.Degree + 2];
            integralCoeffs[0] = 0;
            for (int i = 0; i < this.coefficients.Length; i++)
            {
                integralCoeffs[i + 1] = this.coefficients[i] / (i + 1);
            }

            return PolynomialFunction.Create(integralCoeffs);
        }

        public override IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX)
        {
            int count = 100;
            if (this.Degree < 2)
            {
                count = 2;
            }
            return GenericFunctionAlgorithms.GetRasterizeValuesX(this, rangeX, count);
        }

        public override IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX, int count)
        {
            double maxTickNumber = 200;
            int minCount = 2;
            // Ticks per region are 200 divided by count, rounded up and at least 2. Count 50 gives
            // 4, and count 300 gives 1, raised to 2. Lines need only 2.
            int regionTicks = System.Math.Max((int)System.Math.Ceiling(maxTickNumber / count), minCount);

            if (this.Degree < 2)
            {
                regionTicks = minCount;
            }

            return GenericFunctionAlgorithms.GetRasterizeValuesX(this, rangeX, regionTicks);
        }

        /// <summary>
        /// Coefficient i becomes i * c_i at power i - 1. For example, [1, 3, 2] becomes [3, 4].
        /// </summary>
        protected override SteadyFunction CreateDerivative()
        {
            var coeffs = new double[this.Degree];
            for (int i = 1; i < this.coefficients.Length; i++)
            {
                coeffs[i - 1] = i * this.coefficients[i];
            }

            return PolynomialFunction.Create(coeffs);
        }

        /// <summary>
        /// Builds Horner's form as an expression tree: start from c_n * x, then for each lower
        /// power add c_i and multiply by x, and finally add c_0. For example, [5, 3, 2] goes 2x,
        /// then x(2x + 3), then + 5. A leading coefficient very close to 1 is used as exactly 1.
        /// </summary>
        private Func<double, double> Compile()
        {
            ParameterExpression x = Expression.Parameter(typeof(double), "x");
            Expression e;

            double coeff = this.coefficients[this.Degree];
            if (coeff.IsVeryCloseTo(1))
            {
                e = x;
            }
            else
            {
                e = Expression.Multiply(x, Expression.Constant(coeff));
            }

            for (int i = this.Degree - 1; i > 0; i--)
            {
                coeff = this.coefficients[i];
                if (coeff != 0.0)
                {
                    e = Expression.Add(e, Expression.Constant(coeff));
                }

                e = Expression.Multiply(x, e);
            }

            coeff = this.coefficients[0];
            if (coeff != 0.0)
            {
                e = Expression.Add(e, Expression.Constant(coeff));
            }

            return Expression.Lambda<Func<double, double>>(e, x).Compile();
        }

        /// <summary>
        /// Only vertical shifts are handled here, and a dx not very close to zero returns null. A
        /// line whose constant becomes near zero is returned as LinearFunction with the same slope.
        /// </summary>
        protected override SteadyFunction GetGenericTranslate(double dx, double dy)
        {
            if (!dx.IsVeryCloseTo(0))
            {
                return null;
            }

            var coeffs = this.coefficients.Clone() as double[];
            coeffs[0] += dy;

            if (this.Degree == 1 && coeffs[0].IsVeryCloseTo(0))
            {
                return new LinearFunction(this.coefficients[1]);
            }

            return new PolynomialFunction(coeffs);
        }
    }
}
