/*
 * Finds an x inside a bracket where a function reaches a target value, using Brent's mix of
 * bisection, secant and inverse quadratic interpolation on the residual g(x) - target. The public
 * overload turns a ValueRange into the two bracket ends. The private overload checks the tolerance
 * and the sign change, then hands both residuals to CalculateRight. CalculateRight keeps all
 * iteration state as locals and passes it by reference to DoCalculation once per step. Each step
 * reorders the points, tests for convergence, picks a step in CalculateFuncs and Condition2, moves
 * the estimate and evaluates the residual again.
 */
using System;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Algorithms
{
    /// <summary>
    /// Brents root method, translated and adopted to c#.
    /// </summary>
    internal class BrentsRootMethod
    {
        /// <summary>
        /// Upper bound on the number of steps. Once it is reached, the current estimate is returned
        /// even if the bracket is still wider than the tolerance.
        /// </summary>
        private const int MaxIterations = 100;

        /// <summary>
        /// Calculate inverse functions.
        /// </summary>
        public static double ResolveTarget(Func<double, double> f, ValueRange rangeX, double tolerance, double target)
        {
            // The range's Minimum and Maximum become the starting bracket. At the start only the
            // sign of the residual product is checked, not which end is larger.
            return ResolveTarget(f, rangeX.Minimum, rangeX.Maximum, tolerance, target);
        }

        /// <summary>
        /// Solves f(x)== target.
        /// Brent's algorithm for root finding. This method combines the interval (Bolzano) bisection method 
        /// with the secant and inverse quadratic interpolation methods.
        /// </summary>
        /// <param name="left">
        /// lower end for bracket (root must be inside first)
        /// </param>
        /// <param name="right">
        /// upper end for bracket (root must be inside first)
        /// </param>
        /// <param name="tolerance">
        /// the tolerance below which to exit.
        /// </param>
        /// <returns>The zero value (root) within the bracket (accurate within tol)</returns>
        private static double ResolveTarget(Func<double, double> g, double left, double right, double tolerance, double target)
        {

            // A zero tolerance could never be met by the scaled tolerance test once right is far
            // from zero, so the iteration would rely on the step cap alone.
            if (tolerance <= 0)
            {
                string m = "Tolerance must be  positive!";
                throw new ArgumentOutOfRangeException("tolerance", m);
            }

            double funcA;
            double funcB;


            funcA = SolveFunction(left, target, g);
            funcB = SolveFunction(right, target, g);

            // A positive product means both ends lie on the same side of the target, so no sign
            // change is guaranteed. A zero product, where one end hits the target exactly, is
            // accepted.
            if (funcA * funcB > 0)
            {
                throw new ArgumentException("Invalid starting bracket." +
                    "Function must be above target on side end and below target on other side.");
            }

            right = CalculateRight(g, left, right, tolerance, target, funcA, funcB);

            return right;
        }

        private static double CalculateRight(Func<double, double> g, double left, double right, double tolerance, double target, double funcA, double funcB)
        {
            double iterationsUsed = 0;
            double funcC;
            // The local d is the contrapoint, starting at left with residual funcA. The locals e
            // and f both start as the bracket width and are passed to DoCalculation as its e and d
            // step lengths.
            double d = left;
            funcC = funcA;
            double e;
            double f;
            e = f = right - left;

            bool doContinue = true;

            while (doContinue)
            {
                doContinue = DoCalculation(g, ref left, ref right, tolerance, target, ref funcA, ref funcB, ref funcC, ref d, ref iterationsUsed, ref e, ref f);
            }
            return right;
        }

        /// <summary>
        /// Here c is the contrapoint, whose residual is meant to have the opposite sign to funcB,
        /// and d is the most recent step length. The parameter left holds the previous estimate.
        /// Returns false to stop the loop.
        /// </summary>
        private static bool DoCalculation(Func<double, double> g, ref double left, ref double right, double tolerance, double target, ref double funcA, ref double funcB, ref double funcC, ref double c, ref double iterationsUsed, ref double e, ref double d)
        {
            // Swaps so that right always carries the smaller residual and is the best estimate.
            // The old best moves into left and c.
            if (System.Math.Abs(funcC) < System.Math.Abs(funcB))
            {
                left = right;
                right = c;
                c = left;

                funcA = funcB;
                funcB = funcC;
                funcC = funcA;
            }

            // Increment iterations recorded for the function
            iterationsUsed = iterationsUsed + 1;
            // Mixes a relative and an absolute tolerance. For example, with tolerance 1e-6 and
            // right = 10, the result is 2 * 1e-6 * 10 + 1e-6 = 2.1e-5.
            double toleranceCalculated = 2.0 * tolerance * System.Math.Abs(right) + tolerance;
            // Half the signed distance from the estimate to the contrapoint; this is the bisection
            // step. Its sign gives the direction of the root.
            double m = 0.5 * (c - right);

            // Stops when the half-bracket is within tolerance or the residual is exactly zero. The
            // negated comparison also stops when m is NaN.
            if (!(System.Math.Abs(m) > toleranceCalculated) || funcB == 0.0)
            {
                return false;
            }


            e = CalculateFuncs(ref left, ref right, ref funcA, funcB, e, toleranceCalculated, m, c, funcC, ref d);

            // Stop after MaxIterations
            if (iterationsUsed == MaxIterations)
            {
                return false;
            }

            funcB = SolveFunction(right, target, g);

            // When the new residual has the same sign as the contrapoint's, the sign change now
            // lies between the previous estimate and right. The contrapoint is therefore reset to
            // left, and both step lengths are reset to the new bracket width.
            if ((funcB > 0 && funcC > 0) || (funcB <= 0 && funcC <= 0))
            {
                c = left; funcC = funcA; d = e = right - left;
            }

            return true;
        }

        private static double CalculateFuncs(ref double left, ref double right, ref double funcA, double funcB, double e, double toleranceCalculated, double m, double c, double funcC, ref double d)
        {
            // Falls back to bisection when the step before was already below tolerance, or when
            // the previous point's residual was no larger than the current one.
            if (System.Math.Abs(e) < toleranceCalculated || System.Math.Abs(funcA) <= System.Math.Abs(funcB))
            {
                d = e = m;
            }
            else
            {
                e = Condition2(left, right, funcA, funcB, c, m, funcC, e, toleranceCalculated, ref d);
            }


            // Keeps the current estimate as the previous point before right is moved.
            left = right;
            funcA = funcB;
            CalculateRight(ref right, out funcA, funcB, d, toleranceCalculated, m);
            return e;
        }

        /// <summary>
        /// Moves right by the chosen step d. When |d| is within tolerance, it moves by exactly the
        /// tolerance toward the contrapoint instead, so successive estimates always differ. For
        /// example, with tolerance 0.01, d = 0.001 and m = -0.3, right decreases by 0.01.
        /// </summary>
        private static double CalculateRight(ref double right, out double funcA, double funcB, double d, double toleranceCalculated, double m)
        {
            double left = right;
            funcA = funcB;

            if (System.Math.Abs(d) > toleranceCalculated)
            {
                right = right + d;
            }
            else if (m > 0.0)
            {
                right = right + toleranceCalculated;
            }
            else
            {
                right = right - toleranceCalculated;
            }

            return left;
        }

        /// <summary>
        /// Computes an interpolation step from the residuals as the ratio of p and q. It keeps that
        /// step only if it passes both acceptance checks; otherwise it bisects.
        /// </summary>
        private static double Condition2(double left, double right, double funcA, double funcB, double c, double m, double funcC, double e, double toleranceCalculated, ref double d)
        {
            double s = funcB / funcA;
            double p;
            double q;

            // When left and the contrapoint coincide, only two distinct points are available, so
            // the secant formula is used.
            if (left == c)
            {
                // Secant method if just two points provided
                p = 1 - s;
                q = 2.0 * m * s;
            }
            else
            {
                // Inverse quadratic interpolation
                double r = funcB / funcC;
                p = funcA / funcC;
                q = s * (2.0 * m * p * (p - r) - (right - left) * (r - 1.0));
                p = (p - 1.0) * (r - 1.0) * (s - 1.0);
            }

            // Makes q non-negative. p is negated only when q was positive.
            if (q > 0)
            {
                p = -p;
            }
            else
            {
                q = -q;
            }

            // Shifts the step history: s now holds the step from two iterations back, and e holds
            // the last step.
            s = e;
            e = d;

            bool condition3 = (2 * q) < (3 * m * p - System.Math.Abs(toleranceCalculated * p));

            // The interpolated step is accepted only if both tests pass.
            if ((q < System.Math.Abs(0.5 * s * p)) & condition3)
            {
                d = q / p;
            }
            else
            {
                d = e = m;
            }

            return e;
        }

        /// <summary>
        /// The root of this residual solves g(x) == target. For example, with g(x) = x^2, target 4
        /// and x = 3, the residual is 5.
        /// </summary>
        private static double SolveFunction(double x, double target, Func<double, double> g)
        {
            return g.Invoke(x) - target;
        }
    }
}
