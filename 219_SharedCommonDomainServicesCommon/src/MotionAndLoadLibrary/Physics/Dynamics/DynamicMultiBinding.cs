/*
 * Builds a dynamic from a delegate that can read the whole IPhysicalDynamics source at a given
 * time. This lets one value depend on several physicals of the source. Values are computed on
 * demand through that delegate. The extrema and value range are found once, on the first access to
 * any of them, and cached. They come from two passes: sampling at the complete time slices of the
 * registered physicals (or of this physical), then a bounded numeric search over the time range,
 * keeping whichever finds the more extreme values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics
{
    internal class DynamicMultiBinding : DynamicBindingBase
    {
        private Func<IPhysicalDynamics, double, double> convert;
        private IPhysicalDynamics source;
        /// <summary>
        /// Marks whether the extrema have been found. The three extrema properties check this field
        /// alone before calling FindExtrema.
        /// </summary>
        private ValueRange? _valueRange;
        private IDataPoint _minMinimum;
        private IDataPoint _maxMaximum;

        /// <summary>
        /// The physicals whose complete time slices are sampled. They are set by RegisterPhysicals,
        /// and the slices are merged and cached in the next field.
        /// </summary>
        private Physical[] accessedPhysicals;
        private double[] accessedSlices;

        public DynamicMultiBinding(PhysicalDynamics container, Physical physical, IPhysicalDynamics source, Func<IPhysicalDynamics, double, double> convert)
            : base(container, physical, source.TimeRange, source as IRasterizeInfo)
        {
            this.convert = convert;
            this.source = source;
            // Starts undefined; only internal code can set it afterwards.
            SignDependee = Physical.Undefined;
        }

        public override ValueRange ValueRange
        {
            get
            {
                if (!_valueRange.HasValue)
                {
                    FindExtrema();
                }
                return _valueRange.Value;
            }
        }

        public override IDataPoint MaxMaximum
        {
            get
            {
                if (!_valueRange.HasValue)
                {
                    FindExtrema();
                }
                return _maxMaximum;
            }
        }

        public override IDataPoint MinMinimum
        {
            get
            {
                if (!_valueRange.HasValue)
                {
                    FindExtrema();
                }
                return _minMinimum;
            }
        }

        public Physical SignDependee { get; internal set; }

        internal override bool HasSlicingInfo => IsTimeSliced;

        /// <summary>
        /// Replaces the stored list. A slice set that is already cached is not rebuilt, so
        /// registering after the extrema have been found has no effect on them.
        /// </summary>
        public void RegisterPhysicals(params Physical[] physicals)
        {
            accessedPhysicals = physicals;
        }

        private double[] GetAccessedSlices(Physical[] physicalsForSlices)
        {
            // The first non-empty call builds the cache, and later calls return it whatever
            // argument they are given.
            if (accessedSlices == null && physicalsForSlices != null && physicalsForSlices.Length > 0)
            {
                SortedSet<double> slices = new SortedSet<double>();

                foreach (Physical accessedPhysical in physicalsForSlices)
                {
                    // Source physicals without rasterize info add no slices.
                    IRasterizeInfo rasterizeInfo = source[accessedPhysical] as IRasterizeInfo;
                    if (rasterizeInfo != null)
                    {
                        slices.UnionWith(rasterizeInfo.GetTimeSlices(true));
                    }
                }

                accessedSlices = slices.ToArray();
            }
            return accessedSlices;
        }

        [DebuggerStepThrough]
        public override double GetY(double inputX)
        {
            return convert(source, inputX);
        }

        public override string ToString()
        {
            return $"{base.ToString()} | DynamicMultiBinding";
        }

        private void FindExtrema()
        {
            // The registered physicals are used first. This physical's own slices are used only
            // when nothing was registered or cached.
            double[] dynamicsSlices = GetAccessedSlices(accessedPhysicals) ?? GetAccessedSlices(new[] { Physical });

            // The infinite start values make the first sample replace both extrema.
            _minMinimum = new DataPoint(0, double.PositiveInfinity);
            _maxMaximum = new DataPoint(0, double.NegativeInfinity);

            // Faster algorithm:
            foreach (double timeX in dynamicsSlices)
            {
                // Search along existing physical dynamics with great x precision(digits in double).
                // Extrema in function should not differ much between two neighboring time slices.
                double value = GetY(timeX);
                // Example: slices 0, 1 and 2 with values 3, 5 and 1 give a maximum of (1, 5) and a
                // minimum of (2, 1).
                if (value > _maxMaximum.Y)
                {
                    _maxMaximum = new DataPoint(timeX, value);
                }
                if (value < _minMinimum.Y)
                {
                    _minMinimum = new DataPoint(timeX, value);
                }
            }

            // Slower, but more accurate algorithm

            double precision = 1e-4;
            int maxSteps = 1000;

            GenericFunction function = new GenericFunction(GetY);
            // The search uses a precision of 1e-4 and at most 1000 steps. Its results replace the
            // slice-based ones only when they are strictly more extreme.
            function.GetValueRange(TimeRange, maxSteps, precision, out IDataPoint maxFunctionMinimum, out IDataPoint maxFunctionMaximum);

            if (maxFunctionMinimum.Y < _minMinimum.Y)
            {
                _minMinimum = maxFunctionMinimum;
            }

            if (maxFunctionMaximum.Y > _maxMaximum.Y)
            {
                _maxMaximum = maxFunctionMaximum;
            }

            // The range is set last, so the cache counts as filled only once both extrema are
            // known.
            _valueRange = new ValueRange(_minMinimum.Y, _maxMaximum.Y);
        }
    }
}
