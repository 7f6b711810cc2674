/*
 * Stores a single-variable polynomial as an array of coefficients in ascending powers. It provides
 * static operations that return new instances and instance operations that change this one in
 * place. Add, Subtract and Multiply size a zero result to the needed degree and then accumulate
 * into it through private coefficient helpers. Composition substitutes one polynomial into another
 * by summing scaled powers built with Exponentiate and Multiply. The horizontal translate and
 * scale methods are compositions with a linear polynomial, and ValueAt evaluates the polynomial
 * with Horner's scheme. The array always has at least one entry, and only AddCoefficients and
 * Resize can make it longer.
 */
using System;
using System.Text;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Curve
{
    /// <summary>
    /// A Polynomial can be considered as a description of one polynom.
    /// </summary>
    public class Polynomial
    {
        /// <summary>
        /// Contains the description of the polynom in a array.
        /// The array is ordered inceasing to the exponent of the polynom
        /// so f[n]x^n...f[2]x^2+f[1]x^1+f[0] is in the array f[n]...f[2]...f[1]...f[0].
        /// This way the calculation is fast, because in the calculation the summands are multiplicated
        /// and added to the cumulative sum thus there is no need to analyze the array (f[n]...f[2]...f[1]...f[0]) and it
        /// can be read straight forward.
        /// </summary>
        private double[] coefficientArray;

        #region " Constructor "

        /// <summary>
        /// Constructor of the Polynomial.
        /// The coefficientsArray is the polynomial with increasing order of the polynomial,
        /// thus coefficientsArray[0] is the factor of the sum (factor*x^0), coefficientsArray[1] is the factor
        /// for the sum (factor*x^1) and so on. To clarify further an example. Lets take the polynomial 2x^2+3x+4.
        /// The free factor 4 is at position 0, the 3 of 3x at position 1 and the 2 of 2x^2 at position 2.
        /// See the following code: coefficientsArray[0]=4; coefficientsArray[1]=3; coefficientsArray[2]=2;
        /// </summary>
        /// <param name="coefficients">Describes a polynomial with increasing exponent.</param>
        public Polynomial(params double[] coefficients)
        {
            // Rejecting null and empty input keeps the invariant that there is at least one
            // coefficient, which MaxDegree, ValueAt and the single-value helpers depend on.
            if (coefficients == null)
            {
                throw new ArgumentNullException("coefficients", "coefficients must not be null.");
            }

            if (coefficients.Length == 0)
            {
                throw new ArgumentOutOfRangeException("coefficients", "Length of coefficients must be greater than null");
            }

            this.coefficientArray = new double[coefficients.Length];
            // Copies the input, so later changes to the caller's array do not affect this
            // instance.
            Array.Copy(coefficients, this.coefficientArray, coefficients.Length);
        }

        /// <summary>
        /// Constructor of the polynomial.
        /// The initial value of all coefficients is zero (0).
        /// </summary>      
        public Polynomial(int degree)
        {
            if (degree < 0)
            {
                throw new ArgumentOutOfRangeException("degree", "degree must be greater than 0");
            }

            // A degree of 0 gives a single zero constant. The int overload is chosen over params
            // double[] for integer arguments, so new Polynomial(0) gives this zero constant, while
            // new Polynomial(1.0) gives the constant one.
            this.coefficientArray = new double[degree + 1];
            this.Initialize(0.0);
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public Polynomial(Polynomial polynomial)
        {
            if (polynomial == null)
            {
                throw new ArgumentNullException("polynomial", "polynomial must not be null.");
            }

            // GetCoefficients already returns a clone, so this second copy only sizes and fills
            // the new array.
            this.coefficientArray = new double[polynomial.CountCoefficients];
            Array.Copy(polynomial.GetCoefficients(), this.coefficientArray, polynomial.CountCoefficients);
        }

        #endregion " Constructor "

        #region " Properties "

        /// <summary>
        /// Returns the max degree of the polynomial.
        /// This is the number of coefficients minus 1 because the exponents start with 0.
        /// </summary>
        public int MaxDegree
        {
            get { return this.coefficientArray.Length - 1; }
        }

        /// <summary>
        /// Returns the count of coefficients of the polynomial.
        /// Thus the following is true:
        /// CountCoefficents = PolynomialDegree + 1;
        /// </summary>
        public int CountCoefficients
        {
            get { return this.coefficientArray.Length; }
        }

        #endregion " Properties "

        #region " Arithmetic Methods "

        public static Polynomial Add(Polynomial summand1, Polynomial summand2)
        {
            if (summand1 == null)
            {
                throw new ArgumentNullException("summand1", "summand1 must not be null.");
            }

            if (summand2 == null)
            {
                throw new ArgumentNullException("summand2", "summand2 must not be null.");
            }

            // The result starts as a zero polynomial of the larger degree. Both inputs are then
            // accumulated into it, so inputs of different lengths line up by exponent.
            Polynomial result = new Polynomial(System.Math.Max(summand1.MaxDegree, summand2.MaxDegree));
            result.AddCoefficients(summand1.GetCoefficients());
            result.AddCoefficients(summand2.GetCoefficients());
            return result;
        }

        public static Polynomial Add(Polynomial summand1, double summand2)
        {
            if (summand1 == null)
            {
                throw new ArgumentNullException("summand1", "summand1 must not be null.");
            }

            // Copying first leaves summand1 unchanged. The scalar is added only to the constant
            // term.
            Polynomial result = new Polynomial(summand1);
            result.AddCoefficients(summand2);
            return result;
        }

        public static Polynomial Subtract(Polynomial minuend, Polynomial subtrahend)
        {
            if (minuend == null)
            {
                throw new ArgumentNullException("minuend", "minuend must not be null.");
            }

            if (subtrahend == null)
            {
                throw new ArgumentNullException("subtrahend", "subtrahend must not be null.");
            }

            // The result is sized to the larger degree before subtracting, which
            // SubtractCoefficients relies on because it never resizes.
            Polynomial result = new Polynomial(System.Math.Max(minuend.MaxDegree, subtrahend.MaxDegree));
            result.AddCoefficients(minuend.GetCoefficients());
            result.SubtractCoefficients(subtrahend.GetCoefficients());
            return result;
        }

        public static Polynomial Subtract(Polynomial summand1, double summand2)
        {
            if (summand1 == null)
            {
                throw new ArgumentNullException("summand1", "summand1 must not be null.");
            }

            Polynomial result = new Polynomial(summand1);
            result.SubtractCoefficients(summand2);
            return result;
        }

        /// <summary>
        /// Multiplies (*) both polynomals starting from the left to the right
        /// </summary>
        /// <param name="factor1">A polynomial with the form f(x)=f[n]x^n...f[2]x^2+f[1]x^1+f[0]</param>
        /// <param name="factor2">A polynomial with the form f(x)=f[n]x^n...f[2]x^2+f[1]x^1+f[0]</param>
        public static Polynomial Multiply(Polynomial factor1, Polynomial factor2)
        {
            if (factor1 == null)
            {
                throw new ArgumentNullException("factor1", "factor1 must not be null.");
            }

            if (factor2 == null)
            {
                throw new ArgumentNullException("factor2", "factor2 must not be null.");
            }

            // The product degree is the sum of the degrees, which is exactly the length
            // MultiplyCoefficients needs for every i + j index.
            Polynomial result = new Polynomial(factor1.MaxDegree + factor2.MaxDegree);
            result.MultiplyCoefficients(factor1.GetCoefficients(), factor2.GetCoefficients());
            return result;
        }

        /// <summary>
        /// Multiplies (*) the factor with the polynomial.
        /// </summary>
        /// <param name="factor1">A polynomial with the form f(x)=f[n]x^n...f[2]x^2+f[1]x^1+f[0]</param>
        /// <param name="factor2">A polynomial with the form f(x)=0x^n...0x^2+0x^1+factor2</param>
        public static Polynomial Multiply(Polynomial factor1, double factor2)
        {
            if (factor1 == null)
            {
                throw new ArgumentNullException("factor1", "factor1 must not be null.");
            }

            Polynomial result = new Polynomial(factor1.MaxDegree);
            // Adding onto a zero polynomial of the same degree copies factor1, and every
            // coefficient is then scaled.
            result.AddCoefficients(factor1.GetCoefficients());
            result.MultiplyCoefficients(factor2);
            return result;
        }

        public static Polynomial Exponentiate(Polynomial polynomial, int exponent)
        {
            if (polynomial == null)
            {
                throw new ArgumentNullException("polynomial", "polynomial must not be null.");
            }

            if (exponent < 0)
            {
                throw new ArgumentOutOfRangeException("exponent", "exponent must be equal or greater than null");
            }

            Polynomial result;
            // An exponent of 0 yields the constant 1 regardless of the input. Higher exponents
            // multiply repeatedly, so the degree grows to exponent * MaxDegree. For example, (1 +
            // x)^2 gives [1, 2, 1].
            switch (exponent)
            {
                case 0:
                    result = new Polynomial(1.0);
                    break;

                case 1:
                    result = new Polynomial(polynomial);
                    break;

                default:
                    result = new Polynomial(polynomial);
                    for (int i = 0; i < exponent - 1; i++)
                    {
                        result = Polynomial.Multiply(result, polynomial);
                    }
                    break;
            }

            return result;
        }

        public static Polynomial Insert(Polynomial sourcePolynomial, Polynomial insertPolynomial)
        {
            if (sourcePolynomial == null)
            {
                throw new ArgumentNullException("sourcePolynomial", "sourcePolynomial must not be null.");
            }

            if (insertPolynomial == null)
            {
                throw new ArgumentNullException("insertPolynomial", "sourcePolynomial must not be null.");
            }

            // Returns sourcePolynomial(insertPolynomial(x)) as a new instance and leaves both
            // inputs unchanged.
            Polynomial result = new Polynomial(sourcePolynomial);
            result.InsertCoefficients(insertPolynomial);
            return result;
        }

        public static Polynomial Derive(Polynomial polynomial, int quotient)
        {
            if (polynomial == null)
            {
                throw new ArgumentNullException("polynomial", "polynomial must not be null.");
            }

            if (quotient <= 0)
            {
                throw new ArgumentOutOfRangeException("quotient", "quotient must be greater than null");
            }

            Polynomial result;
            // Differentiating more times than the degree leaves nothing, so a zero constant is
            // returned.
            if (quotient > polynomial.MaxDegree)
            {
                result = new Polynomial(0);
            }
            else
            {
                result = new Polynomial(polynomial.MaxDegree - quotient);
                result.DeriveCoefficients(polynomial.GetCoefficients(), quotient);
            }
            return result;
        }

        public static Polynomial Integrate(Polynomial polynomial, int quotient, double constant)
        {
            if (polynomial == null)
            {
                throw new ArgumentNullException("polynomial", "polynomial must not be null.");
            }

            if (quotient <= 0)
            {
                throw new ArgumentOutOfRangeException("quotient", "quotient must be greater than null");
            }

            // Each integration raises the degree by one. The constant is placed only at x^0, and
            // the coefficients from x^1 to x^(quotient-1) stay zero.
            Polynomial result = new Polynomial(polynomial.MaxDegree + quotient);
            result.IntegrateCoefficients(polynomial.GetCoefficients(), quotient, constant);
            return result;
        }

        public static Polynomial ScaleVertical(Polynomial polynomial, double sy)
        {
            return Polynomial.Multiply(polynomial, sy);
        }

        public static Polynomial ScaleHorizontal(Polynomial polynomial, double sx)
        {
            // Substituting sx * x gives p(sx * x). For example, x^2 with sx = 2 becomes 4x^2.
            Polynomial factor = new Polynomial(0.0, sx);
            return Polynomial.Insert(polynomial, factor);
        }

        public static Polynomial TranslateVertical(Polynomial polynomial, double dy)
        {
            return Polynomial.Add(polynomial, dy);
        }

        public static Polynomial TranslateHorizontal(Polynomial polynomial, double dx)
        {
            // Substituting x + dx gives p(x + dx), which shifts the graph by -dx.
            Polynomial summand = new Polynomial(dx, 1.0);
            return Polynomial.Insert(polynomial, summand);
        }

        #endregion " Arithmetic methods "

        #region " Transformation Methods "

        public void Add(double summand)
        {
            this.AddCoefficients(summand);
        }

        public void Multiply(double factor)
        {
            this.MultiplyCoefficients(factor);
        }

        public void Insert(Polynomial insertPolynomial)
        {
            if (insertPolynomial == null)
            {
                throw new ArgumentNullException("insertPolynomial", "insertPolynomial must not be null.");
            }

            this.InsertCoefficients(insertPolynomial);
        }

        public void ScaleVertical(double sy)
        {
            this.Multiply(sy);
        }

        public void ScaleHorizontal(double sx)
        {
            Polynomial factor = new Polynomial(0.0, sx);
            this.Insert(factor);
        }

        public void TranslateVertical(double dy)
        {
            this.Add(dy);
        }

        public void TranslateHorizontal(double dx)
        {
            Polynomial summand = new Polynomial(dx, 1.0);
            this.Insert(summand);
        }

        /// <summary>
        /// Negates every coefficient, so the result is -p(x).
        /// </summary>
        public void ReflectHorizontal()
        {
            for (int i = 0; i < this.CountCoefficients; i++)
            {
                this.coefficientArray[i] = -this.coefficientArray[i];
            }
        }

        /// <summary>
        /// Horner's scheme, evaluated from the highest coefficient down. For 2x^2 + 3x + 4 at x = 2
        /// the running value is 0 -&gt; 2 -&gt; 7 -&gt; 18.
        /// </summary>
        public double ValueAt(double value)
        {
            double result = 0;
            for (int i = this.MaxDegree; i >= 0; i--)
            {
                result = result * value + this.coefficientArray[i];
            }
            return result;
        }

        public double[] GetCoefficients()
        {
            // Returns a copy, so callers cannot change the internal array.
            return (double[])this.coefficientArray.Clone();
        }

        public double GetCoefficient(int exponent)
        {
            if (exponent < 0 || exponent >= this.CountCoefficients)
            {
                throw new ArgumentOutOfRangeException("exponent");
            }
            return this.coefficientArray[exponent];
        }

        /// <summary>
        /// Writes the terms in ascending powers, for example "4.0x^0 + 3.0x^1 + 2.0x^2" with digits
        /// 1 and separator ".". The exponents are formatted with zero decimals.
        /// </summary>
        public string GetEquation(int digits, string separator)
        {
            StringBuilder result = new StringBuilder();

            System.Globalization.NumberFormatInfo coefficientFormatInfo = new System.Globalization.NumberFormatInfo();
            coefficientFormatInfo.NumberDecimalDigits = digits;
            coefficientFormatInfo.NumberDecimalSeparator = separator;

            System.Globalization.NumberFormatInfo degreeFormatInfo = new System.Globalization.NumberFormatInfo();
            degreeFormatInfo.NumberDecimalDigits = 0;
            degreeFormatInfo.NumberDecimalSeparator = separator;

            for (int i = 0; i < this.CountCoefficients; i++)
            {
                if (i == 0)
                {
                    result.Append(this.coefficientArray[i].ToString("F", coefficientFormatInfo));
                }
                else
                {
                    result.Append(" + " + this.coefficientArray[i].ToString("F", coefficientFormatInfo));
                }

                result.Append("x^" + i.ToString("F", degreeFormatInfo));
            }
            // Turns " + -3.0" into " - 3.0" so that negative coefficients read as subtraction.
            result.Replace("+ -", "- ");
            return result.ToString();
        }

        #endregion " Transformation Methods "

        #region " Private Methods "

        /// <summary>
        /// Multiplies the coefficient by the falling factorial exponent * (exponent - 1) * ... over
        /// quotient factors. For example, 3x^3 differentiated twice gives 3 * 3 * 2 = 18 as the
        /// coefficient of x^1.
        /// </summary>
        private static double DeriveCoefficient(double coefficient, int exponent, int quotient)
        {
            double result = 1;
            if (quotient > exponent)
            {
                result = 0;
            }
            else
            {
                for (int i = 0; i < quotient; i++)
                {
                    result *= exponent - i;
                }
                result *= coefficient;
            }
            return result;
        }

        /// <summary>
        /// Divides by (exponent + 1)(exponent + 2)... over quotient factors. For example, 6x
        /// integrated twice gives 6 / (2 * 3) = 1 as the coefficient of x^3.
        /// </summary>
        private static double IntegrateCoefficient(double coefficient, int exponent, int quotient)
        {
            double result = 1;
            if (quotient == 0)
            {
                result = 1;
            }
            else
            {
                for (int i = 0; i < quotient; i++)
                {
                    result /= ((1 + exponent) + i);
                }
                result = coefficient * result;
            }
            return result;
        }

        private void AddCoefficients(double[] coefficients)
        {
            // The array is grown before accumulating, so a longer input is never cut off.
            // Array.Resize fills the new slots with zero.
            if (this.CountCoefficients < coefficients.Length)
            {
                this.Resize(coefficients.Length);
            }

            for (int i = 0; i < coefficients.Length; i++)
            {
                this.coefficientArray[i] += coefficients[i];
            }
        }

        private void AddCoefficients(double value)
        {
            this.coefficientArray[0] += value;
        }

        private void SubtractCoefficients(double[] coefficients)
        {
            for (int i = 0; i < coefficients.Length; i++)
            {
                this.coefficientArray[i] -= coefficients[i];
            }
        }

        private void SubtractCoefficients(double value)
        {
            this.coefficientArray[0] -= value;
        }

        /// <summary>
        /// Convolution: every pair of terms adds into the slot for the sum of their exponents. For
        /// example, (1 + x)(1 + x) accumulates 1, 1 + 1 and 1 into [1, 2, 1]. The target array must
        /// already be zero and long enough.
        /// </summary>
        private void MultiplyCoefficients(double[] coefficients1, double[] coefficients2)
        {
            for (int i = 0; i < coefficients1.Length; i++)
            {
                for (int j = 0; j < coefficients2.Length; j++)
                {
                    this.coefficientArray[i + j] += coefficients1[i] * coefficients2[j];
                }
            }
        }

        private void MultiplyCoefficients(double factor)
        {
            for (int i = 0; i < this.CountCoefficients; i++)
            {
                this.coefficientArray[i] *= factor;
            }
        }

        /// <summary>
        /// Composition: each old coefficient a_i is multiplied by insertPolynomial^i and
        /// accumulated into the zeroed array, which grows as the powers get longer. For example, p
        /// = 1 + 2x with q = dx + x gives [1 + 2dx, 2].
        /// </summary>
        private void InsertCoefficients(Polynomial insertPolynomial)
        {
            double[] tempCoefficientArray = new double[this.coefficientArray.Length];
            Array.Copy(this.coefficientArray, tempCoefficientArray, this.coefficientArray.Length);
            // The array is cleared only after the old coefficients have been saved, because the
            // loop below reads them from the copy.
            this.Initialize(0.0);

            for (int i = 0; i < tempCoefficientArray.Length; i++)
            {
                Polynomial insertExponentiatePolynomial = Polynomial.Exponentiate(insertPolynomial, i);
                insertExponentiatePolynomial.Multiply(tempCoefficientArray[i]);
                this.AddCoefficients(insertExponentiatePolynomial.GetCoefficients());
            }
        }

        private void Initialize(double value)
        {
            for (int i = 0; i < this.CountCoefficients; i++)
            {
                this.coefficientArray[i] = value;
            }
        }

        private void Resize(int newSize)
        {
            Array.Resize(ref this.coefficientArray, newSize);
        }

        private void DeriveCoefficients(double[] coefficients, int quotient)
        {
            int index = 0;
            // Shifts each surviving term down by quotient exponents, so the target needs MaxDegree
            // - quotient + 1 slots.
            for (int i = quotient; i < coefficients.Length; i++)
            {
                this.coefficientArray[index] = DeriveCoefficient(coefficients[i], i, quotient);
                index++;
            }
        }

        private void IntegrateCoefficients(double[] coefficients, int quotient, double constant)
        {
            // The constant is written first, and the loop starts writing at index quotient (at
            // least 1), so the constant is not overwritten.
            this.coefficientArray[0] = constant;
            for (int i = 0; i < coefficients.Length; i++)
            {
                this.coefficientArray[i + quotient] = IntegrateCoefficient(coefficients[i], i, quotient);
            }
        }

        #endregion " Private Methods "
    }
}
