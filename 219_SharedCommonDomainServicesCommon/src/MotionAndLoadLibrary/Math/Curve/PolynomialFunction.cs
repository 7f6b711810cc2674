/*
 * Represents a function made of PiecewisePolynomial pieces, each valid on its own LowerBound to
 * UpperBound interval, kept in the order they are appended. Evaluation looks for the first piece
 * whose interval contains the argument. Transformations change every piece in place, and the
 * horizontal ones also move or scale each piece's bounds to follow the curve. Derive and Integrate
 * build a new function piece by piece. The bound-value methods use the first and last pieces, so
 * they need at least one piece.
 */
using System;
using System.Collections.ObjectModel;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Curve
{
    /// <summary>
    /// A PolynomialFunction describes a collection of polynomials which are connected via a helper,
    /// the calculationPoints. The calculationPoints count must be equal to the polynomialCollection count.
    /// The calculationPoints are the coordinates where the discontinues polynomial functions are connected
    /// and ordered by the x values of the coordinates. The x value of the calculationPoints[0] coordinate
    /// is equal to the lower bound of the function and the x value of the calculationPoints[calculationPoints.Count-1]
    /// coordinate is equal to the upper bound of the functions.
    /// </summary>
    public class PolynomialFunction : FunctionBase
    {
        /// <summary>
        /// Pieces in append order. Nothing here sorts them or checks for overlap, so callers are
        /// expected to append them in ascending x.
        /// </summary>
        private Collection<PiecewisePolynomial> polynomialCollection;

        public PolynomialFunction()
        {
            this.polynomialCollection = new Collection<PiecewisePolynomial>();
        }

        #region " Properties "

        public override int Count
        {
            get { return this.polynomialCollection.Count; }
        }

        #endregion " Properties "

        #region " Arithmetic Methods "

        public static PolynomialFunction Derive(PolynomialFunction function, int quotient)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function", "function must not be null.");
            }

            if (quotient <= 0)
            {
                throw new ArgumentOutOfRangeException("quotient", "quotient must be greater than null");
            }

            PolynomialFunction result = new PolynomialFunction();
            for (int i = 0; i < function.Count; i++)
            {
                // Each piece is transformed separately, and the same quotient applies to all of
                // them.
                result.Append(PiecewisePolynomial.Derive(function.polynomialCollection[i], quotient));
            }
            return result;
        }

        public static PolynomialFunction Integrate(PolynomialFunction function, int quotient, double constant)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function", "function must not be null.");
            }

            if (quotient <= 0)
            {
                throw new ArgumentOutOfRangeException("quotient", "quotient must be greater than null");
            }

            PolynomialFunction result = new PolynomialFunction();
            for (int i = 0; i < function.Count; i++)
            {
                // The same integration constant is used for every piece. Pieces are not joined to
                // each other at their shared bounds.
                result.Append(PiecewisePolynomial.Integrate(function.polynomialCollection[i], quotient, constant));
            }
            return result;
        }

        #endregion " Arithmetic methods "

        #region " Function Methods "

        public override double ValueAtLowerBound()
        {
            // Uses the first piece, so it throws on an empty function and assumes the pieces were
            // appended in ascending order.
            int index = 0;
            double lowerBound = this.polynomialCollection[index].LowerBound;
            double result = this.polynomialCollection[index].ValueAt(lowerBound);
            return result;
        }

        public override double ValueAtUpperBorder()
        {
            // Uses the last piece, with the same precondition of at least one piece in ascending
            // order.
            int index = this.Count - 1;
            double upperBound = this.polynomialCollection[index].UpperBound;
            double result = this.polynomialCollection[index].ValueAt(upperBound);
            return result;
        }

        public override double ValueAt(double value)
        {
            // NaN is returned when no piece covers the value. The test uses closed intervals, so a
            // point shared by two pieces is evaluated with the earlier one.
            double result = double.NaN;
            for (int i = 0; i < this.Count; i++)
            {
                if (this.polynomialCollection[i].LowerBound <= value && value <= this.polynomialCollection[i].UpperBound)
                {
                    result = this.polynomialCollection[i].ValueAt(value);
                    break;
                }
            }
            return result;
        }

        public override int GetCalculationPoints(int itemsNumber)
        {
            return this.polynomialCollection[itemsNumber].CalculationPoints;
        }

        public override double GetLowerBound(int itemsNumber)
        {
            return this.polynomialCollection[itemsNumber].LowerBound;
        }

        public override double GetUpperBound(int itemsNumber)
        {
            return this.polynomialCollection[itemsNumber].UpperBound;
        }

        public override void TranslateHorizontal(double dx)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // The polynomial is given x + dx and so moves by -dx; the bounds move with it.
                this.polynomialCollection[i].LowerBound -= dx;
                this.polynomialCollection[i].UpperBound -= dx;
                this.polynomialCollection[i].TranslateHorizontal(dx);
            }
        }

        public override void TranslateVertical(double dy)
        {
            for (int i = 0; i < this.Count; i++)
            {
                this.polynomialCollection[i].TranslateVertical(dy);
            }
        }

        public override void ScaleHorizontal(double sx, ScaleType type)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // The bounds are multiplied by |sx| for stretch and divided by it for compress,
                // while the polynomial is scaled according to type.
                double boundFactor = type == ScaleType.Compress ? 1 / System.Math.Abs(sx) : System.Math.Abs(sx);
                this.polynomialCollection[i].LowerBound *= boundFactor;
                this.polynomialCollection[i].UpperBound *= boundFactor;
                switch (type)
                {
                    case ScaleType.Stretch:
                        this.polynomialCollection[i].ScaleHorizontal(1 / sx);
                        break;

                    case ScaleType.Compress:
                        this.polynomialCollection[i].ScaleHorizontal(sx);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("type", "type is not defined");
                }
            }
        }

        public override void ScaleVertical(double sy, ScaleType type)
        {
            for (int i = 0; i < this.Count; i++)
            {
                switch (type)
                {
                    case ScaleType.Stretch:
                        this.polynomialCollection[i].ScaleVertical(sy);
                        break;

                    case ScaleType.Compress:
                        // Compress divides by sy and Stretch multiplies by it, so Compress with sy
                        // = 2 halves every value.
                        this.polynomialCollection[i].ScaleVertical(1 / sy);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("type", "type is not defined");
                }
            }
        }

        public override void TransformHorizontal(double sx, ScaleType type, double dx)
        {
            // Translation happens before scaling, so the shifted bounds are the ones that get
            // scaled. For example, with bounds [1, 3], dx = 1, sx = 2 and Stretch, the bounds go
            // [0, 2] and then [0, 4].
            this.TranslateHorizontal(dx);
            this.ScaleHorizontal(sx, type);
        }

        public override void TransformVertical(double sy, ScaleType type, double dy)
        {
            // The shift is applied first and is then scaled as well. For example, with Stretch, sy
            // = 2 and dy = 1, p becomes 2p + 2.
            this.TranslateVertical(dy);
            this.ScaleVertical(sy, type);
        }

        public override bool Contains(double value)
        {
            bool result = false;
            for (int i = 0; i < this.Count; i++)
            {
                // Uses half-open intervals, so a value equal to the last piece's UpperBound is not
                // contained, even though ValueAt returns a value there.
                if (this.polynomialCollection[i].LowerBound <= value && value < this.polynomialCollection[i].UpperBound)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public override void ReflectHorizontal()
        {
            for (int i = 0; i < this.Count; i++)
            {
                // Each piece is reflected in place; the bounds are not changed.
                this.polynomialCollection[i].ReflectHorizontal();
            }
        }

        #endregion " Function Methods "

        #region " Public Methods "

        public void Append(PiecewisePolynomial polynomial)
        {
            // The piece is stored by reference, so later transformations of this function also
            // change the caller's object.
            this.polynomialCollection.Add(polynomial);
        }

        public PiecewisePolynomial GetPiecewisePolynomial(int index)
        {
            return this.polynomialCollection[index];
        }

        public string GetEquationOf(int index, int digits, string separator)
        {
            return this.polynomialCollection[index].GetEquation(digits, separator);
        }

        #endregion " Methods "
    }
}
