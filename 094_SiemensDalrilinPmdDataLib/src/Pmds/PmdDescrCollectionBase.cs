/*
 * Builds, for several device groups and one master table, a lookup from descriptor name to
 * descriptor. Each derived class keeps a static list of PmdDescr values drawn from the statically
 * imported Pmds groups and passes it to the PmdDescrCollectionBase constructor. That constructor
 * copies every entry into a per-instance dictionary keyed by the descriptor's Name, and
 * GetDescriptors hands that dictionary out. The static lists are shared by all instances of a
 * class, while each new instance builds its own dictionary from them. A repeated name in any list
 * therefore makes every construction of that class throw.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    /// <summary>
    /// Descriptor set for the Contactor3TF group; adding or removing an entry here changes exactly
    /// which names GetDescriptors exposes for this collection.
    /// </summary>
    internal class Pmd3TFDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Static and readonly, so the list is built once per type and reused by every constructor
        /// call; every Name in it must be distinct because the base constructor inserts with
        /// Dictionary.Add.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs = new List<PmdDescr>
        {
            Contactor3TF.ConnectionTypeMainCircuit,
            Contactor3TF.ConnectionTypeControlCircuit,
            Contactor3TF.ControlSupplyVoltageType,
            Contactor3TF.ControlSupplyVoltageAtAC50Hz,
            Contactor3TF.ControlSupplyVoltageMinAtAC50Hz,
            Contactor3TF.ControlSupplyVoltageMaxAtAC50Hz,
            Contactor3TF.ControlSupplyVoltageAtAC60Hz,
            Contactor3TF.ControlSupplyVoltageMinAtAC60Hz,
            Contactor3TF.ControlSupplyVoltageMaxAtAC60Hz,
            Contactor3TF.ControlSupplyVoltageAtDC,
            Contactor3TF.ControlSupplyVoltageMinAtDC,
            Contactor3TF.ControlSupplyVoltageMaxAtDC,
            Contactor3TF.Size,
            Contactor3TF.AmbientTemperatureMax,
            Contactor3TF.AmbientTemperatureMin,
            Contactor3TF.InstallationAltitudeMax,
        };

        /// <summary>
        /// Passes the shared list up; the base constructor walks it in list order, so a duplicate
        /// Name would fail at its second occurrence with an ArgumentException.
        /// </summary>
        public Pmd3TFDescrCollection() : base(m_PmdDescrs)
        {
        }
    }

    /// <summary>
    /// Same pattern for SimocodeModule3UF; unlike the 3TF list it holds only minimum and maximum
    /// control supply voltages, so no nominal-voltage descriptor contributes an entry to this
    /// dictionary.
    /// </summary>
    internal class Pmd3UFDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Order here differs from the 3TF list, with temperature and altitude first; order only
        /// affects insertion sequence, not which keys end up in the dictionary.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs = new List<PmdDescr>
        {
            SimocodeModule3UF.AmbientTemperatureMax,
            SimocodeModule3UF.AmbientTemperatureMin,
            SimocodeModule3UF.InstallationAltitudeMax,
            SimocodeModule3UF.ConnectionTypeMainCircuit,
            SimocodeModule3UF.ConnectionTypeControlCircuit,
            SimocodeModule3UF.ControlSupplyVoltageType,
            SimocodeModule3UF.ControlSupplyVoltageMinAtAC50Hz,
            SimocodeModule3UF.ControlSupplyVoltageMaxAtAC50Hz,
            SimocodeModule3UF.ControlSupplyVoltageMinAtAC60Hz,
            SimocodeModule3UF.ControlSupplyVoltageMaxAtAC60Hz,
            SimocodeModule3UF.ControlSupplyVoltageMinAtDC,
            SimocodeModule3UF.ControlSupplyVoltageMaxAtDC,
        };

        /// <summary>
        /// Each call builds a fresh dictionary from the same static list, so two instances never
        /// share key storage.
        /// </summary>
        public Pmd3UFDescrCollection() : base(m_PmdDescrs)
        {
        }
    }

    /// <summary>
    /// Breaker3VA has the longest of the device lists and mixes scalar values with entries whose
    /// names end in FileName.
    /// </summary>
    internal class Pmd3VADescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Per-temperature and per-voltage entries, such as RatedCurrentAt40C through
        /// RatedCurrentAt70C, are each an independent key; the collection does no grouping or
        /// interpolation between them.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs = new List<PmdDescr>
        {
            Breaker3VA.Application,
            Breaker3VA.ConnectionTypeMainCircuit,
            Breaker3VA.FrameSize,
            Breaker3VA.MountingType,
            Breaker3VA.NConductorProtection,
            Breaker3VA.NumberOfPoles,
            Breaker3VA.DesignOfHandle,
            Breaker3VA.HundertPercentRated,
            Breaker3VA.OverloadCurrentMin,
            Breaker3VA.OverloadCurrentMax,
            Breaker3VA.RatedCurrent,
            Breaker3VA.RatedCurrentAt40C,
            Breaker3VA.RatedCurrentAt45C,
            Breaker3VA.RatedCurrentAt50C,
            Breaker3VA.RatedCurrentAt55C,
            Breaker3VA.RatedCurrentAt60C,
            Breaker3VA.RatedCurrentAt65C,
            Breaker3VA.RatedCurrentAt70C,
            Breaker3VA.ResponseFactorSettingIiMax,
            Breaker3VA.ResponseFactorSettingIiMin,
            Breaker3VA.ShortCircuitBreakingCapacityIcuAt240V,
            Breaker3VA.ShortCircuitBreakingCapacityIcuAt415V,
            Breaker3VA.ShortCircuitBreakingCapacityIcuAt440V,
            Breaker3VA.ShortCircuitBreakingCapacityIcuAt500V,
            Breaker3VA.ShortCircuitBreakingCapacityIcuAt690V,
            Breaker3VA.ShortCircuitBreakingCapacityUlAt240V,
            Breaker3VA.ShortCircuitBreakingCapacityUlAt480V,
            Breaker3VA.ShortCircuitBreakingCapacityUlAt600Y347V,
            Breaker3VA.ShortCircuitBreakingCapacityUlAt600V,
            Breaker3VA.ShortTextDe,
            Breaker3VA.TripUnit,
            Breaker3VA.TripUnitFunction,
            Breaker3VA.ValuesSettingIi,
            Breaker3VA.VoltageAC,
            Breaker3VA.WithAdjustingKnob,
            Breaker3VA.WithCommunication,
            Breaker3VA.WithDisplay,
            Breaker3VA.WithMetering,
            Breaker3VA.LetThroughEnergyCurveAt240VFileName,
            Breaker3VA.LetThroughEnergyCurveAt415VFileName,
            Breaker3VA.LetThroughEnergyCurveAt440VFileName,
            Breaker3VA.LetThroughEnergyCurveAt500VFileName,
            Breaker3VA.LetThroughEnergyCurveAt690VFileName,
            Breaker3VA.TrippingCurveLowerToleranceCurveFileName,
            Breaker3VA.TrippingCurveUpperToleranceCurveFileName,
            Breaker3VA.AmbientTemperatureMax,
            Breaker3VA.AmbientTemperatureMin,
        };

        /// <summary>
        /// Same delegation as the other collections; construction cost grows with the length of
        /// this list.
        /// </summary>
        public Pmd3VADescrCollection() : base(m_PmdDescrs)
        {
        }
    }

    /// <summary>
    /// Declared public, unlike the 3TF, 3UF and 3VA collections, so code outside the assembly can
    /// construct it through its public constructor.
    /// </summary>
    public class Pmd5SUDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// The rated-current series here starts at 30C, while the 5SY list starts at 35C; each
        /// suffix is a separate key, so lookups must use the exact descriptor present.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs = new List<PmdDescr>
        {
            Rcbo5SU.AmbientTemperatureMax,
            Rcbo5SU.AmbientTemperatureMin,
            Rcbo5SU.FactorI2,
            Rcbo5SU.NumberOfPoles,
            Rcbo5SU.PoleDesign,
            Rcbo5SU.ProductVariant,
            Rcbo5SU.RatedCurrent,
            Rcbo5SU.RatedCurrentAt30C,
            Rcbo5SU.RatedCurrentAt40C,
            Rcbo5SU.RatedCurrentAt45C,
            Rcbo5SU.RatedCurrentAt50C,
            Rcbo5SU.RatedCurrentAt55C,
            Rcbo5SU.RatedCurrentAt60C,
            Rcbo5SU.ResidualCurrentType,
            Rcbo5SU.ShortCircuitBreakingCapacityIcnEn60898,
            Rcbo5SU.ShortCircuitBreakingCapacityIcuIec60947,
            Rcbo5SU.ShortTextDe,
            Rcbo5SU.SwitchOffCharacteristic,
            Rcbo5SU.TripFaultCurrent,
            Rcbo5SU.TrippingCharacteristic,
            Rcbo5SU.VoltageAC,
            Rcbo5SU.Width,
            Rcbo5SU.WithSwitchingNeutralConductor
        };

        /// <summary>
        /// Delegates the static Rcbo5SU list to the base constructor.
        /// </summary>
        public Pmd5SUDescrCollection() : base(m_PmdDescrs) { }
    }

    /// <summary>
    /// Also public, so callers outside the assembly can obtain the 5SY descriptor map directly.
    /// </summary>
    public class Pmd5SYDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Holds a general VoltageAC entry alongside separate one-phase and multi-phase voltage
        /// entries; all three become distinct keys.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs = new List<PmdDescr>
        {
            Breaker5SY.NumberOfPoles,
            Breaker5SY.RatedCurrent,
            Breaker5SY.RatedCurrentAt35C,
            Breaker5SY.RatedCurrentAt40C,
            Breaker5SY.RatedCurrentAt45C,
            Breaker5SY.RatedCurrentAt50C,
            Breaker5SY.RatedCurrentAt55C,
            Breaker5SY.RatedCurrentAt60C,
            Breaker5SY.ShortCircuitBreakingCapacityIcuIec60947,
            Breaker5SY.ShortCircuitBreakingCapacityIcnEn60898,
            Breaker5SY.ShortCircuitBreakingCapacityUl,
            Breaker5SY.AmbientTemperatureMax,
            Breaker5SY.AmbientTemperatureMin,
            Breaker5SY.VoltageAC,
            Breaker5SY.VoltageOnePhaseAC,
            Breaker5SY.VoltageMultiPhaseAC,
            Breaker5SY.TrippingCharacteristic,
            Breaker5SY.ShortTextDe,
            Breaker5SY.PoleDesign,
            Breaker5SY.WithSwitchingNeutralConductor,
            Breaker5SY.LetThroughCurrentCurveFileName,
            Breaker5SY.LetThroughEnergyCurveFileName,
            Breaker5SY.TrippingCurveLowerToleranceCurveFileName,
            Breaker5SY.TrippingCurveUpperToleranceCurveFileName,
        };
        /// <summary>
        /// Delegates the static Breaker5SY list to the base constructor.
        /// </summary>
        public Pmd5SYDescrCollection() : base(m_PmdDescrs) { }
    }

    /// <summary>
    /// Holds the name-to-descriptor map used by every collection in this file; its constructor is
    /// protected, so an instance is only obtained through a derived class.
    /// </summary>
    public class PmdDescrCollectionBase : IPmdDescrCollectionFactory
    {
        /// <summary>
        /// Fills the dictionary in enumeration order. A null sequence is skipped and yields an
        /// empty collection. A null element throws NullReferenceException at descriptor.Name, and a
        /// repeated Name throws ArgumentException, so no instance is produced. Example: two
        /// descriptors whose Name values are equal under PmdName's default equality add the first,
        /// then throw on the second.
        /// </summary>
        protected PmdDescrCollectionBase(IEnumerable<PmdDescr> descriptors)
        {
            // Without this check a null argument would throw on enumeration; with it the instance
            // simply has no descriptors.
            if (descriptors is not null)
            {
                // The sequence is enumerated once, here, so a lazily produced sequence is
                // evaluated only during construction.
                foreach (var descriptor in descriptors)
                {
                    // Add, unlike the indexer, throws on an existing key instead of letting a
                    // later descriptor silently replace an earlier one with the same name.
                    m_PmdKeys.Add(descriptor.Name, descriptor);
                }
            }
        }

        /// <summary>
        /// The initializer runs before the constructor body, so the dictionary already exists when
        /// the loop adds to it. Each instance gets its own dictionary even though derived classes
        /// share one static source list.
        /// </summary>
        private Dictionary<PmdName, PmdDescr> m_PmdKeys { get; set; } = new Dictionary<PmdName, PmdDescr>();


        /// <summary>
        /// Returns the live dictionary itself, so changes a caller makes appear in later calls on
        /// the same instance; other instances are unaffected because each built its own.
        /// </summary>
        public Dictionary<PmdName, PmdDescr> GetDescriptors() =>
            m_PmdKeys;
    }

    /// <summary>
    /// Descriptor set for StarterET200SP, following the same static-list and base-constructor
    /// pattern.
    /// </summary>
    internal class PmdET200SPStarterDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// Includes both VoltageMin and VoltageMax but no single voltage entry, so only the bounds
        /// are keyed for this group.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs = new List<PmdDescr>
        {
            StarterET200SP.RatedCurrentAt40C,
            StarterET200SP.RatedCurrentAt45C,
            StarterET200SP.RatedCurrentAt50C,
            StarterET200SP.RatedCurrentAt55C,
            StarterET200SP.RatedCurrentAt60C,
            StarterET200SP.OverloadCurrentMin,
            StarterET200SP.OverloadCurrentMax,
            StarterET200SP.MaximumStartingAmpacity,
            StarterET200SP.ShortCircuitBreakingCapacityIcuAt400V,
            StarterET200SP.ShortCircuitBreakingCapacityIcuAt500V,
            StarterET200SP.ProductDesignation,
            StarterET200SP.SafetyIntegrityLevel,
            StarterET200SP.VoltageMin,
            StarterET200SP.VoltageMax,
            StarterET200SP.AmbientTemperatureMax,
            StarterET200SP.AmbientTemperatureMin,
            StarterET200SP.InstallationAltitudeMax,
            StarterET200SP.ShortTextDe,
        };

        /// <summary>
        /// Delegates the static StarterET200SP list to the base constructor.
        /// </summary>
        public PmdET200SPStarterDescrCollection() : base(m_PmdDescrs)
        {
        }
    }

    /// <summary>
    /// Master table entries rather than a device group; the base class treats them exactly like
    /// device descriptors, keyed by Name.
    /// </summary>
    internal class PmdMasterTableDescrCollection : PmdDescrCollectionBase
    {
        /// <summary>
        /// The longest list in the file. Per-language comments (DE, EN, ES, FR, IT, RU, ZH) and
        /// paired StartValue and EndValue entries are each stored under their own key.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs = new List<PmdDescr>
        {
            MasterTable.MasterTableAllocationType,
            MasterTable.MasterTableCertificateNumber,
            MasterTable.MasterTableCircuitBreakerMLFB,
            MasterTable.MasterTableClass,
            MasterTable.MasterTableCommentDE,
            MasterTable.MasterTableCommentEN,
            MasterTable.MasterTableCommentES,
            MasterTable.MasterTableCommentFR,
            MasterTable.MasterTableCommentIT,
            MasterTable.MasterTableCommentRU,
            MasterTable.MasterTableCommentZH,
            MasterTable.MasterTableCurrentNumber,
            MasterTable.MasterTableFootNote,
            MasterTable.MasterTableLimiter,
            MasterTable.MasterTableMainCircuitVoltage,
            MasterTable.MasterTableMaximumCurrentOverloadRelayMSPIE1AND2,
            MasterTable.MasterTableMaximumCurrentOverloadRelayMSPIE3,
            MasterTable.MasterTableMaximumCurrentOverloadRelayMSPIE4,
            MasterTable.MasterTableMaximumCurrentOverloadRelayUELRIE1AND2,
            MasterTable.MasterTableMaximumCurrentOverloadRelayUELRIE3,
            MasterTable.MasterTableMaximumCurrentOverloadRelayUELRIE4,
            MasterTable.MasterTableMaximumESBMSPIE1ANDIE2EndValue,
            MasterTable.MasterTableMaximumESBMSPIE1ANDIE2StartValue,
            MasterTable.MasterTableMaximumESBMSPIE3EndValue,
            MasterTable.MasterTableMaximumESBMSPIE3StartValue,
            MasterTable.MasterTableMaximumESBMSPIE4EndValue,
            MasterTable.MasterTableMaximumESBMSPIE4StartValue,
            MasterTable.MasterTableMaximumESBUELRIE1ANDIE2EndValue,
            MasterTable.MasterTableMaximumESBUELRIE1ANDIE2StartValue,
            MasterTable.MasterTableMaximumESBUELRIE3EndValue,
            MasterTable.MasterTableMaximumESBUELRIE3StartValue,
            MasterTable.MasterTableMaximumESBUELRIE4EndValue,
            MasterTable.MasterTableMaximumESBUELRIE4StartValue,
            MasterTable.MasterTableMaxMotorCurrentIE2,
            MasterTable.MasterTableMaxMotorCurrentIE3,
            MasterTable.MasterTableMaxMotorCurrentIE4,
            MasterTable.MasterTableMinimalCurrentOverloadRelayMSP,
            MasterTable.MasterTableMinimalCurrentOverloadRelayUELR,
            MasterTable.MasterTableMotorCurrentIE2,
            MasterTable.MasterTableMotorCurrentIE3,
            MasterTable.MasterTableNegativeRule,
            MasterTable.MasterTableOperatingClassFuse,
            MasterTable.MasterTableOverloadRelay,
            MasterTable.MasterTablePickup3VA,
            MasterTable.MasterTablePreconfiguredBranch,
            MasterTable.MasterTableRatedCurrentFuse,
            MasterTable.MasterTableRatedCurrentFuseIEC,
            MasterTable.MasterTableResponseValueCurrentOverloadRelayEndValue,
            MasterTable.MasterTableResponseValueCurrentOverloadRelayStartValue,
            MasterTable.MasterTableResponseValueInstantaneousShortCircuitReleaseEndValue,
            MasterTable.MasterTableResponseValueInstantaneousShortCircuitReleaseStartValue,
            MasterTable.MasterTableShortCircuitBreakingCapacity,
            MasterTable.MasterTableSIOSLink,
            MasterTable.MasterTableSize,
            MasterTable.MasterTableStandardCurrent,
            MasterTable.MasterTableStandardCurrentB,
            MasterTable.MasterTableStandardPower,
            MasterTable.MasterTableStart,
            MasterTable.MasterTableSwitchingDevice,
            MasterTable.MasterTableTwoContactors,
            MasterTable.MasterTableYContactor,
            MasterTable.MasterTableCertificateNumberContactor,
            MasterTable.MasterTableSIOSLinkContactor,
            MasterTable.MasterTableSIOSLinkOverloadRelais,
            MasterTable.MasterTableCertificateNumberOverloadRelais,
            MasterTable.MasterTableMaxAllowedStartupCurrent,
            MasterTable.MasterTableMaxAllowedStartupTime,
            MasterTable.MasterTableRunupTimeYd
        };

        /// <summary>
        /// Every new instance re-adds all master table entries into a fresh dictionary, so repeated
        /// construction repeats that work.
        /// </summary>
        public PmdMasterTableDescrCollection() : base(m_PmdDescrs)
        {
        }
    }
}
