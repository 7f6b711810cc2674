/*
 * Base for functions that wrap an inner function and map its coordinates. Subclasses supply
 * GetInnerRange to map an outer x range inward and ConvertToOuter to map a point back outward.
 * Assigning InnerFunction recomputes the defined x range, so subclasses must set any transform
 * parameters used by ConvertToOuter or CreateDefinedRange before assigning it.
 */
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Transformations
{
    public abstract class TransformFunction : SteadyFunction
    {
        private SteadyFunction _InnerFunction;

        #region Properties

        public SteadyFunction InnerFunction
        {
            get { return _InnerFunction; }
            set
            {
                // Null is rejected, and reassigning the same instance skips the range update.
                if (value == null)
                    throw new InvalidOperationException("Inner function must never be null");
                if (ReferenceEquals(_InnerFunction, value) == false)
                {
                    // The field is set first because the default CreateDefinedRange reads
                    // _InnerFunction rather than its argument.
                    _InnerFunction = value;
                    DefineRangeX(CreateDefinedRange(value));
                }
                
            }
        }

        #endregion

        #region Overrides of SteadyFunction

        public override IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX)
        {
            // Samples the inner function on the mapped range and converts each x back out; Y is a
            // placeholder since only X is kept. The sort is needed because a reversing map, such
            // as a negative scale, returns the values in descending order.
            return InnerFunction.GetRasterizeValuesX(GetInnerRange(rangeX)).Select(x => ConvertToOuter(new DataPoint(x, 0)).X).OrderBy(x => x);
        }

        public override IEnumerable<double> GetRasterizeValuesX(ValueRange rangeX, int count)
        {
            return InnerFunction.GetRasterizeValuesX(GetInnerRange(rangeX), count)
                .Select(x => ConvertToOuter(new DataPoint(x, 0)).X)
                .OrderBy(x => x);
        }

        /// <summary>
        /// For transform operations the range must be created with the outer - correct - function!
        /// </summary>
        protected virtual ValueRange CreateDefinedRange(SteadyFunction function)
        {
            return new ValueRange(
                ConvertToOuter(new DataPoint(
                    _InnerFunction.DefinedRangeX.Minimum, 0)).X,
                ConvertToOuter(new DataPoint(
                    _InnerFunction.DefinedRangeX.Maximum, 0)).X);
        }
        #endregion

        public abstract ValueRange GetInnerRange(ValueRange outer);

        public abstract IDataPoint ConvertToOuter(IDataPoint inner);
    }



}
