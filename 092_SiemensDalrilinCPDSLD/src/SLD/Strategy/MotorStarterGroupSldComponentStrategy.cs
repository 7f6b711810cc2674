/*
 * Builds the motor starter for a grouped load at a fixed group height, keeping the inherited
 * strategy and changing only how the starter is created and wired.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System.Windows;

namespace Siemens.Dalrilin.CPD.SLD.SLD.Strategy
{
    internal class MotorStarterGroupSldComponentStrategy : MotorStarterSldComponentStrategy
    {
        public MotorStarterGroupSldComponentStrategy(
            SldStrategyModel sldStrategyModel,
            ISldComponentCreator sldComponentCreator,
            ICpdService cpdService)
            : base(sldStrategyModel, sldComponentCreator, cpdService)
        {
        }

        protected override void AddMotorStarter(double starterLeft)
        {
            // Only starterLeft varies here; the vertical position always comes from
            // LoadGroupGroupTop.
            m_MotorStarter = new MotorStarterViewModel(
                starterLeft,
                SldConstants.LoadGroupGroupTop,
                m_FeederIec,
                m_CpdService,
                true,
                m_ShowProperties);

            Components.Add(m_MotorStarter);

            // The wire starts at y = 0 above the starter's centre, so with starterLeft 100 it
            // starts at x = 100 plus half of MotorStarterWidth.
            Connections.Add(new ConnectionViewModel(
                    new Point(starterLeft + SldConstants.MotorStarterWidth / 2, 0),
                    m_MotorStarter.ConnectionPointInput));
        }
    }
}
