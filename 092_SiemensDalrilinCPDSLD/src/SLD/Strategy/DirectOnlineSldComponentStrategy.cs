/*
 * Builds the single-line-diagram view models for a feeder with a starter. The constructor lays the
 * parts out from top to bottom: the starter under the short-circuit protection device, then an
 * optional overload relay, then the inside-cabinet cable. That cable is then passed to the shared
 * outside-cabinet step. Each step works out its position from earlier components and from fields
 * set by earlier steps (m_Starter, m_ContactorWidth, m_CableHeight, m_ConnectionLength), so the
 * steps must keep their order. For a star-delta start, an extra cable is drawn before the
 * contactor, and the load is wired to two branches of cables.
 */
using System.Collections.Generic;
using System.Windows;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Enums;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Strings = Siemens.Dalrilin.CPD.Common.Resources.Localization.Strings;

namespace Siemens.Dalrilin.CPD.SLD.SLD.Strategy
{
    /// <summary>
    /// The diagram for a direct-online or star-delta feeder. The start type read from CpdFeeder
    /// decides which branch each step takes.
    /// </summary>
    internal class DirectOnlineSldComponentStrategy : SldComponentStrategy
    {
        private SldViewModelBase m_Starter;
        private double m_CableHeight;
        private double m_ConnectionLength;

        private readonly CalculationStatus m_InsideCalculationStatus;
        private readonly ITextProvider m_TextProvider;
        private readonly ICpdElectricalLoad m_ElectricalLoad;

        public DirectOnlineSldComponentStrategy(SldStrategyModel sldStrategyModel,
            ISldComponentCreator sldComponentCreator,
            ICpdService cpdService) : base(sldStrategyModel, sldComponentCreator, cpdService)
        {
            // The load is read before the null check, so it is set even when the strategy model is
            // null.
            m_ElectricalLoad = sldStrategyModel?.ElectricalLoad;
            // With no strategy model, construction stops here. No components are built, Width is
            // not computed, and the text provider and inside calculation status stay unset.
            if (m_SldStrategyModel == null)
            {
                return;
            }
            m_TextProvider = m_CpdService?.TextProvider;
            m_InsideCalculationStatus = m_SldStrategyModel.InsideCalculationStatus;
            // Width must be set before the components are created, because AddLoadStarDelta uses
            // it to limit the width of the outside-cabinet text.
            Width = SldUtility.GetSldWidth(m_SldStrategyModel.CpdFeeder, m_IsFromMainCircuitView, m_IsFromReport);
            CreateDirectOnlineSldComponents();
        }

        public void CreateDirectOnlineSldComponents()
        {
            CreateSldComponents();
            // AddStarter must run first, because the overload relay and the inside cable both
            // place themselves from m_Starter and m_ContactorWidth.
            AddStarter(SldConstants.ContactorWidth, SldConstants.FuseHeight, SldConstants.CableHeight);
            AddOverloadProtection(SldConstants.OverloadRelayWidth, SldConstants.ConnectionLength,
                out Point overloadProtectionOutputPoint);
            // The output point from the overload step is the relay's output, or the starter's
            // output when no relay is created, so the cable always connects to the lowest part
            // drawn so far.
            AddCableInsideCabinet(SldConstants.OverloadRelayHeight, overloadProtectionOutputPoint,
                out m_CableInsideCabinet);
            CreateOutsideCabinetComponents(m_CableInsideCabinet);
        }

        /// <summary>
        /// Places the load under the given outside-cabinet cable. A star-delta feeder gets a
        /// dual-connected load fed by a second branch of cables instead.
        /// </summary>
        public override void CreateLoadComponents(SldViewModelBase cableOutsideCabinet)
        {
            if (m_SldStrategyModel.CpdFeeder.StartType == StartType.StarDelta)
            {
                AddLoadStarDelta(m_CableInsideCabinet, cableOutsideCabinet);
                return;
            }
            // The load factory gets the short-circuit text lines so they appear in the load's
            // properties. The list may be empty.
            m_Load = new LoadFactory(m_CpdService).GetLoadSymbol(m_ElectricalLoad,
                AddShortCircuitValuesToLoadProperties());
            AddLoad(cableOutsideCabinet, m_Load);
        }

