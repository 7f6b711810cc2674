/*
 * JSON-serialisable pair of continuous and maximum power factors, which Map converts into the
 * domain PowerFactors.
 */
using Siemens.Sizer.Significance;
using Newtonsoft.Json;
using Shared.DCLink.DomainModel;

namespace Desktop.DCLink.PlugIn.Types
{
    public class PowerFactorsStorage
    {
        /// <summary>
        /// Each access builds a new instance with both factors at 1, so changing one copy leaves
        /// the others unaffected.
        /// </summary>
        public static PowerFactorsStorage DefaultFactors => new(new SZDouble(1), new SZDouble(1));

        public SZDouble ContinuousPowerFactor { get; set; }

        public SZDouble MaxPowerFactor { get; set; }

        /// <summary>
        /// Newtonsoft uses this constructor and matches the JSON properties to its parameters by
        /// name.
        /// </summary>
        [JsonConstructor]
        public PowerFactorsStorage(SZDouble continuousPowerFactor, SZDouble maxPowerFactor)
        {
            ContinuousPowerFactor = continuousPowerFactor;
            MaxPowerFactor = maxPowerFactor;
        }

        internal PowerFactors Map() => new(ContinuousPowerFactor, MaxPowerFactor);
    }
}
