/*
 * Supplies PmdDescrCollectionBase with a fixed set of 18 Switch3KF descriptors; the parameterless
 * constructor forwards one static list, so every instance starts from the same entries.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using System.Collections.Generic;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    internal class Pmd3KFDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Built once during type initialization and shared by reference with every instance.
        /// OperationalCurrent, MaxIc and MaxI2t each have entries at 400, 500 and 690 V, while
        /// MaxIq has one combined 400-or-500 V entry and one at 690 V.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs =
            new List<PmdDescr>
            {
                Switch3KF.NumberOfPoles,
                Switch3KF.SupportedFuseSizes,
                Switch3KF.OperationalCurrent,
                Switch3KF.OperationalCurrentAt400V,
                Switch3KF.OperationalCurrentAt500V,
                Switch3KF.OperationalCurrentAt690V,
                Switch3KF.MaxIqAt400Or500V,
                Switch3KF.MaxIqAt690V,
                Switch3KF.MaxIcAt400V,
                Switch3KF.MaxIcAt500V,
                Switch3KF.MaxIcAt690V,
                Switch3KF.MaxI2tAt400V,
                Switch3KF.MaxI2tAt500V,
                Switch3KF.MaxI2tAt690V,
                Switch3KF.ConnectionType,
                Switch3KF.MountingType,
                Switch3KF.AmbientTemperatureMax,
                Switch3KF.AmbientTemperatureMin
            };

        public Pmd3KFDescrCollection() : base(m_PmdDescrs) { }
    }
}