        private void AddStarter(double contactorWidth, double fuseHeight, double cableHeight)
        {
            m_ContactorWidth = contactorWidth;
            m_CableHeight = cableHeight;
            // Centres the starter horizontally under the protection device. For example, a device
            // with left 100 and width 40 and a contactor width of 30 gives 100 + 20 - 15 = 105.
            double starterLeftPosition = m_ShortCircuitProtectionDevice.Left + m_ShortCircuitProtectionDevice.Width / 2 - m_ContactorWidth / 2;
            // Leaves a vertical gap of one cable height below the device. In the star-delta case,
            // the cable before the contactor is drawn in this gap.
            double starterTopPosition = m_ShortCircuitProtectionDevice.Top + fuseHeight + m_CableHeight;
            m_Starter = m_SldComponentCreator.GetFeederComponent(FeederComponentType.Starter, starterLeftPosition,
                starterTopPosition, m_ShowProperties);
            Components.Add(m_Starter);
            // Star-delta replaces the direct device-to-starter connection with a cable and stub
            // lines. No connection to the starter input is added here.
            if (m_SldStrategyModel.CpdFeeder.StartType == StartType.StarDelta)
            {
                AddCableInsideBeforeContactor();
                return;
            }
            Connections.Add(new ConnectionViewModel(m_ShortCircuitProtectionDevice.ConnectionPointOutput,
                m_Starter.ConnectionPointInput));
        }

        private void AddCableInsideBeforeContactor()
        {
            Point fuseConnectionPointOutput = m_ShortCircuitProtectionDevice.ConnectionPointOutput;
            // The cable's input sits 17 units straight below the device output, and a short line
            // joins the two.
            Point cibConnectionPointInput = new Point(m_ShortCircuitProtectionDevice.ConnectionPointOutput.X,
                m_ShortCircuitProtectionDevice.ConnectionPointOutput.Y + Constants.Const_Seventeen);
            Connections.Add(new ConnectionViewModel(fuseConnectionPointOutput, cibConnectionPointInput));
            double cibLeftPosition = cibConnectionPointInput.X;
            double cibTopPosition = cibConnectionPointInput.Y;
            string cibText;
            SldViewModelBase cableInsideBeforeContactor;
            // A missing or zero cross-section is shown as "?" with a warning or information
            // marker, but only when properties are displayed. Otherwise, the formatted
            // cross-section is used, which may be null.
            if ((m_SldStrategyModel.CrossSectionInsideBeforeContactor?.AsDouble() ?? 0).IsZero() &&
                m_ShowProperties)
            {
                cibText = "?";
                string cibWarningMessage;
                IconType cibIconType;
                // When cable properties are hidden, the message and icon come from the inside
                // calculation status. When they are shown, a fixed reconfiguration message with an
                // info icon is used.
                if (!m_ShowCableProperties)
                {
                    cibWarningMessage = SldUtility.GetWarningMessage(m_TextProvider, m_InsideCalculationStatus);
                    cibIconType = SldUtility.GetIconType(m_InsideCalculationStatus);
                }
                else
                {
                    cibWarningMessage =
                        m_TextProvider.GetCurrentCultureText(nameof(Strings.FeederReconfigurationWarningMessage));
                    cibIconType = IconType.InfoIcon;
                }
                // The heading is the localized "Warning" only for a warning icon. Every other icon
                // gets "Information".
                var cibWarningStatus = cibIconType == IconType.WarningIcon ? nameof(Strings.Warning) : nameof(Strings.Information);
                // Places the marker to the right of the cable, 1.5 length-indicator widths away,
                // and one third of a connection length below the cable's input.
                double cibWarningViewLeftPosition =
                    cibLeftPosition + SldConstants.LengthIndicatorWidth * Constants.Const_OneAndHalf;
                double cibWarningViewTopPosition = cibTopPosition + SldConstants.ConnectionLength / Constants.Const_Three;
                var cibWarningComponent = m_SldComponentCreator.GetWarningView(cibWarningViewLeftPosition,
                    cibWarningViewTopPosition, cibWarningMessage, m_TextProvider.GetCurrentCultureText(cibWarningStatus), cibIconType);
                Components.Add(cibWarningComponent);
            }
            else
            {
                cibText = m_SldStrategyModel.CrossSectionInsideBeforeContactor
                    ?.AsString(m_TextProvider?.GetCurrentCulture(), true);
            }
            // Subtracts half the cable width so the cable symbol is centred on the device's output
            // X.
            cableInsideBeforeContactor = m_SldComponentCreator.GetCable(cibLeftPosition - SldConstants.CableWidth / 2, cibTopPosition,
                cibText, m_ShowCableProperties, Poles.Three);
            Components.Add(cableInsideBeforeContactor);
            cableInsideBeforeContactor.AutomationIdProperties = SldConstants.AutoNameCableStardeltaProp;
            cableInsideBeforeContactor.AutomationIdSymbol = SldConstants.AutoNameCableStardeltaSymbol;
            Point cibOutputPoint = cableInsideBeforeContactor.ConnectionPointOutput;
            // Adds a stub half a connection length long below the cable output, which leads into
            // the starter area.
            Point connectionPointInputInputPoint = new Point(cableInsideBeforeContactor.ConnectionPointOutput.X,
                cableInsideBeforeContactor.ConnectionPointOutput.Y + SldConstants.ConnectionLength / 2);
            Connections.Add(new ConnectionViewModel(cibOutputPoint, connectionPointInputInputPoint));
        }

