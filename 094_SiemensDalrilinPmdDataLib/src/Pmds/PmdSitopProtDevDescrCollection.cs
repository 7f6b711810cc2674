/*
 * Holds the fixed list of descriptors for Sitop protective devices, taken from CpdPowerSupply, and
 * passes it to PmdDescrCollectionBase.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds.CpdPowerSupply;
using System.Collections.Generic;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    internal class PmdSitopProtDevDescrCollection : PmdDescrCollectionBase
    {
        public PmdSitopProtDevDescrCollection()
            : base(m_PmdDescrs) { }

        /// <summary>
        /// Nine entries, covering IEC and UL variants for different phase counts and voltages.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs = new List<PmdDescr>
        {
           SitopProtDevIec_1, SitopProtDevIec_2, SitopProtDevIec1N3N, SitopProtDevIec1Ph230V , SitopProtDevUl1Ph, 
           SitopProtDevIec123Ph400V_1, SitopProtDevIec123Ph400V_2, SitopProtDevIec23Ph400V, SitopProtDevUl23Ph480Y277V
        };
    }
}
