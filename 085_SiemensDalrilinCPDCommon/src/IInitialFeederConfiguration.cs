namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Start values for a new feeder.
    /// </summary>
    public interface IInitialFeederConfiguration
    {
        /// <summary>
        /// Coordination type the new feeder starts with.
        /// </summary>
        CpdCoordinationType CoordinationType { get; set; }

        /// <summary>
        /// Upper bound of the overload setting range; it should not be below OverloadRangeLower.
        /// </summary>
        double OverloadRangeUpper { get; set; }

        /// <summary>
        /// Lower bound of the overload setting range.
        /// </summary>
        double OverloadRangeLower { get; set; }

        /// <summary>
        /// Gets the short-circuit current of the electrical net, where the load is connected to.
        /// </summary>
        int LoadFeederShortCircuitCurrentRating { get; set; }
    }
}
