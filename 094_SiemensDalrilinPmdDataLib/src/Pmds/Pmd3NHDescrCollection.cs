/*
 * Provides PmdDescrCollectionBase with the 8 FuseHolder3NH descriptors via one static list passed
 * by the parameterless constructor.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using System.Collections.Generic;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    internal class Pmd3NHDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Shared by every instance. MaxIq, MaxIc and MaxI2t each appear once here, with no
        /// per-voltage variants.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs =
            new List<PmdDescr>
            {
                FuseHolder3NH.NumberOfPoles,
                FuseHolder3NH.SupportedFuseSizes,
                FuseHolder3NH.OperationalCurrent,
                FuseHolder3NH.MaxIq,
                FuseHolder3NH.MaxIc,
                FuseHolder3NH.MaxI2t,
                FuseHolder3NH.ConnectionType,
                FuseHolder3NH.MountingType
            };

        public Pmd3NHDescrCollection() : base(m_PmdDescrs) { }
    }
}
