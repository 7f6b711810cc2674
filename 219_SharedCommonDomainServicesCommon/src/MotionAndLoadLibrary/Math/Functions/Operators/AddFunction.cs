/*
 * Represents the pointwise sum of two SteadyFunctions, evaluated by calling both operands at the
 * same x. The integral, derivative and raster positions are combined from the operands' own
 * results. Solving for y falls back to a sliced numeric search. Create folds constant operands
 * into a constant or a vertical translation, so only two non-constant functions produce an
 * AddFunction. Setting the range on the sum also sets it on both operands, which are held by
 * reference.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Algorithms;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Operators
{
    public class AddFunction : SteadyFunction
    {
        /// <summary>
        /// Number of slices handed to FindTargetsInRange when searching for x values where the sum
        /// equals y.
        /// </summary>
        private const int SliceCountForResolve = 30;

        public AddFunction(SteadyFunction functionA, SteadyFunction functionB)
        {
            this.FunctionA = functionA;
            this.FunctionB = functionB;
            this.Initialize((x) => functionA.GetValue(x) + functionB.GetValue(x));
        }

        public SteadyFunction FunctionA { get; private set; }

        public SteadyFunction FunctionB { get; private set; }

        public override string ToString()
        {
            return MathExtensions.FormatInvariant("({0}) + ({1})", this.FunctionA, this.FunctionB);
        }

        public override IEnumerable<IDataPoint> Resolve(double y, ValueRange rangeX)
        {
            return GenericFunctionAlgorithms.FindTargetsInRange(this, y, rangeX, SliceCountForResolve);
        }

        /// <summary>
        /// The operands are shared objects, so this changes their own defined range as well. The
        /// base call then sets the sum's range.
        /// </summary>
        public override SteadyFunction DefineRangeX(ValueRange rangeX)
        {
            this.FunctionA.DefineRangeX(rangeX);
            this.FunctionB.DefineRangeX(rangeX);

            return base.DefineRangeX(rangeX);
        }

        /// <summary>
        /// The only candidates are the x positions of each operand's own extremum, re-evaluated on
        /// the sum. If one operand has none, the other's position is used. For example, with A's
        /// minimum at x=1 and B's at x=3, the sum is read at 1 and 3, and on equal Y the B point
        /// wins.
        /// </summary>
        public override IDataPoint FindExtremumInRange(ExtremaType extremaType, ValueRange rangeX)
        {
            IDataPoint dpA = this.FunctionA.GetExtremumInRange(extremaType, rangeX);
            IDataPoint dpB = this.FunctionB.GetExtremumInRange(extremaType, rangeX);

            if (dpA == null)
            {
                if (dpB == null)
                {
                    return null;
                }

                return this.GetPoint(dpB.X);
            }

            if (dpB == null)
            {
                return this.GetPoint(dpA.X);
            }

            IDataPoint ptA = this.GetPoint(dpA.X);
            IDataPoint ptB = this.GetPoint(dpB.X);

            switch (extremaType)
            {
                case ExtremaType.Minimum:
                    return ptA.Y < ptB.Y ? ptA : ptB;
                case ExtremaType.Maximum:
                    return ptA.Y > ptB.Y ? ptA : ptB;
                default:
                    throw new ArgumentException("Invalid extremaType", "extremaType");
            }
        }

        public override SteadyFunction CreateIndefiniteIntegral()
        {
            // The integral of a sum is built as the sum of the operands' integrals, going back
            // through Add.
            return this.FunctionA.CreateIndefiniteIntegral().Add(this.FunctionB.CreateIndefiniteIntegral());
        }

        public override IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX)
        {
            // The union drops duplicate x values and yields them in ascending order.
            SortedSet<double> aSortedSet = new SortedSet<double>(this.FunctionA.GetRasterizeValuesX(rangeX));
            aSortedSet.UnionWith(this.FunctionB.GetRasterizeValuesX(rangeX));
            return aSortedSet;
        }

        /// <summary>
        /// Two constants fold into one, e.g. 2 + 3 gives ConstantFunction(5). A single constant
        /// becomes a Translate of the other function with dx 0 and the constant as dy.
        /// </summary>
        internal static SteadyFunction Create(SteadyFunction functionA, SteadyFunction functionB)
        {
            var cA = functionA as ConstantFunction;
            var cB = functionB as ConstantFunction;

            if (cA != null)
            {
                if (cB != null)
                {
                    return new ConstantFunction(cA.ConstantValue + cB.ConstantValue);
                }

                return functionB.Translate(0, cA.ConstantValue);
            }

            if (cB != null)
            {
                return functionA.Translate(0, cB.ConstantValue);
            }

            return new AddFunction(functionA, functionB);
        }

        protected override SteadyFunction CreateDerivative()
        {
            return this.FunctionA.Derivative.Add(this.FunctionB.Derivative);
        }
    }
}
