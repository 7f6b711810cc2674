using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Trigonometrics;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion.Norms
{
    /// <summary>
    /// Represents standard <see cref="SteadyFunction"/>s with a range of 0 to 1 in x.
    /// </summary>
    public static class NormDistanceFunction
    {
        /// <summary>
        /// Pi value.
        /// </summary>
        private const double PI = 3.141592653589793;

        /// <summary>
        /// Gets the simple sinusoidal distance function.
        /// </summary>
        /// <value>
        /// The simple sinusoidal distance function.
        /// </value>
        [SuppressMessage("ReSharper", "PossibleLossOfFraction", Justification = "Precise modeling is not intended for this rather volatile calculation.")]
        public static SteadyFunction Sinusoidal
        {
            // A half-period cosine squeezed onto x in 0 to 1, lifted and halved so that it rises
            // from 0 to 1.
            get { return new CoSinusFunction(false, true).Scale(1.0 / PI, 1).Translate(0, 1).Scale(1, Math.Constants.Half).DefineRangeX(Math.Constants.NormativeRange); }
        }

        /// <summary>
        /// Gets the sinusoidal added to a linear function distance function.
        /// </summary>
        /// <value>
        /// The sinusoidal added to a linear function distance function.
        /// </value>
        [SuppressMessage("ReSharper", "PossibleLossOfFraction", Justification = "Precise modeling is not intended for this rather volatile calculation.")]
        public static SteadyFunction AddictedSinusoidal
        {
            // Cycloidal law: the linear term gives the net rise and the scaled sine term cancels
            // at x = 0 and x = 1.
            get { return new CoSinusFunction(true, true).Scale(1.0 / (2.0 * PI), 1.0 / (2.0 * PI)).Add(new LinearFunction(1)).DefineRangeX(Math.Constants.NormativeRange); }
        }

        /// <summary>
        /// Gets the 5st polynomial function for <see cref="SteadyFunction"/>.
        /// </summary>
        /// <value>
        /// The 5st polynomial function for <see cref="SteadyFunction"/>.
        /// </value>
        public static SteadyFunction Polynomial5
        {
            // The coefficients 10, -15 and 6 give f(0) = 0 and f(1) = 1, with zero speed and
            // acceleration at both ends.
            get { return PolynomialFunction.Create(0, 0, 0, 10, -15, 6).DefineRangeX(Math.Constants.NormativeRange); }
        }

        /// <summary>
        /// Gets the 4st polynomial function for <see cref="SteadyFunction"/>.
        /// </summary>
        /// <value>
        /// The 4st polynomial function for <see cref="SteadyFunction"/>.
        /// </value>
        [SuppressMessage("ReSharper", "PossibleLossOfFraction", Justification = "Precise modeling is not intended for this rather volatile calculation.")]
        public static SteadyFunction Polynomial4
        {
            get
            {
                // Two quartic halves; both give 0.5 at x = 0.5, so the curve is continuous there.
                return new RangedFunction()
                            .Define(0, PolynomialFunction.Create(0, 0, 0, 8, -8))
                            .Define(Math.Constants.Half, PolynomialFunction.Create(1, -8, 24, -24, 8))
                            .Close(1);
            }
        }

        /// <summary>
        /// Gets the half rule function as described in GIT 7/2013.
        /// </summary>
        /// <value>
        /// The half rule function.
        /// </value>
        public static SteadyFunction HalfRule
        {
            get
            {
                // Constant acceleration then constant deceleration: 2x² up to 0.5, then mirrored,
                // 1 − 2(1−x)², so both pieces meet at 0.5.
                return new RangedFunction()
                            .Define(0, PolynomialFunction.Square.Scale(1, 2))
                            .Define(0.5, PolynomialFunction.Square.Translate(1, 0).Scale(1, -2).Translate(0, 1))
                            .Close(1);
            }
        }

        /// <summary>
        /// Gets the half rule linear function as described in GIT 7/2013.
        /// </summary>
        /// <value>
        /// The half rule function.
        /// </value>
        public static SteadyFunction HalfRuleLinear
        {
            get
            {
                // Defined as a triangular speed profile and integrated from 0; the area under it
                // is 1, giving a distance of 0 to 1.
                return new RangedFunction()
                            .Define(0, new LinearFunction(4))
                            .Define(0.5, new LinearFunction(-4).Translate(0, 4))
                            .Close(1)
                            .Integrate(0);
            }
        }

        /// <summary>
        /// Gets the third rule function as described in GIT 7/2013.
        /// </summary>
        /// <value>
        /// The third rule function.
        /// </value>
        public static SteadyFunction ThirdRule
        {
            get
            {
                // Speed profile of a ramp, a plateau of 1.5 and a ramp down; the area is 0.75 +
                // 0.5 − 0.25 = 1, giving a distance of 0 to 1.
                return new RangedFunction()
                            .Define(0, new LinearFunction(4.5))
                            .Define(1.0 / 3.0, new ConstantFunction(3.0 / 2.0))
                            .Define(2.0 / 3.0, new LinearFunction(-4.5).Translate(0, 4.5))
                            .Close(1)
                            .Integrate(0);
            }
        }

        /// <summary>
        /// Gets the modified trapezoid function as described in GIT 7/2013.
        /// </summary>
        /// <value>
        /// The modified trapezoid function.
        /// </value>
        public static SteadyFunction ModifiedTrapezoid
        {
            get
            {
                SteadyFunction s1 = new CoSinusFunction(true, true).Scale(1.0 / (4.0 * PI), 1.0 / (4.0 * PI)).Add(new LinearFunction(1)).Scale(1, 0.38898452964834274); // first and last parts
                SteadyFunction s2 = PolynomialFunction.Create(0.03719459775746673, 2 - PI, 4 * PI).Scale(1, 0.5 * 0.38898452964834274); // 2nd and 7th parts
                SteadyFunction s3 = new CoSinusFunction(true, true).Scale(1.0 / (4.0 * PI), 1.0 / (4.0 * PI)).Translate(Math.Constants.Quarter, 0).Add(new LinearFunction(PI + 1)).Translate(0, -PI / 4.0).Scale(1, 0.38898452964834274); // 3rd and 6th parts
                // Point reflection about (0.5, 0.5) gives the second half, so the law is symmetric
                // about mid-stroke.
                SteadyFunction s4 = s3.Translate(-1, -1).Scale(-1, -1); // 4th part
                SteadyFunction s5 = s2.Translate(-1, -1).Scale(-1, -1); // 5th part
                SteadyFunction s6 = s1.Translate(-1, -1).Scale(-1, -1); // 8th part

                // Segment bounds fall at eighths; the pieces are meant to meet at each boundary
                // for continuous motion.
                return new RangedFunction()
                            .Define(0, s1)
                            .Define((double)1 / 8, s2)
                            .Define((double)3 / 8, s3)
                            .Define(Math.Constants.Half, s4)
                            .Define((double)5 / 8, s5)
                            .Define((double)7 / 8, s6)
                            .Close(1);
            }
        }

        /// <summary>
        /// Gets the modified sinusoidal function as described in GIT 7/2013.
        /// </summary>
        /// <value>
        /// The modified sinusoidal function.
        /// </value>
        public static SteadyFunction ModifiedSinusoidal
        {
            get
            {
                SteadyFunction s1 = new CoSinusFunction(true, true).Scale(1.0 / (4.0 * PI), 1.0 / (4.0 * PI)).Add(new LinearFunction(1)).Scale(1, 0.43990084648844263); // first part
                SteadyFunction s2 = new CoSinusFunction(true, true).Scale(0.238732414637843, 0.716197243913529).Translate(-0.25, 0).Add(new LinearFunction(1)).Translate(0, 2.0 / PI).Scale(1, 0.43990084648844263); // middle part
                SteadyFunction s3 = new CoSinusFunction(true, true).Scale(1.0 / (4.0 * PI), 1.0 / (4.0 * PI)).Add(new LinearFunction(1)).Translate(0, 4.0 / PI).Scale(1, 0.43990084648844263); // last part

                // Sine ramps over the first and last eighth, with a faster sine segment between
                // them.
                return new RangedFunction()
                            .Define(0, s1)
                            .Define((double)1 / 8, s2)
                            .Define((double)7 / 8, s3)
                            .Close(1);
            }
        }
    }
}
