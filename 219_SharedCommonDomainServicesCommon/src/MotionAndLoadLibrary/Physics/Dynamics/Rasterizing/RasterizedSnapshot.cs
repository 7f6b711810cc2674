namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics.Rasterizing
{
    using Base;
    using Contracts;
    using Math;

    /// <summary>
    /// Describes a set of dynamic data slice of a single time spot.
    /// </summary>
    internal class RasterizedSnapshot : IDynamicSnapshot
    {
        /// <summary>
        /// Defines the values
        /// </summary>
        private readonly double[] values;

        /// <summary>
        /// Initializes a new instance of the <see cref="RasterizedSnapshot" /> class.
        /// </summary>
        /// <param name="index">The index<see cref="int" />.</param>
        /// <param name="time">The time<see cref="double" />.</param>
        internal RasterizedSnapshot(int index, double time)
        {
            this.Index = index;
            this.Time = time;
            // Holds one value per physical, indexed by the enum value cast to int; every entry is
            // 0 until set through the indexer.
            this.values = new double[Rasterizer.NumExistingPhysicals];
        }

        /// <summary>
        /// Gets the time of this slice.
        /// </summary>
        /// <value>
        /// The time.
        /// </value>
        public double Time { get; private set; }

        /// <summary>
        /// Gets the index.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        public int Index { get; private set; }

        /// <summary>
        /// Gets the <see cref="double"/> with the specified physical.
        /// </summary>
        /// <value>
        /// The <see cref="double"/>.
        /// </value>
        /// <param name="physical">
        /// The physical.
        /// </param>
        public double this[Physical physical]
        {
            get
            {
                return this.values[(int) physical];
            }

            // Only code inside this assembly can write values; outside callers can only read them.
            internal set
            {
                this.values[(int) physical] = value;
            }
        }

        /// <summary>
        /// The ToString.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public override string ToString()
        {
            return "t = {0}".FormatInvariant(this.Time);
        }
    }
}
