/*
 * Gives PmdDescrCollectionBase the 37 Switch3LD descriptors, forwarded as one static list by the
 * parameterless constructor. The using static import of Common.Pmds is what lets Switch3LD be
 * named without qualification.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using System.Collections.Generic;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    /// <summary>
    /// Internal, so only code in this assembly can create it; it declares nothing but the list and
    /// the constructor.
    /// </summary>
    internal class Pmd3LDDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Shared by all instances and built once. Let-through current and let-through energy each
        /// appear at 240, 440 and 690 V, six entries in all. Rated current has a plain entry, an
        /// AC-23 entry at 400 V and a Ul entry, and the upstream fuse rating likewise has a plain
        /// and a Ul entry. Any entry added here must be a member of Switch3LD, or the file does not
        /// compile.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs =
            new List<PmdDescr>
            {
                Switch3LD.Application,
                Switch3LD.AmbientTemperatureMax,
                Switch3LD.AmbientTemperatureMin,
                Switch3LD.BaseUnitType,
                Switch3LD.ColorOfOperator,
                Switch3LD.ConnectionTypeMainCircuit,
                Switch3LD.ControlSupplyCurrent,
                Switch3LD.DesignOfHandle,
                Switch3LD.LetThroughCurrentWithFuseAt240V,
                Switch3LD.LetThroughCurrentWithFuseAt440V,
                Switch3LD.LetThroughCurrentWithFuseAt690V,
                Switch3LD.LetThroughEnergyWithFuseAt240V,
                Switch3LD.LetThroughEnergyWithFuseAt440V,
                Switch3LD.LetThroughEnergyWithFuseAt690V,
                Switch3LD.MountingOfHandle,
                Switch3LD.MountingType,
                Switch3LD.NumberOfPoles,
                Switch3LD.ProtectionClassIP,
                Switch3LD.RatedCurrent,
                Switch3LD.RatedCurrentAC23At400V,
                Switch3LD.RatedCurrentOfUpstreamFuse,
                Switch3LD.RatedCurrentOfUpstreamFuseUl,
                Switch3LD.RatedCurrentUl,
                Switch3LD.ShortCircuitCurrentWithFuseAt690V,
                Switch3LD.ShortCircuitCurrentUl,
                Switch3LD.ShortTextDe,
                Switch3LD.ShortTimeWithstandCurrent,
                Switch3LD.Size,
                Switch3LD.SpecialProductFeatures,
                Switch3LD.SpecificationGGfuseAt690V,
                Switch3LD.SuitableAsMainswitch,
                Switch3LD.TypeOfFuseLink,
                Switch3LD.TypeOfFuseUl,
                Switch3LD.TypeOfHandle,
                Switch3LD.TypeOfSwitch,
                Switch3LD.VoltageAC,
                Switch3LD.VoltageUl
            };

        /// <summary>
        /// Passes the static list on unchanged, so two instances receive the same list object.
        /// </summary>
        public Pmd3LDDescrCollection() : base(m_PmdDescrs) { }
    }
}
