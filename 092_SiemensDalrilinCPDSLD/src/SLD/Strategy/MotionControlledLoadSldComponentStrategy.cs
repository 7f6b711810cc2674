/*
 * Builds the single-line-diagram view models for a feeder that has no starter or overload relay.
 * After the shared base components, a single-phase load gets a phase symbol, and the layout then
 * branches on where the load is. For a load outside the cabinet, a straight line runs from the
 * protection device down past the space a starter and relay would take, and the inside cable and
 * the shared outside-cabinet step follow it. CreateLoadComponents then places the load under the
 * outside cable. For a load inside the cabinet, a short line, the cable and the load are stacked
 * under the device, followed by the warning, separation line, and name or comment. m_Load records
 * whichever load was placed, and AddComment relies on it.
 */
using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.Strategy
{
    internal class MotionControlledLoadSldComponentStrategy : SldComponentStrategy
    {
        private readonly ICpdElectricalLoad m_ElectricalLoad;
        private readonly LoadLocation m_LoadLocation;

        public MotionControlledLoadSldComponentStrategy(SldStrategyModel sldStrategyModel,
            ISldComponentCreator sldComponentCreator, ICpdService cpdService, ICpdElectricalLoad electricalLoad) : base(sldStrategyModel, sldComponentCreator, cpdService)
        {
            m_ElectricalLoad = electricalLoad;
            // A null load is treated as an inside-cabinet load.
            m_LoadLocation = electricalLoad?.LoadLocation ?? LoadLocation.InsideCabinet;
            // With no strategy model, Width is not computed and no components are built.
            if (m_SldStrategyModel != null)
            {
                Width = SldUtility.GetSldWidth(m_SldStrategyModel.CpdFeeder, m_IsFromMainCircuitView, m_IsFromReport);
                CreateMotionControlledLoadSldComponents();
            }
        }

        private void CreateMotionControlledLoadSldComponents()
        {
            CreateSldComponents();
            if (LoadHelpers.IsSinglePhaseLoad(m_ElectricalLoad))
            {
                // If the load has no phase, the symbol shows L1.
                AddPhaseSymbol(m_IsFromMainCircuitView, m_ElectricalLoad?.Phase ?? Phase.L1);
            }
            if (m_LoadLocation == LoadLocation.OutsideCabinet)
            {
                // Adds up the heights of a starter-based layout (fuse, cable gap, contactor,
                // connection lines, overload relay, extra line), so the inside cable starts below
                // that empty space.
                double starterBasedLastOutputPoint = m_ShortCircuitProtectionDevice.Top + SldConstants.FuseHeight +
                    SldConstants.CableHeight + SldConstants.ContactorHeight +
                    SldConstants.ConnectionLength * Constants.Const_Two + SldConstants.ConnectionThickness + 2 * SldConstants.ConnectionLength +
                    SldConstants.OverloadRelayHeight + SldConstants.ExtraConnectionLine;
                var feederOutputPoint = new Point(m_ShortCircuitProtectionDevice.ConnectionPointOutput.X,
                    starterBasedLastOutputPoint);
                Connections.Add(new ConnectionViewModel(m_ShortCircuitProtectionDevice.ConnectionPointOutput,
                    feederOutputPoint));
                AddCableInsideCabinet(feederOutputPoint, out m_CableInsideCabinet);
                CreateOutsideCabinetComponents(m_CableInsideCabinet);
                return;
            }
            CreateInsideCabinetComponents();
        }

        private void CreateInsideCabinetComponents()
        {
            // The inside-cabinet cable starts much higher: device top + cable height + extra line
            // + 18, with no fuse height added.
            double nextComponentsLastConnectionPoint = m_ShortCircuitProtectionDevice.Top + SldConstants.CableHeight + SldConstants.ExtraConnectionLine + 
                (Constants.Const_Ten + Constants.Const_Eight);
            var feederOutputPoint = new Point(m_ShortCircuitProtectionDevice.ConnectionPointOutput.X,
                nextComponentsLastConnectionPoint);
            Connections.Add(new ConnectionViewModel(m_ShortCircuitProtectionDevice.ConnectionPointOutput,
                feederOutputPoint));
            AddCableInsideCabinet(feederOutputPoint, out m_CableInsideCabinet);
            // On this path the inside cable is added to Components explicitly, before the load
            // that hangs from it.
            Components.Add(m_CableInsideCabinet);
            AddLoadInsideCabinet(m_CableInsideCabinet, out SldViewModelBase insideLoad);
            AddCableCrossSectionWarning(m_CableInsideCabinet);
            AddHorizontalSeparationLine(insideLoad);
            // The separation text may use the width to the right of the inside cable, minus the
            // separation constant.
            SeparationViewModel.TextOutsideCabinetMaxWidth =
                Width - m_CableInsideCabinet.Left - m_CableInsideCabinet.Width - GetSeparationConstant();
            m_Load = insideLoad;
            // The main circuit view shows the load feeder name. The comment is added only outside
            // that view, and only when properties are shown.
            if (m_IsFromMainCircuitView)
            {
                AddLoadFeederName(m_ElectricalLoad);
            }

            if (!m_IsFromMainCircuitView && m_ShowProperties)
            {
                AddComment();
            }
        }

        private protected override void AddComment()
        {
            if (string.IsNullOrEmpty(m_SldStrategyModel?.Comment))
            {
                return;
            }
            // For an inside load, the comment goes under the separation line. Otherwise it goes
            // directly under m_Load.
            var commentTopValue = m_LoadLocation == LoadLocation.InsideCabinet ? SeparationViewModel.Top + SeparationViewModel.Height : (m_Load.Top + m_Load.Height);
            var commentView = new TextBlockViewModel(m_SldStrategyModel.Comment)
            {
                Width = SldConstants.SldWidth - 55,
                Top = commentTopValue,
                Left = 5
            };
            Components.Add(commentView);
        }

        private void AddCableInsideCabinet(Point connectionPointInput,
            out SldViewModelBase cableInsideCabinet)
        {
            // The cable is centred on the protection device, and its top is the given point's Y.
            double insideCabinetCableLeftPosition = m_ShortCircuitProtectionDevice.Left + m_ShortCircuitProtectionDevice.Width / 2 -
                                                    SldConstants.CableWidth / 2;
            double insideCabinetCableTopPosition = connectionPointInput.Y;
            // The pole count comes from the load. It falls back to the enum default when the load
            // is null.
            cableInsideCabinet = m_SldComponentCreator.GetCable(insideCabinetCableLeftPosition,
                insideCabinetCableTopPosition, m_SldStrategyModel.CrossSectionInside, m_ShowCableProperties, m_ElectricalLoad?.Pole ?? default);
            cableInsideCabinet.AutomationIdProperties = SldConstants.AutoNameCableInsideProp;
            cableInsideCabinet.AutomationIdSymbol = SldConstants.AutoNameCableInsideSymbol;
        }

        private void AddLoadInsideCabinet(SldViewModelBase cableInsideCabinet, out SldViewModelBase load)
        {
            // The factory gets position 0,0, and the position is overwritten afterwards. The load
            // sits 2 units left of the cable and 1.5 connection lengths below its output.
            double loadLeftPosition = cableInsideCabinet.Left - Constants.Const_Two;
            double loadTopPositon = cableInsideCabinet.ConnectionPointOutput.Y + SldConstants.ConnectionLength * Constants.Const_OneAndHalf;
            var loadViewModel = new LoadFactory(m_CpdService).GetLoadSymbol(m_ElectricalLoad,null, false, 0, 0);
            loadViewModel.Top = loadTopPositon;
            loadViewModel.Left = loadLeftPosition;
            // The connection points are replaced so the input lines up with the cable output X, 20
            // units below the load's top. The output is load height + fuse height + 4 below the
            // input.
            loadViewModel.ConnectionPointInput = new Point(cableInsideCabinet.ConnectionPointOutput.X,
                loadTopPositon + Constants.Const_Ten * Constants.Const_Two);
            loadViewModel.ConnectionPointOutput = new Point(loadViewModel.ConnectionPointInput.X,
                loadViewModel.ConnectionPointInput.Y + SldConstants.LoadHeight + SldConstants.FuseHeight + Constants.Const_Four);
            load = loadViewModel;
            Components.Add(loadViewModel);
            Connections.Add(new ConnectionViewModel(cableInsideCabinet.ConnectionPointOutput,
                loadViewModel.ConnectionPointInput));
        }

        public override void CreateLoadComponents(SldViewModelBase cableOutsideCabinet)
        {
            AddLoadOutsideCabinet(cableOutsideCabinet);
        }

        private void AddLoadOutsideCabinet(SldViewModelBase cableOutsideCabinet)
        {
            // An outside-cabinet load is shifted to cable left + half a cable width - 25. Any
            // other location uses the cable's left edge.
            double loadLeftPosition = m_LoadLocation == LoadLocation.OutsideCabinet ? cableOutsideCabinet.Left +
                                                                                      SldConstants.CableWidth / Constants.Const_Two - 25 : cableOutsideCabinet.Left;
            double loadTopPosition = cableOutsideCabinet.Top + SldConstants.CableHeight + SldConstants.ConnectionLength;
            var loadOutsideCabinet = new LoadFactory(m_CpdService).GetLoadSymbol(m_ElectricalLoad,null, false, 0, 0);
            loadOutsideCabinet.Top = loadTopPosition;
            loadOutsideCabinet.Left = loadLeftPosition;
            // Only the input point is overridden. It sits at the cable output's X, one connection
            // length minus 5 below the load's top.
            loadOutsideCabinet.ConnectionPointInput = new Point(cableOutsideCabinet.ConnectionPointOutput.X,
                loadTopPosition + SldConstants.ConnectionLength - 5);
            Components.Add(loadOutsideCabinet);
            Connections.Add(new ConnectionViewModel(cableOutsideCabinet.ConnectionPointOutput,
                loadOutsideCabinet.ConnectionPointInput));
            // m_Load is replaced so that a later AddComment positions itself under this outside
            // load.
            m_Load = loadOutsideCabinet;
        }

        /// <summary>
        /// Adds the warning only when the base check allows it. The warning is placed from
        /// m_CbLeft, two length-indicator widths to the right, and 35 units above the cable output.
        /// </summary>
        public override void AddCableCrossSectionWarning(SldViewModelBase cableInsideCabinet)
        {
            if (CanAddCableCrossSectionWarning())
            {
                double cableCrossSectionLeftPosition = m_CbLeft + SldConstants.LengthIndicatorWidth * Constants.Const_Two;
                double cableCrossSectionTopPosition = cableInsideCabinet.ConnectionPointOutput.Y - 35;
                SldViewModelBase cableCrossSectionView =
                    GetWarningView(cableCrossSectionLeftPosition, cableCrossSectionTopPosition);
                Components.Add(cableCrossSectionView);
            }
        }
    }
}
