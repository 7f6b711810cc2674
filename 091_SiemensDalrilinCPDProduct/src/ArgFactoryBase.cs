/*
 * Abstract base for factories that build IEC cable-dimensioning arguments from a data provider and
 * an infeed. Subclasses supply the device configuration, the trip current and the I²t values. The
 * base caches the configuration on the first read of Configuration and reports curve-data state
 * through an optional validator. It also derives prospective short-circuit currents from the
 * infeed, and both of those helpers throw CableDimensioningException when no infeed was given.
 */
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Cyravex.Shared.Units;
using System.Diagnostics.CodeAnalysis;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;

namespace Siemens.Dalrilin.CPD.Product
{
    [ExcludeFromCodeCoverage]
    internal abstract class ArgFactoryBase : IArgFactory
    {
        /// <summary>
        /// Null is allowed here; the two short-circuit methods below check it and throw instead of
        /// reading from it.
        /// </summary>
        protected IInfeedIec m_Infeed;
        protected ICpdDataProvider m_DataProvider;
        protected FeederDeviceConfiguration m_FeederConfiguration;

        protected abstract FeederDeviceConfiguration GetConfiguration();
        internal abstract double GetShortCircuitTripCurrent();
        internal abstract double GetI2tFactor();
        internal abstract double? GetI2tFactorStartupCondition();

        public abstract CableDimensioningArgsIec GetArgs();

        protected ArgFactoryBase(ICpdDataProvider dataProvider, IInfeedIec infeed)
        {
            m_Infeed = infeed;
            m_DataProvider = dataProvider;
        }

        public virtual void LogConfiguration()
        {
            CPDLogger.Info("Calculate: Device Configuration: " + Configuration.State, false, true);
            CPDLogger.Info("Calculate:            Protector: " + Configuration.ProtectorMlfb + " Contactor: " + Configuration.ContactorMlfb + " Limiter: " + Configuration.LimiterMlfb, false, true);
        }

        /// <summary>
        /// Null by default, so IsCurveDataMissing reports true and CurveDataIsValid reports false
        /// unless a subclass supplies a validator.
        /// </summary>
        public virtual CurveDataValidator CurveDataValidator => null;

        /// <summary>
        /// Built lazily: GetConfiguration runs on the first read and its result is reused, but a
        /// null result makes it run again on the next read.
        /// </summary>
        public FeederDeviceConfiguration Configuration => m_FeederConfiguration ?? (m_FeederConfiguration = GetConfiguration());

        public virtual bool IsCurveDataMissing
        {
            get
            {
                var isCurveDataMissing = true;
                if (CurveDataValidator != null)
                {
                    isCurveDataMissing = CurveDataValidator.IsCurveDataMissing;
                }

                return isCurveDataMissing;
            }
        }

        public virtual bool CurveDataIsValid
        {
            get
            {
                var curveDataIsValid = false;
                if (CurveDataValidator != null)
                {
                    curveDataIsValid = CurveDataValidator.CurveDataIsValid;
                }

                return curveDataIsValid;
            }
        }

        /// <summary>
        /// Returns the infeed's maximum short-circuit current converted to amperes.
        /// </summary>
        internal virtual double Get3PoleMaxProspectiveShortCircuit()
        {
            if (m_Infeed != null)
            {
                return m_Infeed.IkMax.AsUnit(Unit.Ampere).AsDouble();
            }

            throw new CableDimensioningException();
        }

        /// <summary>
        /// Passes the net's maximum nominal voltage as an integer and the infeed's maximum
        /// short-circuit current in amperes to IkIec.CalculateIksAtInfeed. It returns what that
        /// call writes into the first ref argument and discards the second ref result and both out
        /// values.
        /// </summary>
        internal virtual double GetSinglePoleMaxProspectiveShortCircuit()
        {
            if (m_Infeed != null)
            {
                var poleVoltageAtInfeed = 0d;
                var phaseToPENTargetCurrent = 0d;
                IkIec.CalculateIksAtInfeed(m_Infeed.ElectricalNet.NominalVoltage.Maximum.AsInt(), 
                    m_Infeed.IkMax.AsUnit(Unit.Ampere).AsDouble(),
                    ref poleVoltageAtInfeed, ref phaseToPENTargetCurrent, out _, out _, null);
                return poleVoltageAtInfeed;
            }

            throw new CableDimensioningException();
        }
    }
}
