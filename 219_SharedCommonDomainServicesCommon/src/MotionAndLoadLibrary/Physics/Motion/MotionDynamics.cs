using System;
using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion
{
    /// <summary>
    /// Represents the dynamics of a linear or rotary motion.
    /// </summary>
    public class MotionDynamics : IPhysicalDynamics
    {
        /// <summary>
        /// Maps each Physical enum value to a data slot; linear and rotary variants share a slot,
        /// and values outside these pairs map to -1.
        /// </summary>
        private static int[] indexMap;
        /// <summary>
        /// Slots are distance, speed, acceleration and jerk, in that order; the indexer and the
        /// named properties rely on this order.
        /// </summary>
        private PhysicalData[] data = new PhysicalData[4];

        /// <summary>
        /// Creates a new instance of the <see cref="MotionDynamics"/>.
        /// </summary>
        /// <param name="isLinear">If true this instance is a linear motion. Otherwise rotary.</param>
        /// <param name="generatingFunction">The serivative degree 0 generating function for this instance.</param>
        /// <param name="generatingParameter">The parameter for the <paramref name="generatingFunction"/>.</param>
        public MotionDynamics(bool isLinear, SteadyFunction generatingFunction, MotionParameter generatingParameter)
        {
            this.IsLinear = isLinear;
            SteadyFunction[] functions = Motion.GenerateFunctions(generatingFunction, generatingParameter);
            // IsLinear must be set first, since IsRotative picks the physical units from it.
            this.data[0] = new PhysicalData(this, this.IsRotative ? Physical.DistanceRotative : Physical.DistanceLinear, functions[0]);
            this.data[1] = new PhysicalData(this, this.IsRotative ? Physical.SpeedRotative : Physical.SpeedLinear, functions[1]);
            this.data[2] = new PhysicalData(this, this.IsRotative ? Physical.AccelerationRotative : Physical.AccelerationLinear, functions[2]);
            this.data[3] = new PhysicalData(this, this.IsRotative ? Physical.JerkRotative : Physical.JerkLinear, functions[3]);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="MotionDynamics"/>.
        /// </summary>
        /// <param name="isLinear">If true this instance is a linear motion. Otherwise rotary.</param>
        /// <param name="distance">The distance function (not in time domain).</param>
        /// <param name="speed">The speed function (not in time domain).</param>
        /// <param name="acceleration">The acceleration function.</param>
        /// <param name="jerk">The jerk function.</param>
        public MotionDynamics(bool isLinear, SteadyFunction distance, SteadyFunction speed, SteadyFunction acceleration, SteadyFunction jerk)
        {
            this.IsLinear = isLinear;
            // The four functions are taken as given, with no check that they are derivatives of
            // one another.
            this.data[0] = new PhysicalData(this, this.IsRotative ? Physical.DistanceRotative : Physical.DistanceLinear, distance);
            this.data[1] = new PhysicalData(this, this.IsRotative ? Physical.SpeedRotative : Physical.SpeedLinear, speed);
            this.data[2] = new PhysicalData(this, this.IsRotative ? Physical.AccelerationRotative : Physical.AccelerationLinear, acceleration);
            this.data[3] = new PhysicalData(this, this.IsRotative ? Physical.JerkRotative : Physical.JerkLinear, jerk);
        }

        /// <summary>
        /// Occurs when the dynamics change.
        /// </summary>
        public event EventHandler<DynamicsChangedEventArgs> Changed;

        /// <summary>
        /// Gets a value indicating whether this instance is rotative.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is rotative; otherwise, <c>false</c>.
        /// </value>
        public bool IsRotative
        {
            get
            {
                return !this.IsLinear;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is linear.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is linear; otherwise, <c>false</c>.
        /// </value>
        public bool IsLinear
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the distance data.
        /// </summary>
        /// <value>
        /// The distance data.
        /// </value>
        public PhysicalData Distance
        {
            get
            {
                return this.data[0];
            }
        }

        /// <summary>
        /// Gets the speed data.
        /// </summary>
        /// <value>
        /// The speed data.
        /// </value>
        public PhysicalData Speed
        {
            get
            {
                return this.data[1];
            }
        }

        /// <summary>
        /// Gets the acceleration data.
        /// </summary>
        /// <value>
        /// The acceleration data.
        /// </value>
        public PhysicalData Acceleration
        {
            get
            {
                return this.data[2];
            }
        }

        /// <summary>
        /// Gets the jerk data.
        /// </summary>
        /// <value>
        /// The jerk data.
        /// </value>
        public PhysicalData Jerk
        {
            get
            {
                return this.data[3];
            }
        }

        /// <summary>
        /// Gets the physicals of this instance.
        /// </summary>
        /// <value>
        /// The physicals.
        /// </value>
        public Physical[] Physicals
        {
            get
            {
                return this.IsRotative ? Motion.RotativePhysicals : Motion.LinearPhysicals;
            }
        }

        /// <summary>
        /// Gets the time range. Setting it is not supported.
        /// </summary>
        /// <value>
        /// The time range.
        /// </value>
        public ValueRange TimeRange
        {
            get
            {
                // The distance curve's domain stands for all four curves.
                return this.Distance.TimeRange;
            }

            set
            {
                throw new NotSupportedException("Setting the time range is not supported.");
            }
        }

        /// <summary>
        /// Gets the time.
        /// </summary>
        /// <value>
        /// The time.
        /// </value>
        public double Time
        {
            get
            {
                return TimeRange.Maximum;
            }
        }

        /// <summary>
        /// Gets the <see cref="IDynamicDataSource"/> for the specified <paramref name="physical"/>.
        /// </summary>
        /// <param name="physical">The physical.</param>
        /// <returns>A <see cref="IDynamicDataSource"/>.</returns>
        public IDynamicDataSource this[Physical physical]
        {
            get
            {
                // Indexed by the enum's numeric value, so the map holds only if the Physical
                // values run 0 to n-1; a -1 entry makes the array access throw.
                return this.data[indexMap[(int)physical]];
            }
        }

        static MotionDynamics()
        {
            Physical[] physicals = (Physical[])Enum.GetValues(typeof(Physical));
            indexMap = new int[physicals.Length];

            for (int p = 0; p < physicals.Length; p++)
            {
                // Rebuilt when the type first loads; adding a new Physical member means updating
                // this switch.
                indexMap[p] = (Physical)p switch
                {
                    Physical.DistanceLinear or Physical.DistanceRotative => 0,
                    Physical.SpeedLinear or Physical.SpeedRotative => 1,
                    Physical.AccelerationLinear or Physical.AccelerationRotative => 2,
                    Physical.JerkLinear or Physical.JerkRotative => 3,
                    _ => -1
                };
            }
        }

        /// <summary>
        /// Represents a data source for dynamics of the <see cref="MotionDynamics"/>.
        /// </summary>
        public class PhysicalData : IDynamicDataSource
        {
            /// <summary>
            /// Creates a new instance of the <see cref="PhysicalData"/>.
            /// </summary>
            /// <param name="dynamics">The associated dynamics.</param>
            /// <param name="physical">The physical.</param>
            /// <param name="function">The function generating this detail.</param>
            public PhysicalData(MotionDynamics dynamics, Physical physical, SteadyFunction function)
            {
                this.Dynamics = dynamics;
                this.Physical = physical;
                this.Function = function;
            }

            /// <summary>
            /// Occurs when the data changes.
            /// </summary>
            public event EventHandler DataChanged;

            /// <summary>
            /// Gets the value in time domain at the maximum.
            /// </summary>
            /// <value>
            /// The value in time domain at the maximum.
            /// </value>
            public double Value
            {
                get
                {
                    // The global maximum over the function's own defined range, not a range handed
                    // in by the caller.
                    return this.MaxMaximum.Y;
                }
            }

            /// <summary>
            /// Gets the value in time domain at the minimum.
            /// </summary>
            /// <value>
            /// The value in time domain at the minimum.
            /// </value>
            public double MinValue
            {
                get
                {
                    return this.MinMinimum.Y;
                }
            }

            /// <summary>
            /// Gets the <see cref="Dynamics"/> of this instance.
            /// </summary>
            /// <value>
            /// The <see cref="Dynamics"/>.
            /// </value>
            public MotionDynamics Dynamics { get; private set; }

            /// <summary>
            /// Gets the physical value of this instance.
            /// </summary>
            /// <value>
            /// The physical value.
            /// </value>
            public Physical Physical { get; private set; }

            /// <summary>
            /// Gets the defined range in time domain.
            /// </summary>
            /// <value>
            /// The range.
            /// </value>
            public ValueRange TimeRange
            {
                get { return this.Function.DefinedRangeX; }
            }

            /// <summary>
            /// Gets the range of the dependent variable.
            /// </summary>
            /// <value>
            /// The range of value.
            /// </value>
            public ValueRange ValueRange
            {
                get { return new ValueRange(this.MinMinimum.Y, this.MaxMaximum.Y); }
            }

            /// <summary>
            /// Gets the <see cref="SteadyFunction"/> generation this instance.
            /// </summary>
            /// <value>
            /// The <see cref="SteadyFunction"/>.
            /// </value>
            public SteadyFunction Function { get; private set; }

            /// <summary>
            /// Gets the maximum maximum of this instance.
            /// </summary>
            /// <value>
            /// The maximum maximum.
            /// </value>
            public IDataPoint MaxMaximum
            {
                get { return this.Function.GetExtremum(ExtremaType.Maximum); }
            }

            /// <summary>
            /// Gets the minimum minimum of this instance.
            /// </summary>
            /// <value>
            /// The minimum minimum.
            /// </value>
            public IDataPoint MinMinimum
            {
                get { return this.Function.GetExtremum(ExtremaType.Minimum); }
            }

            /// <summary>
            /// Gets the y for the specified input <see cref="IDataPointSource.X"/>.
            /// </summary>
            /// <param name="inputX">The input <see cref="IDataPointSource.X"/> value.</param>
            /// <returns>A value.</returns>
            public double GetY(double inputX)
            {
                return this.Function.GetValue(inputX);
            }
        }
    }
}
