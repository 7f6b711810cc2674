/*
 * Supplies PmdDescrCollectionBase with the 51 Breaker3RV descriptors, the largest of these
 * collections. They are gathered in one static list that the parameterless constructor forwards,
 * so every instance starts from the same entries.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using System.Collections.Generic;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    /// <summary>
    /// Internal, with no members of its own beyond the list and the constructor.
    /// </summary>
    internal class Pmd3RVDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Built once during type initialization. Rated current has a plain entry, seven at 40 to
        /// 70 °C in 5-degree steps, and two Ul ratings at 480 and 600 V. Rated power covers AC-3 at
        /// 400, 500 and 690 V and Ul at 240, 480 and 600 V. Short-circuit breaking capacity has
        /// four Icu voltages (240, 400, 500 and 690 V) and two Ul entries (480Y277 V and 480 V).
        /// Eight With-prefixed entries follow the overload range, and DeratingFactor60 and
        /// DeratingFactor70 sit near the top.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs =
            new List<PmdDescr>
            {
                Breaker3RV.Application,
                Breaker3RV.ConnectionTypeMainCircuit,
                Breaker3RV.ConnectionTypeControlCircuit,
                Breaker3RV.DeratingFactor60,
                Breaker3RV.DeratingFactor70,
                Breaker3RV.NumberOfPoles,
                Breaker3RV.NumberOfNCContacts,
                Breaker3RV.NumberOfNOContacts,
                Breaker3RV.RatedCurrent,
                Breaker3RV.RatedCurrentAt40C,
                Breaker3RV.RatedCurrentAt45C,
                Breaker3RV.RatedCurrentAt50C,
                Breaker3RV.RatedCurrentAt55C,
                Breaker3RV.RatedCurrentAt60C,
                Breaker3RV.RatedCurrentAt65C,
                Breaker3RV.RatedCurrentAt70C,
                Breaker3RV.RatedCurrentUlAt480V,
                Breaker3RV.RatedCurrentUlAt600V,
                Breaker3RV.RatedPowerAC3At400V,
                Breaker3RV.RatedPowerAC3At500V,
                Breaker3RV.RatedPowerAC3At690V,
                Breaker3RV.RatedPowerUlAt240V,
                Breaker3RV.RatedPowerUlAt480V,
                Breaker3RV.RatedPowerUlAt600V,
                Breaker3RV.Size,
                Breaker3RV.ShortCircuitBreakingCapacityIcuAt240V,
                Breaker3RV.ShortCircuitBreakingCapacityIcuAt400V,
                Breaker3RV.ShortCircuitBreakingCapacityIcuAt500V,
                Breaker3RV.ShortCircuitBreakingCapacityIcuAt690V,
                Breaker3RV.ShortCircuitBreakingCapacityUlAt480Y277V,
                Breaker3RV.ShortCircuitBreakingCapacityUlAt480V,
                Breaker3RV.ShortTextDe,
                Breaker3RV.TripClass,
                Breaker3RV.TripCurrentIi,
                Breaker3RV.OverloadCurrentMin,
                Breaker3RV.OverloadCurrentMax,
                Breaker3RV.WithOverloadProtection,
                Breaker3RV.WithShortCircuitProtection,
                Breaker3RV.WithSystemProtection,
                Breaker3RV.WithStarterProtection,
                Breaker3RV.WithTransformerProtection,
                Breaker3RV.WithMainSwitchWithEMStop,
                Breaker3RV.WithMotorProtection,
                Breaker3RV.WithWithMotorProtectionWithOVRelay,
                Breaker3RV.UtilizationCategory,
                Breaker3RV.Voltage,
                Breaker3RV.VoltageAC3,
                Breaker3RV.VoltageUl,
                Breaker3RV.AmbientTemperatureMax,
                Breaker3RV.AmbientTemperatureMin,
                Breaker3RV.InstallationAltitudeMax
            };

        /// <summary>
        /// Forwards the shared list unchanged, so editing an entry above changes what every
        /// instance passes to the base.
        /// </summary>
        public Pmd3RVDescrCollection() : base(m_PmdDescrs) { }
    }
}
