/*
 * Gives PmdDescrCollectionBase the 9 OverloadRelay3RU descriptors via one static list forwarded by
 * the parameterless constructor.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using System.Collections.Generic;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    internal class Pmd3RUDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Shared by every instance. It has the same member names in the same order as the 3RB
        /// list, without the eight control-supply entries.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs =
            new List<PmdDescr>
            {
                OverloadRelay3RU.OverloadCurrentMin,
                OverloadRelay3RU.OverloadCurrentMax,
                OverloadRelay3RU.TripClass,
                OverloadRelay3RU.AmbientTemperatureMax,
                OverloadRelay3RU.AmbientTemperatureMin,
                OverloadRelay3RU.InstallationAltitudeMax,
                OverloadRelay3RU.ConnectionTypeMainCircuit,
                OverloadRelay3RU.ConnectionTypeControlCircuit,
                OverloadRelay3RU.Size
            };

        /// <summary>
        /// Takes no arguments, and each instance receives the same list reference.
        /// </summary>
        public Pmd3RUDescrCollection() : base(m_PmdDescrs) { }
    }
}
