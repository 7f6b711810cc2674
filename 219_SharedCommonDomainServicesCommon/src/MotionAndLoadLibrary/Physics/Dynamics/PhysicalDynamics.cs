namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using Base;
    using Base.Contracts;
    using Base.Data;
    using Contracts;
    using Dynamics.Rasterizing;
    using Math;
    using Math.Functions.Base;
    using Math.Functions.Discretes;

    /// <summary>
    /// Describes physical dynamics.
    /// </summary>
    public class PhysicalDynamics : IPhysicalDynamics, IRasterizeInfo, IBindableDynamics
    {
        /// <summary>
        /// Defines the TraceTopic
        /// </summary>
        public const string TraceTopic = "PhysicalDynamics";

        /// <summary>
        /// Defines the ValueForMissingData
        /// </summary>
        public const double ValueForMissingData = double.NaN;

        /// <summary>
        /// Defines the Delta
        /// </summary>
        internal const double Delta = 1e-7;

        /// <summary>
        /// Defines the containedPhysicals
        /// </summary>
        private readonly List<Physical> containedPhysicals = new List<Physical>();

        /// <summary>
        /// Defines the pool
        /// </summary>
        private DynamicData[] pool;

        /// <summary>
        /// Defines the rasterized
        /// </summary>
        private IRasterizedDynamics rasterized;

        /// <summary>
        /// Initializes a new instance of the <see cref="PhysicalDynamics"/> class.
        /// </summary>
        public PhysicalDynamics()
        {
            // The range starts empty and is widened only by UpdateTimeRange, which merges the
            // ranges of all pooled data after each assignment.
            this.TimeRange = ValueRange.Empty;
            // One slot per physical, indexed by the enum value cast to int, so every Physical
            // value must lie below NumExistingPhysicals.
            this.pool = new DynamicData[Rasterizer.NumExistingPhysicals];
            for (var i = 0 ; i < this.pool.Length ; i++)
            {
                // Every slot is prefilled with a NaN constant, so reading a physical that was
                // never set yields missing data rather than a null slot.
                this.pool[i] = new DynamicConstant(this, (Physical) i, ValueForMissingData);
            }
        }

        /// <summary>
        /// The GetTimeRangeDelta
        /// </summary>
        /// <returns>The <see cref="double"/></returns>
        public static double GetTimeRangeDelta() => Delta;

        /// <summary>
        /// Defines the Changed
        /// </summary>
        public event EventHandler<DynamicsChangedEventArgs> Changed;

        /// <summary>
        /// Gets the Physicals
        /// </summary>
        public Physical[] Physicals => this.containedPhysicals.ToArray();

        /// <summary>
        /// Gets the time range.
        /// </summary>
        public ValueRange TimeRange { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is time sliced.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is time sliced; otherwise, <c>false</c>.
        /// </value>
        public bool IsTimeSliced => this.pool.Any(data => data != null && data.HasSlicingInfo);

        /// <summary>
        /// Gets the Rasterized
        /// </summary>
        public IRasterizedDynamics Rasterized => this.rasterized;

        /// <summary>
        /// The easy accessor of dynamic data by physical.
        /// </summary>
        /// <param name="physical">
        /// The compression end.
        /// </param>
        /// <returns>
        /// Dynamic data source.
        /// </returns>
        public IDynamicDataSource this[Physical physical]
        {
            get
            {
                // Returns the slot even for physicals never set, which then hold the NaN
                // placeholder from the constructor.
                return this.pool[(int) physical];
            }
            set
            {
                // Assigning through the indexer follows the same path as Add and Bind: it replaces
                // the slot, records the physical and raises Changed.
                this.SetInternal(physical, value);
            }
        }

        /// <summary>
        /// Gets the live data.
        /// </summary>
        /// <value>
        /// The live data.
        /// </value>
        public IEnumerable<IDynamicData> LiveData => this.Physicals.Select(physical => this[physical]);

        /// <summary>
        /// The add.
        /// </summary>
        /// <param name="physical">
        /// The physical.
        /// </param>
        /// <param name="data">
        /// The data.
        /// </param>
        public void Add(Physical physical, IDynamicData data)
        {
            this.SetInternal(physical, data);
        }

        /// <summary>
        /// Binds the specified physical.
        /// </summary>
        /// <param name="physical">
        /// The physical.
        /// </param>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <exception cref="System.ArgumentNullException">source</exception>
        public void Bind(Physical physical, IPhysicalDynamics source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // Shares the source's data object rather than copying values, so later reads follow
            // whatever that object currently holds.
            this.SetInternal(physical, source[physical]);
        }

        /// <summary>
        /// Binds the specified physical.
        /// </summary>
        /// <param name="physical">
        /// The physical.
        /// </param>
        /// <param name="physicalFunction">
        /// The physical function.
        /// </param>
        public void Bind(Physical physical, SteadyFunction physicalFunction)
        {
            this.SetInternal(physical, new DynamicFunction(this, physical, physicalFunction));
        }

        /// <summary>
        /// Binds the specified physical.
        /// </summary>
        /// <param name="physical">
        /// The physical.
        /// </param>
        /// <param name="points">
        /// The points.
        /// </param>
        public void Bind(Physical physical, IEnumerable<IDataPoint> points)
        {
            this.Bind(physical, new DiscreteFunction(points));
        }

        /// <summary>
        /// Binds the specified physical.
        /// </summary>
        /// <param name="physical">
        /// The physical.
        /// </param>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="convert">
        /// The convert.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// source
        /// or
        /// convert
        /// </exception>
        public void Bind(Physical physical, IPhysicalDynamics source, Func<double, double> convert)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (convert == null)
            {
                throw new ArgumentNullException("convert");
            }

            // Each Bind overload validates its arguments before SetInternal, so a rejected call
            // leaves the pool and TimeRange unchanged and raises no event.
            this.SetInternal(physical, new DynamicBinding(this, source[physical], convert));
        }

        /// <summary>
        /// Binds the specified physical.
        /// </summary>
        /// <param name="physical">
        /// The physical.
        /// </param>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="factor">
        /// The factor.
        /// </param>
        /// <exception cref="System.ArgumentNullException">source</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">factor</exception>
        public void Bind(Physical physical, IPhysicalDynamics source, double factor)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // A factor that IsUndefined rejects is refused here, before any binding is created for
            // this physical.
            if (factor.IsUndefined())
            {
                throw new ArgumentOutOfRangeException("factor");
            }

            this.SetInternal(physical, new DynamicMultiplicationBinding(this, source[physical], factor));
        }

        /// <summary>
        /// The Bind
        /// </summary>
        /// <param name="physical">The physical<see cref="Physical"/></param>
        /// <param name="source">The source<see cref="IPhysicalDynamics"/></param>
        /// <param name="convert">The convert<see cref="Func{IPhysicalDynamics, double, double}"/></param>
        /// <param name="affectedPhysicals">The affectedPhysicals<see cref="Physical[]"/></param>
        public void Bind(
            Physical physical, IPhysicalDynamics source,
            Func<IPhysicalDynamics, double, double> convert, params Physical[] affectedPhysicals)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (convert == null)
            {
                throw new ArgumentNullException("convert");
            }

            var result = new DynamicMultiBinding(this, physical, source, convert);
            // The affected physicals are registered before the binding enters the pool, so it is
            // complete by the time Changed fires.
            result.RegisterPhysicals(affectedPhysicals);
            this.SetInternal(physical, result);
        }

        /// <summary>
        /// The BindSignDependent
        /// </summary>
        /// <param name="physical">The physical<see cref="Physical"/></param>
        /// <param name="signedDependee">The signedDependee<see cref="Physical"/></param>
        /// <param name="source">The source<see cref="IPhysicalDynamics"/></param>
        /// <param name="convert">The convert<see cref="Func{IPhysicalDynamics, double, double}"/></param>
        /// <param name="affectedPhysicals">The affectedPhysicals<see cref="Physical[]"/></param>
        public void BindSignDependent(
            Physical physical, Physical signedDependee, IPhysicalDynamics source,
            Func<IPhysicalDynamics, double, double> convert, params Physical[] affectedPhysicals)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (convert == null)
            {
                throw new ArgumentNullException("convert");
            }

            // Same as the multi-binding above, with signedDependee passed as the SignDependee of
            // the binding.
            var result = new DynamicMultiBinding(this, physical, source, convert) { SignDependee = signedDependee };
            result.RegisterPhysicals(affectedPhysicals);
            this.SetInternal(physical, result);
        }

        /// <summary>
        /// The add.
        /// </summary>
        /// <param name="physical">
        /// The physical.
        /// </param>
        /// <param name="values">
        /// The values.
        /// </param>
        public void Add(Physical physical, IEnumerable<IDataPoint> values)
        {
            this.SetInternal(physical, new DynamicSeries(this, physical, values));
        }

        /// <summary>
        /// The set.
        /// </summary>
        /// <param name="physical">
        /// The physical.
        /// </param>
        /// <param name="constantValue">
        /// The constant value.
        /// </param>
        public void SetConstant(Physical physical, double constantValue)
        {
            this.SetInternal(physical, new DynamicConstant(this, physical, constantValue));
        }

        /// <summary>
        /// The get time slices.
        /// </summary>
        /// <returns>
        /// The <see cref="T:System.Collections.Generic.IEnumerable`1"/>.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">not all data is time-sliced</exception>
        public IEnumerable<double> GetTimeSlices()
        {
            return this.GetTimeSlices(false);
        }

        /// <summary>
        /// The GetTimeSlices.
        /// </summary>
        /// <param name="preferCompleteness">
        /// The prefer Completeness.
        /// </param>
        /// <returns>
        /// The <see cref="T:System.Collections.Generic.IEnumerable`1"/>.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">not all data is time-sliced</exception>
        public IEnumerable<double> GetTimeSlices(bool preferCompleteness)
        {
            // Throws unless at least one pooled entry has slicing info; data without slicing info
            // contributes nothing to the union below.
            if (!this.IsTimeSliced)
            {
                throw new InvalidOperationException("not all data is time-sliced");
            }

            // A sorted set merges the slices of all physicals into one ascending sequence and
            // drops duplicate times.
            var timeSlices = new SortedSet<double>();
            foreach (var data in this.LiveData)
            {
                // Only data implementing IRasterizeInfo adds slices; the rest is skipped silently.
                if (data is IRasterizeInfo asSlice)
                {
                    timeSlices.UnionWith(asSlice.GetTimeSlices(preferCompleteness));
                }
            }

            return timeSlices;
        }

        /// <summary>
        /// The GetRenderValuesX.
        /// </summary>
        /// <param name="maxCount">
        /// The max Count.
        /// </param>
        /// <param name="timeRange">
        /// The time Range.
        /// </param>
        /// <returns>
        /// The <see cref="T:System.Collections.Generic.IEnumerable`1"/>.
        /// </returns>
        internal static IEnumerable<double> GetRenderValuesX(int maxCount, ValueRange timeRange)
        {
            // Base grid spacing. For example, range 0..10 with maxCount 5 gives step 2 and the
            // grid 0, 1e-7, 2, 4, 6, 8, 10-1e-7, 10. maxCount must be positive; with zero the step
            // is infinite or NaN and no interior points are added.
            var step = timeRange.Width / maxCount;

            var result = new List<double> { timeRange.Minimum };
            // Adds a point just after the start and another just before the end so that a jump at
            // either boundary is rendered as a steep edge.
            var minPlusDelta = timeRange.Minimum + Delta;
            // Skips the near-boundary point when the range is narrower than Delta, so points stay
            // inside the range; for an empty range the list holds only Minimum and Maximum.
            if (minPlusDelta < timeRange.Maximum)
            {
                result.Add(minPlusDelta);
            }

            for (var i = 1 ; i < maxCount ; i++)
            {
                result.Add(timeRange.Minimum + (i * step));
            }

            var maxMinusDelta = timeRange.Maximum - Delta;
            if (maxMinusDelta > timeRange.Minimum)
            {
                result.Add(maxMinusDelta);
            }

            result.Add(timeRange.Maximum);
            return result;
        }

        /// <summary>
        /// The AttachRasterized.
        /// </summary>
        /// <param name="rasterizedDynamics">
        /// The rasterized Dynamics.
        /// </param>
        internal void AttachRasterized(IRasterizedDynamics rasterizedDynamics)
        {
            this.rasterized = rasterizedDynamics;
        }

        /// <summary>
        /// The update time range.
        /// </summary>
        private void UpdateTimeRange()
        {
            // Rebuilt from scratch each time so that replacing a physical's data can also shrink
            // the merged range.
            var result = ValueRange.Empty;
            foreach (var dynData in this.pool.Where(d => d != null))
            {
                result.Merge(dynData.TimeRange);
            }

            this.TimeRange = result;
        }

        /// <summary>
        /// Sets the data directly.
        /// </summary>
        /// <param name="physical">
        /// The compression end.
        /// </param>
        /// <param name="input">
        /// The data.
        /// </param>
        private void SetInternal(Physical physical, IDynamicData input)
        {
            // Input that is not a DynamicData is stored as null; null slots are skipped by
            // IsTimeSliced and UpdateTimeRange but would be returned by the indexer.
            var data = input as DynamicData;

            // An assignment replaces any earlier data for this physical; containedPhysicals keeps
            // each physical only once and in first-set order.
            this.pool[(int) physical] = data;
            if (!this.containedPhysicals.Contains(physical))
            {
                this.containedPhysicals.Add(physical);
            }

            // The time range is updated before the event is raised, so handlers see the new
            // TimeRange.
            this.UpdateTimeRange();
            this.FireDataChange(physical);
        }

        /// <summary>
        /// The fire data change.
        /// </summary>
        /// <param name="changedPhysicals">
        /// The changed physicals.
        /// </param>
        private void FireDataChange(params Physical[] changedPhysicals)
        {
            if (this.Changed != null)
            {
                this.Changed(this, new DynamicsChangedEventArgs(changedPhysicals));
            }
        }

        /// <summary>
        /// Describes dynamic physical data.
        /// </summary>
        [DebuggerDisplay("TR = {TimeRange}")]
        public abstract class DynamicData : IDynamicDataSource, IExtremaInfo
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="DynamicData"/> class.
            /// </summary>
            /// <param name="container">
            /// The container.
            /// </param>
            /// <param name="physical">
            /// Physical context for this data.
            /// </param>
            protected DynamicData(IPhysicalDynamics container, Physical physical)
            {
                this.Container = container;
                this.Physical = physical;
            }

            /// <summary>
            /// Occurs when data changed.
            /// </summary>
            public event EventHandler DataChanged;

            /// <summary>
            /// Gets the value range.
            /// </summary>
            public abstract ValueRange ValueRange { get; }

            /// <summary>
            /// Gets the physical.
            /// </summary>
            /// <value>
            /// The physical.
            /// </value>
            public Physical Physical { get; private set; }

            /// <summary>
            /// Gets the time range.
            /// </summary>
            /// <value>
            /// The time range.
            /// </value>
            public virtual ValueRange TimeRange { get; protected set; }

            /// <summary>
            /// Gets the Rasterized.
            /// </summary>
            public IRasterizedDynamics Rasterized => this.DefaultContainer?.Rasterized;

            /// <summary>
            /// Gets the container.
            /// </summary>
            internal IPhysicalDynamics Container { get; private set; }

            /// <summary>
            /// Gets the Default Container.
            /// </summary>
            internal PhysicalDynamics DefaultContainer => this.Container as PhysicalDynamics;

            /// <summary>
            /// Gets a value indicating if the data has slicing information.
            /// </summary>
            internal abstract bool HasSlicingInfo { get; }

            /// <summary>
            /// Gets the maximum maximum.
            /// </summary>
            /// <value>
            /// The maximum maximum.
            /// </value>
            public abstract IDataPoint MaxMaximum { get; }

            /// <summary>
            /// Gets the minimum minimum.
            /// </summary>
            /// <value>
            /// The minimum minimum.
            /// </value>
            public abstract IDataPoint MinMinimum { get; }

            /// <summary>
            /// Gets the specified prediction point.
            /// </summary>
            /// <param name="inputX">
            /// The input X.
            /// </param>
            /// <returns>
            /// The <see cref="double"/>.
            /// </returns>
            public abstract double GetY(double inputX);

            /// <summary>
            /// Returns a <see cref="T:System.Collections.Generic.IEnumerable`1"/> to describe the data.
            /// </summary>
            /// <param name="maxCount">
            /// The maximum count.
            /// </param>
            /// <returns>
            /// A new <see cref="T:System.Collections.Generic.IEnumerable`1"/> to describe the data.
            /// </returns>
            public virtual IEnumerable<IDataPoint> GetRenderPoints(int maxCount)
            {
                var bindingBase = this as DynamicBindingBase;
                IEnumerable<double> getRenderValuesX;
                if (bindingBase != null)
                {
                    var timeSlices = bindingBase.GetTimeSlices(true);
                    // Bound data uses its own complete slice times when there are fewer than
                    // maxCount; otherwise it falls back to the evenly spaced grid over this data's
                    // time range.
                    getRenderValuesX = timeSlices.Count() < maxCount ? timeSlices : GetRenderValuesX(maxCount, this.TimeRange);
                }
                else
                {
                    getRenderValuesX = GetRenderValuesX(maxCount, this.TimeRange);
                }

                var result = new DataPointCollection();
                foreach (var x in getRenderValuesX)
                {
                    result.Add(new DataPoint(x, this.GetY(x)));
                }

                return result;
            }

            /// <summary>
            /// The ToString.
            /// </summary>
            /// <returns>
            /// The <see cref="string"/>.
            /// </returns>
            public override string ToString()
            {
                return this.Physical.ToString();
            }

            /// <summary>
            /// Gets the context rasterizer.
            /// </summary>
            /// <returns>
            /// The <see cref="Rasterizer"/>.
            /// </returns>
            /// <exception cref="NotImplementedException">the dynamic data is not attached to a default physical dynamics container.</exception>
            internal Rasterizer GetDefaultRasterizer()
            {
                if (this.DefaultContainer != null)
                {
                    // Uses the attached rasterized view when it is a Rasterizer, otherwise builds
                    // a new Rasterizer over the container on every call without attaching it.
                    return this.DefaultContainer.Rasterized as Rasterizer ?? new Rasterizer(this.DefaultContainer);
                }

                // Data whose container is not a PhysicalDynamics has no default rasterizer.
                throw new NotImplementedException();
            }

            /// <summary>
            /// The FindGaps.
            /// </summary>
            /// <param name="slices">
            /// The slices.
            /// </param>
            /// <param name="minInterval">
            /// The min Interval.
            /// </param>
            /// <returns>
            /// The <see cref="T:System.Collections.Generic.IEnumerable`1"/>.
            /// </returns>
            /// <exception cref="System.ArgumentOutOfRangeException">minInterval</exception>
            protected IEnumerable<double> FindGaps(IEnumerable<double> slices, double minInterval)
            {
                if (minInterval <= 0 || minInterval.IsUndefined())
                {
                    throw new ArgumentOutOfRangeException("minInterval");
                }

                // Fewer than two slices leave no interval to fill, so the result is empty.
                if (slices.Count() < 2)
                {
                    return new double[] { };
                }

                var result = new List<double>();

                var previous = slices.First();
                foreach (var timeSlice in slices.Skip(1))
                {
                    // Assumes slices are ascending; a descending pair gives a negative distance
                    // and is never filled.
                    var local = timeSlice - previous;
                    if (local > minInterval)
                    {
                        // Example: previous 0, timeSlice 1, minInterval 0.3 gives ceil(3.33)+1 = 5
                        // intervals; Skip(1) drops the start and Take(4) keeps only inner points,
                        // so neither existing slice is repeated.
                        var numIntervals = (int) System.Math.Ceiling(local / minInterval) + 1;
                        var slicesInGap = MathExtensions.Slice(new ValueRange(previous, timeSlice), numIntervals);
                        result.AddRange(slicesInGap.Skip(1).Take(numIntervals - 1));
                    }

                    previous = timeSlice;
                }

                return result;
            }

            /// <summary>
            /// Fires the data changed.
            /// </summary>
            protected void FireChange()
            {
                if (this.DataChanged != null)
                {
                    this.DataChanged(this, EventArgs.Empty);
                }
            }
        }
    }
}
