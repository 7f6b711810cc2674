/*
 * Builds the single-line-diagram parts for a motor-starter feeder. The constructor takes the
 * electrical load and the IEC view of the feeder, sets the diagram width, and then runs
 * CreateMotorStarterSldComponents. That method creates the base parts, places a motor starter at
 * the breaker's left position with a line from the breaker, hangs the inside-cabinet cable under
 * the starter, and then builds the outside-cabinet parts from that cable. The order matters
 * because the cable's position is read from m_MotorStarter. CreateLoadComponents supplies the load
 * symbol, whose property lines carry the short-circuit currents.
 */
using System.Windows;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.Strategy
{
    internal class MotorStarterSldComponentStrategy : SldComponentStrategy
    {
        private readonly ICpdElectricalLoad m_ElectricalLoad;
        protected readonly IFeederIec m_FeederIec;
        protected MotorStarterViewModel m_MotorStarter;

        public MotorStarterSldComponentStrategy(SldStrategyModel sldStrategyModel, ISldComponentCreator sldComponentCreator,
            ICpdService cpdService) : base(sldStrategyModel, sldComponentCreator, cpdService)
        {
            // The null-conditional read happens before the null check, so a null model leaves the
            // load null instead of throwing.
            m_ElectricalLoad = sldStrategyModel?.ElectricalLoad;

            // With no strategy model the object stays empty, with no width and no components.
            if (m_SldStrategyModel == null)
            {
                return;
            }

            // This is null when the feeder is not an IEC feeder, and that null is what the motor
            // starter view model receives.
            m_FeederIec = m_Feeder as IFeederIec;
            Width = SldUtility.GetSldWidth(m_SldStrategyModel.CpdFeeder, m_IsFromMainCircuitView, m_IsFromReport);
            // Because this runs inside the constructor, an override of AddMotorStarter in a
            // subclass executes before that subclass's own constructor body has set its fields.
            CreateMotorStarterSldComponents();
        }

        public void CreateMotorStarterSldComponents()
        {
            CreateSldComponents();
            AddMotorStarter(m_CbLeft);
            // The out argument stores the cable in m_CableInsideCabinet, which the next step then
            // uses as the anchor for the outside-cabinet parts.
            AddCableInsideCabinet(SldConstants.CableWidth, out m_CableInsideCabinet);
            CreateOutsideCabinetComponents(m_CableInsideCabinet);
        }

        private protected override double GetFirstFeederDeviceWidth()
        {
            return SldConstants.MotorStarterWidth;
        }

        /// <summary>
        /// The property lines come from AddShortCircuitValuesToLoadProperties, so they may be an
        /// empty list.
        /// </summary>
        public override void CreateLoadComponents(SldViewModelBase cableOutsideCabinet)
        {
            var loadFactory = new LoadFactory(m_CpdService);
            m_Load = loadFactory.GetLoadSymbol(m_ElectricalLoad, AddShortCircuitValuesToLoadProperties(), false,
                0, 0
            );

            AddLoad(cableOutsideCabinet, m_Load);
        }

        protected override void Dispose(bool disposing)
        {
            // The starter is released and cleared before the base disposal, so a second Dispose
            // call finds null and skips it.
            if (disposing)
            {
                m_MotorStarter?.Dispose();
                m_MotorStarter = null;
            }

            base.Dispose(disposing);
        }


        protected virtual void AddMotorStarter(double starterLeft)
        {
            m_MotorStarter = new MotorStarterViewModel(starterLeft, SldConstants.LoadGroupTop, m_FeederIec, m_CpdService, m_ShowProperties);
            Components.Add(m_MotorStarter);
            // The line starts at the horizontal centre of the starter at breaker height; for
            // example, a left of 100 and a starter width of 40 give x = 120.
            Connections.Add(new ConnectionViewModel(new Point(starterLeft + SldConstants.MotorStarterWidth / 2, m_CbTop),
                m_MotorStarter.ConnectionPointInput));
        }

        private void AddCableInsideCabinet(double cableWidth, out SldViewModelBase cableInsideCabinet)
        {
            m_CableWidth = cableWidth;
            // This centres the cable under the starter; for example, a left of 100, a starter
            // width of 40 and a cable width of 10 give 100 + 20 - 5 = 115.
            var cableLeft = m_MotorStarter.Left
                            + m_MotorStarter.Width / 2
                            - m_CableWidth / 2;
            // The top sits below the starter's bottom edge by half a connection length, the extra
            // connection line and two fixed constants.
            var cableTop = m_MotorStarter.Top + m_MotorStarter.Height +
                           SldConstants.ConnectionLength / Constants.Const_Two + SldConstants.ExtraConnectionLine +
                           (Constants.Const_Eight + Constants.Const_Ten);
            cableInsideCabinet = m_SldComponentCreator.GetCable(cableLeft, cableTop,
                m_SldStrategyModel?.CrossSectionInside, m_ShowCableProperties);

            // These automation IDs mark this cable as the inside-cabinet cable.
            cableInsideCabinet.AutomationIdProperties = SldConstants.AutoNameCableInsideProp;
            cableInsideCabinet.AutomationIdSymbol = SldConstants.AutoNameCableInsideSymbol;
            Connections.Add(new ConnectionViewModel(m_MotorStarter.ConnectionPointOutput,
                cableInsideCabinet.ConnectionPointInput));
        }

        /// <summary>
        /// The list is empty when the feeder is not IEC, when there is no data provider or result,
        /// or when properties are hidden; otherwise it holds both the Ikmin and Ikmax lines or
        /// neither.
        /// </summary>
        private List<string> AddShortCircuitValuesToLoadProperties()
        {
            var propertyStrings = new List<string>();
            if (m_Feeder is not IFeederIec feederIec)
            {
                return propertyStrings;
            }

            var cpdDimensioningResult = m_CpdService.CpdDataProvider?.GetCalculationResult(feederIec);

            if (!m_ShowProperties || cpdDimensioningResult == null)
            {
                return propertyStrings;
            }

            var ikmin = TryGetValueOrNoValueText(cpdDimensioningResult.Ikmin, Unit.Ampere);
            var ikmax = TryGetValueOrNoValueText(cpdDimensioningResult.Ikmax, Unit.Ampere);

            if (ikmin != null && ikmax != null)
            {
                propertyStrings.Add(Strings.Ikmin + " = " + ikmin);
                propertyStrings.Add(Strings.Ikmax + " = " + ikmax);
            }

            return propertyStrings;
        }
    }
}
