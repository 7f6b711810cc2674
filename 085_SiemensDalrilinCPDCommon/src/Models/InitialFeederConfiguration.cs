/*
 * Holds a feeder's initial overload range, coordination type and short-circuit current rating,
 * either empty or copied from another configuration.
 */
namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Plugin;

    /// <summary>
    /// Implementation of the <see cref="IInitialFeederConfiguration" /> interface.
    /// </summary>
    public class InitialFeederConfiguration : IInitialFeederConfiguration
    {
        /// <inheritdoc cref="IInitialFeederConfiguration" />
        public double OverloadRangeLower { get; set; }

        /// <inheritdoc cref="IInitialFeederConfiguration" />
        public double OverloadRangeUpper { get; set; }

        /// <inheritdoc cref="IInitialFeederConfiguration" />
        public CpdCoordinationType CoordinationType { get; set; }

        /// <inheritdoc cref="IInitialFeederConfiguration" />
        public int LoadFeederShortCircuitCurrentRating { get; set; }

        /// <summary>
        /// Copy constructor: a null source leaves every property at its default (0 and the enum's
        /// default value) instead of throwing.
        /// </summary>
        public InitialFeederConfiguration(IInitialFeederConfiguration initialFeederConfiguration)
        {
            if (initialFeederConfiguration != null)
            {
                CoordinationType = initialFeederConfiguration.CoordinationType;
                OverloadRangeLower = initialFeederConfiguration.OverloadRangeLower;
                OverloadRangeUpper = initialFeederConfiguration.OverloadRangeUpper;
                LoadFeederShortCircuitCurrentRating = initialFeederConfiguration.LoadFeederShortCircuitCurrentRating;
            }
        }

        /// <summary>
        /// Leaves all four values at their defaults, the same state as copying from null.
        /// </summary>
        public InitialFeederConfiguration()
        {
        }
    }
}
