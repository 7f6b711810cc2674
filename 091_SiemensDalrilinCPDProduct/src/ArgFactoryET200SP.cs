/*
 * Argument factory for feeders whose protection values come from internal fuse data, looked up by
 * the order number of the first switching device. Curve data is always reported as present and
 * valid. The I²t factor and the trip current are read straight from that fuse data.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Cyravex.Shared.Units;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning.Common.Exceptions;

namespace Siemens.Dalrilin.CPD.Product
{
    [ExcludeFromCodeCoverage]
    internal class ArgFactoryET200SP : FeederArgFactoryBase
    {
        private readonly FuseData m_FuseData;
        public ArgFactoryET200SP(ICpdDataProvider dataProvider, IFeederIec feeder, IInfeedIec infeed)
            : base(dataProvider, feeder, infeed)
        {
            // Fuse data is loaded only for hybrid switching technology. For a null feeder or any
            // other technology m_FuseData stays null, and GetI2tFactor and
            // GetShortCircuitTripCurrent then throw CableDimensioningException.
            if (m_Feeder != null && m_Feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid)
            {
                // An empty device list gives a null order number, which is still passed to the
                // lookup.
                var orderNumber = m_Feeder.SwitchingDevices.FirstOrDefault()?.OrderNumber;
                m_FuseData = DeviceDataET200SPStarter.GetInternalFuseData(orderNumber);
            }
        }

        public override bool IsCurveDataMissing => false;

        public override bool CurveDataIsValid => true;

        internal override double GetI2tFactor()
        {
            if (m_FuseData != null)
            {
                return m_FuseData.I2t;
            }

            throw new CableDimensioningException();
        }

        internal override double? GetI2tFactorStartupCondition()
        {
            // Für ET200SP muss der Einfluss des Anlaufvorgangs nicht in die Kabelauslegung einfließen
            return null;
        }

        internal override double GetShortCircuitTripCurrent()
        {
            if (m_FuseData != null)
            {
                return m_FuseData.ShortCircuitTripCurrent;
            }

            throw new CableDimensioningException();
        }

    }
}
