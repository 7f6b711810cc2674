/*
 * Pairs a polynomial with an x interval and a calculation point count. Derivation and integration
 * run through the Polynomial base routines, and the result is rewrapped so the interval and point
 * count carry over unchanged.
 */
using System;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Curve
{
    public class PiecewisePolynomial : Polynomial
    {
        /// <summary>
        /// This overload leaves CalculationPoints at the int default of 0. The bounds are stored as
        /// given and are not compared with each other.
        /// </summary>
        public PiecewisePolynomial(double lowerBound, double upperBound, Polynomial polynomial)
            : base(polynomial)
        {
            this.LowerBound = lowerBound;
            this.UpperBound = upperBound;
        }

        public PiecewisePolynomial(double lowerBound, double upperBound, int calculationPoints, Polynomial polynomial)
            : base(polynomial)
        {
            this.LowerBound = lowerBound;
            this.UpperBound = upperBound;
            this.CalculationPoints = calculationPoints;
        }

        public Double LowerBound
        {
            get; set;
        }

        public Double UpperBound
        {
            get; set;
        }

        public Int32 CalculationPoints
        {
            get; set;
        }

        /// <summary>
        /// Rejects a null input or a quotient of zero or less before Polynomial.Derive runs. The
        /// derived polynomial then keeps the source's LowerBound, UpperBound and CalculationPoints.
        /// </summary>
        public static PiecewisePolynomial Derive(PiecewisePolynomial polynomial, int quotient)
        {
            if (null == polynomial)
                throw new ArgumentNullException("polynomial", "polynomial must not be null.");
            if (quotient <= 0)
                throw new ArgumentOutOfRangeException("quotient", "quotient must be greater than null");

            var res = Polynomial.Derive(polynomial, quotient);
            return new PiecewisePolynomial(polynomial.LowerBound, polynomial.UpperBound, polynomial.CalculationPoints, res);
        }

        /// <summary>
        /// Checks its arguments the same way as Derive, then passes the constant through to
        /// Polynomial.Integrate. The result keeps the source interval and point count.
        /// </summary>
        public static PiecewisePolynomial Integrate(PiecewisePolynomial polynomial, int quotient, Double constant)
        {
            if (null == polynomial)
                throw new ArgumentNullException("polynomial", "polynomial must not be null.");
            if (quotient <= 0)
                throw new ArgumentOutOfRangeException("quotient", "quotient must be greater than null");

            var res = Polynomial.Integrate(polynomial, quotient, constant);
            return new PiecewisePolynomial(polynomial.LowerBound, polynomial.UpperBound, polynomial.CalculationPoints, res);
        }
    }
}
