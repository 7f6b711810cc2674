/*
 * Builds the IEC cable-dimensioning args for one feeder: a set of section-specific args for each
 * cable section, plus net-level values taken from the infeed. GetArgs splits the fixed inside
 * cable length evenly between the sections before and after the contactor. It adds an outside
 * section only for loads that are not inside the cabinet, then combines the sections with voltage,
 * frequency, short-circuit values and I2t factors from the base class. For soft starters, the
 * rated current of the after-contactor and outside sections is scaled by
 * REDUCED_STAR_DELTA_CURRENT_FACTOR, while the before-contactor section keeps the full value.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.Sts;

namespace Siemens.Dalrilin.CPD.Product
{
    internal abstract class FeederArgFactoryBase : ArgFactoryBase
    {
        /// <summary>
        /// May be null; GetConfiguration and GetArgs both handle that case.
        /// </summary>
        protected IFeederIec m_Feeder;

        protected FeederArgFactoryBase(ICpdDataProvider dataProvider, IFeederIec feeder, IInfeedIec infeed) : base(dataProvider, infeed)
        {
            m_Feeder = feeder;
        }

        protected override FeederDeviceConfiguration GetConfiguration()
        {
            // Without a feeder, a FeederDeviceConfiguration built from false is used.
            return m_Feeder == null ? new FeederDeviceConfiguration(false) : new FeederDeviceConfiguration(m_Feeder);
        }
        public override CableDimensioningArgsIec GetArgs()
        {
            // Without a feeder or an infeed no args can be built, and the method returns null.
            if (m_Feeder == null || m_Infeed == null)
            {
                return null;
            }

            // The minimum of the net's nominal voltage range, in whole volts, is reused as the
            // fault voltage below.
            var iUPosVoltage = m_Infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt);

            var load = m_Feeder.AssociatedLoad;

            // A single-phase load gives one pole and any other load three; the same pole count is
            // reused for the fault.
            PoleCount insideBeforeContactorPoleCount = PoleCount.Three;
            if (load.IsSinglePhaseLoad())
            {
                insideBeforeContactorPoleCount = PoleCount.One;
            }

            var outsideLength = load.CableOutside.Length.GetInt(Unit.Meter);
            // When no minimum outside cross-section is set, 0 is passed on as
            // minNominalCrossSectionArea.
            double outsideMinCableCrossSection = load.MinimumCableCrossSectionOutside?.GetDouble(Unit.SquareMilliMeter) ?? 0;

            // Integer division, so with an odd CABLE_LENGTH_INSIDE the two halves add up to one
            // less than the total.
            var argsInsideBeforeContactor = GetInsideBeforeContactorArgs(m_Feeder, CableData.CABLE_LENGTH_INSIDE / 2);
            var argsInsideAfterContactor = GetInsideAfterContactorArgs(m_Feeder, CableData.CABLE_LENGTH_INSIDE / 2);

            // The sections are listed in the order before contactor, after contactor, then outside
            // when present.
            var listArgs = (load.LoadLocation == LoadLocation.InsideCabinet)
                ? new List<CableSectionSpecificArgsIec> { argsInsideBeforeContactor, argsInsideAfterContactor }
                : new List<CableSectionSpecificArgsIec> { argsInsideBeforeContactor, argsInsideAfterContactor, GetOutsideArgs(m_Feeder, load, outsideLength) };

            var minNominalCrossSectionArea = outsideMinCableCrossSection;
            var ekkShort3Pole = Get3PoleMaxProspectiveShortCircuit();

            var freq = m_Infeed.ElectricalNet.Frequency.GetInt(Unit.Hertz);
            var iUPosVoltageFault = iUPosVoltage;
            var poleCountFault = insideBeforeContactorPoleCount;
            var deltaU = CableDataIec.DeltaU;

            // Only Fuseless, MotorProtectiveCircuitBreaker and CircuitBreakerAndOverloadRelay
            // protection count as motor-protective.
            var isMotorprotective = m_Feeder.ProtectionType is Cyravex.Plugin.Product.LoadFeeder.ProtectionType.Fuseless or Cyravex.Plugin.Product.LoadFeeder.ProtectionType.MotorProtectiveCircuitBreaker or Cyravex.Plugin.Product.LoadFeeder.ProtectionType.CircuitBreakerAndOverloadRelay;

            return new CableDimensioningArgsIec(listArgs, minNominalCrossSectionArea, ekkShort3Pole,
                freq, iUPosVoltageFault, poleCountFault, deltaU, GetShortCircuitTripCurrent(),
                isMotorprotective, GetI2tFactor(),
                GetI2tFactorStartupCondition()
                );
        }


        /// <summary>
        /// Uses the feeder's inside cable, and passes the cabinet air temperature for both
        /// temperature parameters, with the full rated current.
        /// </summary>
        private static CableSectionSpecificArgsIec GetInsideBeforeContactorArgs(IFeederIec feeder, int cableLengthInsideBeforeContactor)
        {
            var cableInstallationMethod = feeder.CableInside.IecInstallationMethod.Translate<IECInstallationMethod, Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod>();
            var isolation = feeder.CableInside.Isolation.Translate<IsolationMaterial, Cyravex.Plugin.Product.LoadFeeder.Isolation>();
            var conductorMaterial = feeder.CableInside.ConductorMaterial.Translate<ConductorMaterial, Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial>();

            var rateOfCurrent = GetRatedCurrent.Get(feeder);

            var temperature = feeder.AirTemperatureInsideCabinet.AsUnit(Unit.DegreeCentiGrade).AsInt();

            return new CableSectionSpecificArgsIec(
                cableInstallationMethod,
                isolation,
                conductorMaterial,
                feeder.CableInside.NoOfLoadsInDuct,
                temperature,
                temperature,
                GetCurrentI2Factor.Get(feeder),
                cableLengthInsideBeforeContactor,
                rateOfCurrent,
                Section.InsideBeforeContactor);
        }

        private static CableSectionSpecificArgsIec GetInsideAfterContactorArgs(IFeederIec feeder, int cableLengthInsideAfterContactor)
        {
            var cableInstallationMethod = feeder.CableInside.IecInstallationMethod.Translate<IECInstallationMethod, Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod>();
            var isolation = feeder.CableInside.Isolation.Translate<IsolationMaterial, Cyravex.Plugin.Product.LoadFeeder.Isolation>();
            var conductorMaterial = feeder.CableInside.ConductorMaterial.Translate<ConductorMaterial, Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial>();

            var rateOfCurrent = GetRatedCurrent.Get(feeder);
            // The reduced current applies to soft starters and to soft starters wired inside the
            // delta, and only after the contactor.
            if (feeder.StartType == Cyravex.Plugin.Product.LoadFeeder.StartType.SoftStarter
                || feeder.IsSoftStarterInsideDelta())
            {
                rateOfCurrent *= CableData.REDUCED_STAR_DELTA_CURRENT_FACTOR;
            }

            var temperature = feeder.AirTemperatureInsideCabinet.AsUnit(Unit.DegreeCentiGrade).AsInt();

            return new CableSectionSpecificArgsIec(
                cableInstallationMethod,
                isolation,
                conductorMaterial,
                feeder.CableInside.NoOfLoadsInDuct,
                temperature,
                temperature,
                GetCurrentI2Factor.Get(feeder),
                cableLengthInsideAfterContactor,
                rateOfCurrent,
                Section.InsideAfterContactor);
        }

        /// <summary>
        /// Uses the load's outside cable and the outside air temperature, with the cabinet air
        /// temperature as the second temperature parameter.
        /// </summary>
        private static CableSectionSpecificArgsIec GetOutsideArgs(ICpdFeeder feeder, IElectricalLoadIec load, int cableLengthOutside)
        {
            var cableInstallationMethod = load.CableOutside.IecInstallationMethod.Translate<IECInstallationMethod, Cyravex.Plugin.Product.LoadFeeder.IecInstallationMethod>();
            var isolation = load.CableOutside.Isolation.Translate<IsolationMaterial, Cyravex.Plugin.Product.LoadFeeder.Isolation>();
            var conductorMaterial = load.CableOutside.ConductorMaterial.Translate<ConductorMaterial, Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial>();

            var rateOfCurrent = GetRatedCurrent.Get(feeder);
            var outsideAirTemerature = load.AirTemperatureOutsideCabinet.GetInt(Unit.DegreeCentiGrade);

            if (feeder.StartType == Cyravex.Plugin.Product.LoadFeeder.StartType.SoftStarter
                || feeder.IsSoftStarterInsideDelta())
            {
                // Same soft-starter reduction as the after-contactor section, so both sections
                // downstream of the starter see the same scaled current.
                rateOfCurrent *= CableData.REDUCED_STAR_DELTA_CURRENT_FACTOR;
            }

            return new CableSectionSpecificArgsIec(
                cableInstallationMethod,
                isolation,
                conductorMaterial,
                load.CableOutside.NoOfLoadsInDuct,
                outsideAirTemerature,
                feeder.AirTemperatureInsideCabinet.AsUnit(Unit.DegreeCentiGrade).AsInt(),
                GetCurrentI2Factor.Get(feeder),
                cableLengthOutside,
                rateOfCurrent,
                Section.Outside);
        }
    }
}
