/*
 * Hands PmdDescrCollectionBase the 21 Fuse3NA descriptors through a parameterless constructor that
 * forwards one static list.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using System.Collections.Generic;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    internal class Pmd3NADescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Created once and shared by every instance. Besides the plain RatedCurrent there are six
        /// temperature-specific ratings: one at 30 °C, then 40 to 60 °C in 5-degree steps (40, 45,
        /// 50, 55, 60). Four entries name curve files: let-through current, let-through energy, and
        /// the lower and upper tripping tolerance curves.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs =
            new List<PmdDescr>
            {
                Fuse3NA.OperatingClass,
                Fuse3NA.RatedCurrent,
                Fuse3NA.RatedCurrentAt30C,
                Fuse3NA.RatedCurrentAt40C,
                Fuse3NA.RatedCurrentAt45C,
                Fuse3NA.RatedCurrentAt50C,
                Fuse3NA.RatedCurrentAt55C,
                Fuse3NA.RatedCurrentAt60C,
                Fuse3NA.ShortCircuitBreakingCapacityIcuIec60269,
                Fuse3NA.AmbientTemperatureMax,
                Fuse3NA.AmbientTemperatureMin,
                Fuse3NA.VoltageAC,
                Fuse3NA.ShortTextDe,
                Fuse3NA.LetThroughCurrentCurveFileName,
                Fuse3NA.LetThroughEnergyCurveFileName,
                Fuse3NA.FactorI2,
                Fuse3NA.TrippingCurveLowerToleranceCurveFileName,
                Fuse3NA.TrippingCurveUpperToleranceCurveFileName,
                Fuse3NA.Size,
                Fuse3NA.MountingType,
                Fuse3NA.IndicatorDesign
            };

        public Pmd3NADescrCollection() : base(m_PmdDescrs) { }
    }
}