        private void AddOverloadProtection(double overloadRelayWidth, double connectionLength, out Point feederOutputPoint)
        {
            m_ConnectionLength = connectionLength;
            // Centres the relay under the starter using m_ContactorWidth rather than the starter's
            // own width. Its top is one connection length below the starter's bottom.
            double overloadProtectionLeftPosition = m_Starter.Left + m_ContactorWidth / 2 - overloadRelayWidth / 2;
            double overloadProtectionTopPosition = m_Starter.Top +
                                                   m_Starter.Height + m_ConnectionLength;
            var overloadProtectionComponent = m_SldComponentCreator.GetFeederComponent(FeederComponentType.OverloadRelay,
                overloadProtectionLeftPosition, overloadProtectionTopPosition,m_ShowProperties);
            // When no relay component is created, the starter's output becomes the feeder output
            // and nothing is added for the relay.
            if (overloadProtectionComponent == null)
            {
                feederOutputPoint = m_Starter.ConnectionPointOutput;
                return;
            }

            feederOutputPoint = overloadProtectionComponent.ConnectionPointOutput;
            Connections.Add(new ConnectionViewModel(m_Starter.ConnectionPointOutput, overloadProtectionComponent.ConnectionPointInput));
            Components.Add(overloadProtectionComponent);
        }

        private void AddCableInsideCabinet(double overloadRelayHeight, Point feederOutputPoint,
            out SldViewModelBase cableInsideCabinet)
        {
            double insideCabinetCableLeftPosition = m_Starter.Left + m_ContactorWidth / 2 - SldConstants.CableWidth / 2;
            // The top is fixed by the layout, not by the relay's real position: starter bottom +
            // two connection lengths + relay height + extra line + 18. It is the same whether or
            // not a relay was created.
            double insideCabinetCableTopPosition = m_Starter.Top + m_Starter.Height + 2 * m_ConnectionLength +
                overloadRelayHeight + SldConstants.ExtraConnectionLine + (Constants.Const_Eight + Constants.Const_Ten);
            // For star-delta, this first cable gets no cross-section text. The inside
            // cross-section is shown on the second cable created in AddLoadStarDelta.
            cableInsideCabinet = m_SldStrategyModel.CpdFeeder.StartType == StartType.StarDelta
                ? m_SldComponentCreator.GetCable(insideCabinetCableLeftPosition, insideCabinetCableTopPosition, null,
                    m_ShowCableProperties, Poles.Three)
                : m_SldComponentCreator.GetCable(insideCabinetCableLeftPosition, insideCabinetCableTopPosition,
                    m_SldStrategyModel.CrossSectionInside, m_ShowCableProperties, Poles.Three);
            CPDLogger.Debug("Cable inside cabinet component creation successful");
            cableInsideCabinet.AutomationIdProperties = SldConstants.AutoNameCableInsideProp;
            cableInsideCabinet.AutomationIdSymbol = SldConstants.AutoNameCableInsideSymbol;
            Connections.Add(new ConnectionViewModel(feederOutputPoint, cableInsideCabinet.ConnectionPointInput));
        }

