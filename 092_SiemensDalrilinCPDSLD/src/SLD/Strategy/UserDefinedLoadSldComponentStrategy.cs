/*
 * Lays out the single-line diagram view models for a user-defined load by adding shapes to the
 * inherited Components list and lines to Connections. The full constructor takes a strategy model
 * and builds the protection device, the cable inside the cabinet and then either the
 * inside-cabinet load or the outside-cabinet chain, depending on the load location. The second
 * constructor has no strategy model and draws a compact symbol at a fixed width. Each shape is
 * positioned from the coordinates of shapes placed earlier, so the order of the steps matters.
 * When the outside cable exists, the CreateLoadComponents override attaches the load beneath it.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System.Windows;

namespace Siemens.Dalrilin.CPD.SLD.SLD.Strategy
{
    /// <summary>
    /// User defined load component strategy
    /// </summary>
    internal class UserDefinedLoadSldComponentStrategy : SldComponentStrategy
    {
        /// <summary>
        /// This is the load symbol shared by every layout path; the methods below move it and set
        /// its connection points.
        /// </summary>
        private readonly UserDefinedLoadBaseViewModel m_UserDefinedLoadViewModel;
        private readonly LoadLocation m_LoadLocation;
        private readonly UserDefinedLoadModel m_UserDefinedLoadModel;
        /// <summary>
        /// Only the second constructor assigns this field, so the full layout path keeps the enum
        /// default.
        /// </summary>
        private readonly ConcurrencyGroup m_ConcurrencyGroup;

        private readonly ICpdElectricalLoad m_ElectricalLoad;

        #region Constructor

        public UserDefinedLoadSldComponentStrategy(SldStrategyModel sldStrategyModel, ISldComponentCreator sldComponentCreator, ICpdService cpdService, UserDefinedLoadModel userDefinedLoadModel, ICpdElectricalLoad electricalLoad) : base(sldStrategyModel, sldComponentCreator, cpdService)
        {
            m_LoadLocation = electricalLoad.LoadLocation;
            m_UserDefinedLoadModel = userDefinedLoadModel;
            // The result is null when the strategy model, the service or its data provider is
            // missing. The `as` cast also passes null when the feeder is not an IEC feeder.
            var calcResult = m_SldStrategyModel == null ? null : cpdService?.CpdDataProvider?.GetCalculationResult(m_SldStrategyModel.CpdFeeder as IFeederIec);
            m_ElectricalLoad = electricalLoad;

            // Without a strategy model, the view model and width stay unset and no components are
            // created.
            if (m_SldStrategyModel != null)
            {
                m_UserDefinedLoadViewModel = sldComponentCreator.GetUserDefinedLoad(m_CbLeft);

                // Short-circuit values are added only to the IEC view model; any other view model
                // type skips this step.
                if (m_UserDefinedLoadViewModel is UserDefinedLoadIecViewModel udlIecViewModel)
                {
                    udlIecViewModel.AddShortCircuitValues(electricalLoad, calcResult, m_ShowProperties);
                }

                Width = SldUtility.GetSldWidth(m_SldStrategyModel.CpdFeeder, m_IsFromMainCircuitView, m_IsFromReport);
                CreateUserDefinedLoadVfdSldComponents();
            }
        }

        public UserDefinedLoadSldComponentStrategy(UserDefinedLoadModel userDefinedLoadModel, ISldComponentCreator sldComponentCreator, ICpdElectricalLoad electricalLoadIec, bool showInsideOutsideText) : base(null, sldComponentCreator, null)
        {
            m_UserDefinedLoadViewModel = sldComponentCreator.GetUserDefinedLoad(m_CbLeft);
            m_ElectricalLoad = electricalLoadIec;
            m_ConcurrencyGroup = m_ElectricalLoad.ConcurrencyGroup;
            m_ShowInsideOutsideText = showInsideOutsideText;
            m_UserDefinedLoadModel = userDefinedLoadModel;
            m_LoadLocation = electricalLoadIec.LoadLocation;
            Width = SldConstants.DirectStarterWidth;
            m_ShowInsideOutsideText = showInsideOutsideText;
            CreateUserDefinedLoadSldComponents();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// First the inherited base components are created, which include the short-circuit
        /// protection device. The positions used below are then read from that device.
        /// </summary>
        private void CreateUserDefinedLoadVfdSldComponents()
        {
            CreateSldComponents();
 
            if (LoadHelpers.IsSinglePhaseLoad(m_ElectricalLoad))
            {
                AddPhaseSymbol(m_IsFromMainCircuitView, m_ElectricalLoad.Phase);
            }

            if (m_LoadLocation == LoadLocation.OutsideCabinet)
            {
                ////Short circuit protective device top + height of fuse + height of cable + namebox height
                ////+ contactor height + 2 * connector size + 2 * 10 + height of overload relay + extra connection line
                double connectionHeight = m_ShortCircuitProtectionDevice.Top + SldConstants.FuseHeight
                                          + SldConstants.CableHeight + (Constants.Const_Eight + Constants.Const_Ten)
                                          + SldConstants.ContactorHeight + SldConstants.ConnectionLength * Constants.Const_Two
                                          + SldConstants.ConnectionThickness + 2 * SldConstants.ConnectionLength + SldConstants.OverloadRelayHeight +
                                          SldConstants.ExtraConnectionLine;

                // The device's output X is kept so the line down to the cable stays vertical.
                var cableInsideCabinetInputPoint = new Point(m_ShortCircuitProtectionDevice.ConnectionPointOutput.X,
                    connectionHeight);

                Connections.Add(new ConnectionViewModel(m_ShortCircuitProtectionDevice.ConnectionPointOutput,
                    cableInsideCabinetInputPoint));

                // The cable is handed on to the outside-cabinet layout rather than being added
                // here.
                AddCableInsideCabinet(cableInsideCabinetInputPoint, out m_CableInsideCabinet);

                CreateOutsideCabinetComponents(m_CableInsideCabinet);
            }
            else
            {
                CreateInsideCabinetComponents();
            }
        }

        private void CreateUserDefinedLoadSldComponents()
        {
            // If either the view model or the model is null, this method adds nothing at all.
            if (m_UserDefinedLoadViewModel != null && m_UserDefinedLoadModel != null)
            {
                Components.Add(m_UserDefinedLoadViewModel);
                // The X coordinate is the horizontal centre of the load symbol. The line runs from
                // y = 0 down to 20 below the symbol's top.
                var xCord = m_UserDefinedLoadViewModel.Left + SldConstants.LoadWidth / 2;
                var yCord = m_UserDefinedLoadViewModel.Top + 20d; // To extend connection in inserted shapes
                ConnectionViewModel conn = new ConnectionViewModel(new Point(xCord, 0d), new Point(xCord, yCord), 2d);
                Connections.Add(conn);
                // The output point is a fixed position, centred under the circuit breaker at
                // m_CbLeft, and does not depend on the load's Top. Its Y is the sum of the
                // standard heights of the symbols that sit above it.
                var xCordCommon = m_CbLeft + SldConstants.CircuitBreakerWidth * Constants.Const_Half;
                var yCordCommon = SldConstants.ConnectionLength * Constants.Const_OneAndHalf + SldConstants.FuseHeight +
                                  SldConstants.CableHeight + SldConstants.ContactorHeight + SldConstants.ConnectionLength * Constants.Const_Two +
                                  SldConstants.ConnectionThickness + 2 * SldConstants.ConnectionLength + SldConstants.OverloadRelayHeight + SldConstants.CableHeight +
                                  SldConstants.ExtraConnectionLine +  (Constants.Const_Eight + Constants.Const_Ten);

                m_UserDefinedLoadViewModel.ConnectionPointOutput = new Point(xCordCommon, yCordCommon);

                AddHorizontalSeparationLine(m_UserDefinedLoadViewModel);

                // The outside-cabinet text may fill only the width to the right of the breaker,
                // minus the separation constant.
                SeparationViewModel.TextOutsideCabinetMaxWidth = Width - m_CbLeft - SldConstants.CircuitBreakerWidth - GetSeparationConstant();

                // The infeed line height is set before the summation symbol is added. This happens
                // only for the highest concurrency group.
                if (m_ConcurrencyGroup == ConcurrencyGroup.HighestConcurrency)
                {
                    m_InfeedLineHeight = Constants.Const_Ten;
                    AddSummationSymbol();
                }

                if (LoadHelpers.IsSinglePhaseLoad(m_ElectricalLoad))
                {
                    // The phase symbol is placed at left 25, top 0, in the corner of the compact
                    // symbol.
                    Components.Add(GetPhaseConnectionSymbol(25d, 0, m_ElectricalLoad.Phase));
                }

                AddLoadFeederName(m_ElectricalLoad);
            }
        }

        private void CreateInsideCabinetComponents()
        {
            //Short circuit protective device top + height of cable + extra connection length  + 18 for load space = x
            double cableCordY = m_ShortCircuitProtectionDevice.Top + SldConstants.CableHeight
                                + SldConstants.ExtraConnectionLine + (Constants.Const_Ten + Constants.Const_Eight);

            var cableInsideCabinetInputPoint = new Point(m_ShortCircuitProtectionDevice.ConnectionPointOutput.X, cableCordY);
            Connections.Add(new ConnectionViewModel(m_ShortCircuitProtectionDevice.ConnectionPointOutput, cableInsideCabinetInputPoint));

            // Unlike the outside path, this path adds the inside cable to the components list
            // itself.
            AddCableInsideCabinet(cableInsideCabinetInputPoint, out m_CableInsideCabinet);
            Components.Add(m_CableInsideCabinet);

            // The separation line is drawn relative to the load, because on this path the load is
            // the last shape in the cabinet.
            AddLoadInsideCabinet(m_CableInsideCabinet, out SldViewModelBase lastViewModel);
            AddHorizontalSeparationLine(lastViewModel);

            AddCableCrossSectionWarning(m_CableInsideCabinet);

            // The text width is measured from the right edge of the inside cable.
            SeparationViewModel.TextOutsideCabinetMaxWidth = Width - m_CableInsideCabinet.Left - m_CableInsideCabinet.Width - GetSeparationConstant();

            // A comment is added only outside the main circuit view and only when properties are
            // shown. The feeder name is added only inside the main circuit view, so the two cases
            // never overlap.
            if (!m_IsFromMainCircuitView && m_ShowProperties)
            {
                AddComment();
            }
            if (m_IsFromMainCircuitView)
            {
                AddLoadFeederName(m_ElectricalLoad);
            }
        }

        /// <summary>
        /// Add load outside cabinet if not, load will be added inside cabinet.
        /// </summary>
        /// <param name="cableOutsideCabinet">View model for cable outside the cabinet.</param>
        public override void CreateLoadComponents(SldViewModelBase cableOutsideCabinet)
        {
            AddLoad(cableOutsideCabinet);
        }

        /// <summary>
        /// The cable is centred under the device. For example, a device with Left 100 and Width 40
        /// and a cable width of 20 gives 100 + 20 - 10 = 110. The strategy model is read here; this
        /// method is reached only from the full constructor's path, which runs after a non-null
        /// check.
        /// </summary>
        private void AddCableInsideCabinet(Point connectionPointInput, out SldViewModelBase cableInsideCabinet)
        {
            double cableInsideCabinetLeft = m_ShortCircuitProtectionDevice.Left + m_ShortCircuitProtectionDevice.Width / 2 - SldConstants.CableWidth / 2;
            double cableInsideCabinetTop = connectionPointInput.Y;
            cableInsideCabinet = m_SldComponentCreator.GetCable(
                      cableInsideCabinetLeft,
                        cableInsideCabinetTop,
                        m_SldStrategyModel.CrossSectionInside, m_ShowCableProperties, m_ElectricalLoad.Pole);
            cableInsideCabinet.AutomationIdProperties = SldConstants.AutoNameCableInsideProp;
            cableInsideCabinet.AutomationIdSymbol = SldConstants.AutoNameCableInsideSymbol;
            CPDLogger.Debug("Cable inside cabinet component creation successful");
        }

        /// <summary>
        /// The load sits 2 units left of the cable and 1.5 connection lengths below the cable's
        /// output. Its input point is 20 below the load's top, at the cable's output X. The output
        /// point adds the load height, the fuse height and 4 to that input point. The out parameter
        /// returns the same shared view model.
        /// </summary>
        private void AddLoadInsideCabinet(SldViewModelBase cableInsideCabinet, out SldViewModelBase load)
        {
            double loadLeft = cableInsideCabinet.Left - Constants.Const_Two;
            double loadTop = cableInsideCabinet.ConnectionPointOutput.Y + SldConstants.ConnectionLength * Constants.Const_OneAndHalf;

            m_UserDefinedLoadViewModel.Top = loadTop;
            m_UserDefinedLoadViewModel.Left = loadLeft;
            m_UserDefinedLoadViewModel.ConnectionPointInput =
                    new Point(cableInsideCabinet.ConnectionPointOutput.X, loadTop + Constants.Const_Ten * Constants.Const_Two);

            m_UserDefinedLoadViewModel.ConnectionPointOutput = new Point(
                   m_UserDefinedLoadViewModel.ConnectionPointInput.X,
                    m_UserDefinedLoadViewModel.ConnectionPointInput.Y + SldConstants.LoadHeight + SldConstants.FuseHeight + Constants.Const_Four);

            load = m_UserDefinedLoadViewModel;

            Components.Add(m_UserDefinedLoadViewModel);

            Connections.Add(new ConnectionViewModel(cableInsideCabinet.ConnectionPointOutput, m_UserDefinedLoadViewModel.ConnectionPointInput));
        }


        /// <summary>
        /// This method sets only Top, Left and the input point; the output point is left as it was.
        /// Outside the cabinet, the load is shifted 25 left of the cable's centre. Otherwise it
        /// lines up with the cable's left edge.
        /// </summary>
        private void AddLoad(SldViewModelBase cableOutsideCabinet)
        {
            double loadLeft = m_LoadLocation == LoadLocation.OutsideCabinet ?
                                cableOutsideCabinet.Left + (SldConstants.CableWidth / Constants.Const_Two) - 25d : cableOutsideCabinet.Left;
            double loadTop = cableOutsideCabinet.Top + SldConstants.CableHeight + SldConstants.ConnectionLength;

            m_UserDefinedLoadViewModel.Top = loadTop;
            m_UserDefinedLoadViewModel.Left = loadLeft;
            // The input point sits 5 above the spot one connection length below the load's top.
            m_UserDefinedLoadViewModel.ConnectionPointInput =
                     new Point(cableOutsideCabinet.ConnectionPointOutput.X,
                         loadTop + SldConstants.ConnectionLength - 5d);

            Components.Add(m_UserDefinedLoadViewModel);

            Connections.Add(new ConnectionViewModel(cableOutsideCabinet.ConnectionPointOutput, m_UserDefinedLoadViewModel.ConnectionPointInput));
        }

        public override void AddCableCrossSectionWarning(SldViewModelBase cableInsideCabinet)
        {
            if (CanAddCableCrossSectionWarning())
            {
                // Outside the cabinet, the warning sits level with the cable's output. Inside the
                // cabinet, it is raised 35 above that point.
                var leftForWarning = m_CbLeft + SldConstants.LengthIndicatorWidth * Constants.Const_Two;
                var topForWarning = m_LoadLocation ==
                    LoadLocation.OutsideCabinet
                    ? cableInsideCabinet.ConnectionPointOutput.Y
                    : cableInsideCabinet.ConnectionPointOutput.Y - 35d;

                // In a report with an outside-cabinet load, the separation line is shortened by
                // 330 and its text is hidden. The warning is then placed 5 units to the right of
                // where the shortened line ends.
                if (m_IsFromReport && m_LoadLocation == LoadLocation.OutsideCabinet)
                {
                    SeparationViewModel.Width -= 330d;
                    SeparationViewModel.ShowSeperationText = Visibility.Hidden;
                    leftForWarning = SeparationViewModel.Width + Constants.Const_Five;
                }

                var warningViewModel = GetWarningView(leftForWarning, topForWarning);
                Components.Add(warningViewModel);
            }
        }

        private protected override void AddComment()
        {
            // The method returns without adding anything when the strategy model is null or its
            // comment is empty.
            if (string.IsNullOrEmpty(m_SldStrategyModel?.Comment))
            {
                return;
            }

            // Inside the cabinet, the comment goes below the separation shape. Otherwise it goes
            // below the load symbol.
            var commentTop = m_LoadLocation == LoadLocation.InsideCabinet
                ? SeparationViewModel.Top + SeparationViewModel.Height
                : m_UserDefinedLoadViewModel.Top + m_UserDefinedLoadViewModel.Height;

            // The comment spans the standard diagram width less 55 and starts 5 units from the
            // left edge.
            var commentVm = new TextBlockViewModel(m_SldStrategyModel.Comment)
            {
                Width = SldConstants.SldWidth - 55d,
                Top = commentTop,
                Left = 5d
            };

            Components.Add(commentVm);
        }
        #endregion

    }

}
