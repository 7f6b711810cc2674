/*
 * Holds the fixed list of Sitop power supply descriptors and passes it to PmdDescrCollectionBase.
 * There is no static import here, so every entry is written as Common.Pmds.Sitop.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using System.Collections.Generic;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    internal class PmdSitopDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// The static list is initialized before this constructor runs, so the base receives it
        /// filled.
        /// </summary>
        public PmdSitopDescrCollection()
            : base(m_PmdDescrs) { }

        /// <summary>
        /// VoltageACMin and VoltageACMax each come in indices 0 to 2, and rated currents are listed
        /// for nine voltages from 100 V to 500 V.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs = new List<PmdDescr>
        {
           Common.Pmds.Sitop.AmbientTemperatureMax, Common.Pmds.Sitop.AmbientTemperatureMin, Common.Pmds.Sitop.InstallationAltitudeMax, Common.Pmds.Sitop.NumberOfPoles,
           Common.Pmds.Sitop.VoltageAc, Common.Pmds.Sitop.PhaseConnections, Common.Pmds.Sitop.VoltageACMax0, Common.Pmds.Sitop.VoltageACMax1, Common.Pmds.Sitop.VoltageACMax2,
           Common.Pmds.Sitop.VoltageACMin0, Common.Pmds.Sitop.VoltageACMin1, Common.Pmds.Sitop.VoltageACMin2, 
           Common.Pmds.Sitop.RatedCurrent100V, Common.Pmds.Sitop.RatedCurrent110V, Common.Pmds.Sitop.RatedCurrent120V, 
           Common.Pmds.Sitop.RatedCurrent220V, Common.Pmds.Sitop.RatedCurrent230V, Common.Pmds.Sitop.RatedCurrent240V, 
           Common.Pmds.Sitop.RatedCurrent400V, Common.Pmds.Sitop.RatedCurrent420V, Common.Pmds.Sitop.RatedCurrent500V,
           Common.Pmds.Sitop.ConnectionType, Common.Pmds.Sitop.PowerSupplyType
        };
    }
}