        private void AddLoadStarDelta(SldViewModelBase cableInsideCabinet, SldViewModelBase cableOutsideCabinet)
        {
            // Does anything only when the starter is a star-delta starter. For any other starter,
            // no load, cables or connections are added.
            if (m_Starter is StarDeltaStarterViewModel starDeltaStarter)
            {
                // The second branch sits one contactor width to the right of the main inside
                // cable. Its left is starter left + 1.5 contactor widths - half a cable width.
                double cableTwoLeftPosition =
                    m_Starter.Left + m_ContactorWidth + m_ContactorWidth / 2 - SldConstants.CableWidth / 2;
                var cableTwo = m_SldComponentCreator.GetCable(cableTwoLeftPosition, cableInsideCabinet.Top,
                    m_SldStrategyModel.CrossSectionInside, m_ShowCableProperties, Poles.Three);
                cableTwo.AutomationIdProperties = SldConstants.AutoNameCableInsideProp;
                cableTwo.AutomationIdSymbol = SldConstants.AutoNameCableInsideSymbol;
                Components.Add(cableTwo);
                Connections.Add(new ConnectionViewModel(starDeltaStarter.StarDeltaConnectionPointOutput,
                    cableTwo.ConnectionPointInput));
                double cableThreeLeftPosition = cableTwoLeftPosition;
                // The third cable is aligned vertically with the outside-cabinet cable and sits in
                // the same column as the second cable.
                double cableThreeTopPosition = cableOutsideCabinet.Top;
                var cableThree = m_SldComponentCreator.GetCable(cableThreeLeftPosition, cableThreeTopPosition,
                    m_SldStrategyModel.CrossSectionOutside, m_ShowCableProperties, Poles.Three);
                cableThree.AutomationIdProperties = SldConstants.AutoNameCableOutsideProp;
                cableThree.AutomationIdSymbol = SldConstants.AutoNameCableOutsideSymbol;
                // The outside-cabinet text may use the width from the right edge of the third
                // cable to the diagram edge, minus the separation constant.
                SeparationViewModel.TextOutsideCabinetMaxWidth =
                    Width - cableThree.Left - cableThree.Width - GetSeparationConstant();
                Components.Add(cableThree);
                Connections.Add(new ConnectionViewModel(cableTwo.ConnectionPointOutput,
                    cableThree.ConnectionPointInput));
                // Centres the load between the two cable outputs. For example, outputs at X 100
                // and 130 with a load width of 40 give 115 - 20 = 95.
                double loadLeftPosition = ((cableOutsideCabinet.ConnectionPointOutput.X +
                                  cableThree.ConnectionPointOutput.X) / 2) - SldConstants.LoadWidth /
                                 2;
                double loadTopPosition = cableOutsideCabinet.Top + m_CableHeight + m_ConnectionLength;
                m_Load = new LoadFactory(m_CpdService).GetLoadSymbol(m_ElectricalLoad,
                    AddShortCircuitValuesToLoadProperties(), m_Starter is StarDeltaStarterViewModel, loadLeftPosition, loadTopPosition);
                // Left and Top are set again after the factory call, using the same values that
                // were passed to it.
                m_Load.Left = ((cableOutsideCabinet.ConnectionPointOutput.X +
                                cableThree.ConnectionPointOutput.X) / 2) - SldConstants.LoadWidth /
                              2;
                m_Load.Top = cableOutsideCabinet.Top + m_CableHeight + m_ConnectionLength;
                Components.Add(m_Load);
                Connections.Add(new ConnectionViewModel(cableOutsideCabinet.ConnectionPointOutput,
                    m_Load.ConnectionPointInput));
                // The cast requires the factory to return a LoadDualConnectViewModel when the
                // star-delta flag is true. The second branch connects to its second input.
                Connections.Add(new ConnectionViewModel(cableThree.ConnectionPointOutput,
                    ((LoadDualConnectViewModel)m_Load).ConnectionPointInput2));
            }
        }

        /// <summary>
        /// Places the comment just below the load, so m_Load must already be set. Nothing is added
        /// when the comment is null or empty.
        /// </summary>
        private protected override void AddComment()
        {
            if (string.IsNullOrEmpty(m_SldStrategyModel?.Comment))
            {
                return;
            }
            var commentView = new TextBlockViewModel(m_SldStrategyModel.Comment)
            {
                Width = SldConstants.SldWidth - 55,
                Top = m_Load.Top + m_Load.Height,
                Left = 5
            };
            Components.Add(commentView);
        }

        /// <summary>
        /// Builds the Ikmin and Ikmax text lines for the load properties. It returns an empty list
        /// if the feeder is not an IEC feeder, if no calculation result is found, or if properties
        /// are hidden.
        /// </summary>
        private List<string> AddShortCircuitValuesToLoadProperties()
        {
            var shortCircutValueText = new List<string>();
            if (m_Feeder is not IFeederIec feederIec)
            {
                return shortCircutValueText;
            }

            CableDimensioningSavingResult calcResult = m_CpdService.CpdDataProvider?.GetCalculationResult(feederIec);
            if (m_ShowProperties && calcResult != null)
            {
                string ikminText = TryGetValueOrNoValueText(calcResult.Ikmin, Unit.Ampere);
                string ikmaxText = TryGetValueOrNoValueText(calcResult.Ikmax, Unit.Ampere);
                // The two lines are added only as a pair. If either value text is null, the list
                // stays empty.
                if (ikminText != null && ikmaxText != null)
                {
                    shortCircutValueText.Add($"{Strings.Ikmin} = {ikminText}");
                    shortCircutValueText.Add($"{Strings.Ikmax} = {ikmaxText}");
                }
            }
            return shortCircutValueText;
        }
    }
}
