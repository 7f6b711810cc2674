/*
 * Builds the view models of a single-line diagram for a soft-starter feeder on top of the base
 * SldComponentStrategy. The constructor sets the feeder flags and then runs
 * CreateSoftStarterSldComponents, which stacks the devices from top to bottom: the base
 * components, a contactor stage, a semiconductor fuse stage, the soft starter with an optional
 * parallel bypass contactor, an optional fail-safe contactor, and the inside-cabinet cable. Each
 * Add step reads m_PreviousDevice for its position and for where its line starts, then replaces
 * it, so the call order fixes both layout and wiring. A stage that draws no symbol still leaves an
 * invisible SldViewModelBase with only a connection line, which keeps the vertical spacing. The
 * CreateLoadComponents override finishes the bottom with either a plain load or, for an
 * inside-delta soft starter, zigzag cables and horizontal tie lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.SoftStarterLoad.ViewModels;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.Strategy
{
    /// <summary>
    ///     Creates all in-cabinet and outside-cabinet components for a SLD
    ///     with an additional soft starter
    /// </summary>
    internal class SoftStarterSldComponentStrategy : SldComponentStrategy
    {
        /// <summary>
        /// Set in AddContactor to the reversing starter, the series contactor or a single
        /// contactor; it stays null when none was created, and HorizontalConnectionAfterContactor
        /// and AddLoadInsideDelta check for that.
        /// </summary>
        private SldViewModelBase m_Contactor;
        private SldViewModelBase m_SoftStarter;
        /// <summary>
        /// Stays null when CanShowSemiConductorFuse is false; only a placeholder line is drawn in
        /// that case.
        /// </summary>
        private SldViewModelBase m_SemiConductorFuse;
        private readonly bool m_IsFailSafeSoftStarterSelected;
        /// <summary>
        /// Layout cursor holding the last placed or placeholder device; each Add step takes its
        /// top, left or line start from it and then overwrites it.
        /// </summary>
        private SldViewModelBase m_PreviousDevice;
        /// <summary>
        /// Assigned only when IsFailsafeIsEnabledWithReversingForVoltageAbove480 holds during the
        /// reversing branch of AddContactor; every read is guarded by the same check.
        /// </summary>
        private ExternalBypassOrFailsafeContactorViewModel m_FailsafeContactorForVoltageAbove480;
        private readonly bool m_IsExternalBypassContactorRequired;
        /// <summary>
        /// Handed to LoadFactory when the load symbol is built.
        /// </summary>
        private readonly ICpdElectricalLoad m_ElectricalLoad;
        /// <summary>
        /// Cable drawn below the short-circuit protection device in the inside-delta case; only
        /// AddLoadInsideDelta sets it, and it must do so before HorizontalConnectionBeforeContactor
        /// reads its output point.
        /// </summary>
        private SldViewModelBase m_Cable;
        /// <summary>
        /// Copied into m_CbLeft in the constructor and used as the x coordinate of the fuse column,
        /// on which the soft starter is also centered.
        /// </summary>
        private const int m_InitialLeftForSoftStarter = 65;

        public SoftStarterSldComponentStrategy(SldStrategyModel sldStrategyModel,
            ISldComponentCreator sldComponentCreator, ICpdService cpdService) : base(sldStrategyModel,
            sldComponentCreator, cpdService)
        {
            // The ?. lets a null strategy model yield a null load instead of throwing before the
            // guard below.
            m_ElectricalLoad = sldStrategyModel?.ElectricalLoad;

            // m_SldStrategyModel is the base field; when it is null the constructor stops here,
            // both readonly flags keep their default false, and no components are created.
            if (m_SldStrategyModel == null)
            {
                return;
            }

            m_CbLeft = m_InitialLeftForSoftStarter;
            // A soft starter counts as fail-safe when its identifier contains "_3RW5F", compared
            // without regard to case; a null identifier gives false. The flag later selects the
            // fail-safe contactor after the soft starter and changes several heights and line
            // lengths.
            m_IsFailSafeSoftStarterSelected = m_Feeder.SoftStarterConfig.SoftStarterIdentifier != null &&
                                              m_Feeder.SoftStarterConfig.SoftStarterIdentifier.Contains(
                                                  "_3RW5F", StringComparison.OrdinalIgnoreCase);
            // When there is no associated load, ?. and ?? give false, so no bypass contactor is
            // drawn.
            m_IsExternalBypassContactorRequired = m_Feeder.AssociatedLoad?.StsSimulationState.AdditionalFunctions
                .ExternalBypassOperation ?? false;
            Width = SldUtility.GetSldWidth(m_SldStrategyModel.CpdFeeder, m_IsFromMainCircuitView, m_IsFromReport);

            // All components are built in the constructor, so the strategy is fully laid out as
            // soon as it exists.
            CreateSoftStarterSldComponents();
        }

        /// <summary>
        ///     Creates all components for a SLD with a soft starter
        /// </summary>
        public void CreateSoftStarterSldComponents()
        {
            // The base components, including m_ShortCircuitProtectionDevice, must exist first,
            // because every step below positions itself relative to them.
            CreateSldComponents();

            // The warning lines up with the protection device itself, so that device is passed
            // here rather than the cursor.
            AddIkmaxWarning(m_ShortCircuitProtectionDevice);
            // The cursor starts from a shifted copy of the protection device, so the next stage
            // sits lower while its line still starts at the device's own output point.
            m_PreviousDevice = GetNextDeviceConnections(m_ShortCircuitProtectionDevice);
            AddContactor();
            AddSemiConductorFuse();
            AddSoftStarter();
            if (m_IsFailSafeSoftStarterSelected)
            {
                // Runs after AddSoftStarter because it positions itself on the soft starter's
                // bottom edge and output point, which are held in m_PreviousDevice.
                AddFailsafeContactorBetweenSoftStarterAndMotor();
            }

            // The out value goes into the base field m_CableInsideCabinet, which the
            // outside-cabinet step and AddLoadInsideDelta both use.
            AddCableInsideCabinet(SldConstants.CableWidth, out m_CableInsideCabinet);
            CreateOutsideCabinetComponents(m_CableInsideCabinet);
        }

        /// <summary>
        ///     Create the coordinates of the next device based on the previous one
        /// </summary>
        /// <param name="previousDevice">device before</param>
        /// <returns>new device</returns>
        private SldViewModelBase GetNextDeviceConnections(SldViewModelBase previousDevice)
        {
            // Only Top moves, by FuseHeight + ConnectionLength + Const_Four + Const_Three *
            // Const_Eight. The connection points are copied unchanged, so lines drawn from this
            // placeholder still start at the previous device's output. The placeholder is never
            // added to Components.
            return new SldViewModelBase
            {
                Left = previousDevice.Left,
                Top = previousDevice.Top + SldConstants.FuseHeight + SldConstants.ConnectionLength + Constants
                    .Const_Four + Constants.Const_Three * Constants.Const_Eight,
                Width = previousDevice.Width,
                Height = previousDevice.Height,
                ConnectionPointInput = previousDevice.ConnectionPointInput,
                ConnectionPointOutput = previousDevice.ConnectionPointOutput
            };
        }

        /// <summary>
        /// Places the semiconductor fuse at the cursor's output height. When the fuse is not shown,
        /// it adds a fuse-sized placeholder with a straight line through it, so the soft starter
        /// below still starts a fuse height further down.
        /// </summary>
        private void AddSemiConductorFuse()
        {
            var yPosition = m_PreviousDevice.ConnectionPointOutput.Y;

            if (CanShowSemiConductorFuse())
            {
                // The fuse becomes the cursor, so AddSoftStarter draws its incoming line from the
                // fuse's output point.
                m_SemiConductorFuse = m_SldComponentCreator.GetSemiConductorFuse(m_CbLeft, yPosition, m_CpdService,
                    m_ShowProperties, m_Feeder.SemiConductorFuseDevice);
                Components.Add(m_SemiConductorFuse);
                m_PreviousDevice = m_SemiConductorFuse;
            }
            else
            {
                var inputPoint = m_PreviousDevice.ConnectionPointOutput;
                // The line runs straight down from the incoming output at the same x, from y to y
                // + FuseHeight.
                var outputPoint = new Point(inputPoint.X, yPosition + SldConstants.FuseHeight);
                var device = new SldViewModelBase
                {
                    Top = yPosition,
                    Left = m_CbLeft,
                    Width = SldConstants.FuseWidth,
                    Height = SldConstants.FuseHeight,
                    ConnectionPointInput = m_PreviousDevice.ConnectionPointOutput,
                    ConnectionPointOutput = outputPoint
                };
                // Only the line is drawn; the placeholder is not added to Components and serves
                // only as the cursor.
                Connections.Add(new ConnectionViewModel(device.ConnectionPointInput, device.ConnectionPointOutput));
                m_PreviousDevice = device;
            }
        }

        /// <summary>
        ///     Create the left and top position of the contactor depending on
        ///     whether it is a fail-safe or non fail-safe soft starter and also
        ///     what type of contactor we have we have inside the cabinet and
        ///     add it to the Components list
        /// </summary>
        private void AddContactor()
        {
            // Without a soft starter configuration, the cursor stays at the shifted copy from
            // GetNextDeviceConnections.
            if (m_Feeder?.SoftStarterConfig == null)
            {
                return;
            }

            m_ContactorWidth = SldConstants.ContactorWidth;
            var top = m_PreviousDevice.Top + Constants.Const_Five;
            // Centers the contactor on the cursor. For example, a cursor at Left 65 with Width 40
            // and a contactor width of 20 gives 65 + 20 - 10 = 75.
            var left = m_PreviousDevice.Left + m_PreviousDevice.Width / 2 - m_ContactorWidth / 2;
            // True only for a fail-safe soft starter while full-speed reverse mode is off.
            var isFullSpeedReverseEnabled = m_IsFailSafeSoftStarterSelected && !m_Feeder.AssociatedLoad.StsSimulationState
                .AdditionalFunctions.FullSpeedReverseMode;
            // True when safety functionality is on and either the safety level is not "Sil1" or
            // the identifier lacks "_3RW5F"; a null identifier counts as lacking it.
            var isSilOne = m_Feeder.AssociatedLoad.StsSimulationState.AdditionalFunctions.SafetyFunctionality &&
                           (!m_Feeder.AssociatedLoad.StsSimulationState.AdditionalFunctions.SafetyLevel.Equals("Sil1",
                                StringComparison.OrdinalIgnoreCase) ||
                            !(m_Feeder.SoftStarterConfig.SoftStarterIdentifier?.Contains("_3RW5F",
                                StringComparison.OrdinalIgnoreCase) ?? false));

            // && binds tighter than ||, so a contactor is needed when any of three holds:
            // full-speed reverse mode is on; a line contactor is required and isSilOne is false;
            // or safety functionality is on without a fail-safe soft starter.
            var isAdditionalContactorRequired =
                m_Feeder.AssociatedLoad.StsSimulationState.AdditionalFunctions.FullSpeedReverseMode ||
                m_Feeder.SoftStarterConfig.IsLineContactorRequired && !isSilOne ||
                (m_Feeder?.AssociatedLoad?.StsSimulationState.AdditionalFunctions.SafetyFunctionality ?? false) &&
                !m_IsFailSafeSoftStarterSelected;

            if (!isAdditionalContactorRequired)
            {
                // Full-speed reverse mode is always off in this branch, so
                // isFullSpeedReverseEnabled equals the fail-safe flag. Fail-safe starters get
                // ContactorHeight * Const_Two + ConnectionLength + Const_Four; others get
                // (ContactorHeight + ConnectionLength) * Const_Two + ConnectionLength.
                var failsafeContactorHeight = isFullSpeedReverseEnabled
                    ? SldConstants.ContactorHeight * Constants.Const_Two + SldConstants.ConnectionLength + Constants
                        .Const_Four
                    : (SldConstants.ContactorHeight + SldConstants.ConnectionLength) * Constants.Const_Two +
                      SldConstants.ConnectionLength;
                // This vertical line stands in for the missing contactor, so the stages below keep
                // their usual positions.
                var additionalConnectionPoint = new Point(m_PreviousDevice.ConnectionPointOutput.X,
                    top + failsafeContactorHeight);
                var connection = new ConnectionViewModel(m_PreviousDevice.ConnectionPointOutput,
                    additionalConnectionPoint);
                Connections.Add(connection);
                // The placeholder is not added to Components; its output point at top +
                // failsafeContactorHeight gives the next stage its y position.
                var device = new SldViewModelBase
                {
                    Left = left,
                    Top = top,
                    ConnectionPointInput = connection.A,
                    ConnectionPointOutput = connection.B,
                    Height = failsafeContactorHeight,
                    Width = SldConstants.ContactorWidth
                };

                m_PreviousDevice = device;
                return;
            }

            // The branches are tried in order: a reversing starter for full-speed reverse mode, a
            // series contactor when there are two bypass or fail-safe contactors, and otherwise a
            // single contactor built from the last switching device.
            if (m_Feeder.AssociatedLoad.StsSimulationState.AdditionalFunctions.FullSpeedReverseMode)
            {
                m_Contactor = m_SldComponentCreator.GetStarter(left, top, StartType.Reversing, m_ShowProperties);
                // Must run after m_Contactor is assigned, because it positions itself from the
                // contactor's output point or moves that point.
                AddFailsafeContactorForVoltageAbove480();
            }
            else if (m_Feeder.SoftStarterConfig.CountOfBypassOrFailsafeContactors == 2)
            {
                m_Contactor = m_SldComponentCreator.GetSeriesContactor(left, top, m_CpdService,
                    m_ShowProperties, m_Feeder?.SwitchingDevices);
            }
            else if (m_Feeder.SoftStarterConfig.IsLineContactorRequired ||
                     !m_IsFailSafeSoftStarterSelected)
            {
                m_Contactor = m_SldComponentCreator.GetSingleContactor(left, top, m_CpdService,
                    m_ShowProperties, m_Feeder.SwitchingDevices?.LastOrDefault());
            }

            // If no contactor was produced, nothing is added and the cursor keeps the shifted copy
            // of the protection device.
            if (m_Contactor == null)
            {
                return;
            }

            Components.Add(m_Contactor);
            Connections.Add(new ConnectionViewModel(m_PreviousDevice.ConnectionPointOutput,
                m_Contactor.ConnectionPointInput));
            // In the reversing case above 480 V, the extra fail-safe contactor becomes the cursor;
            // its output point has already been moved to the end of its stub. Otherwise the
            // contactor itself becomes the cursor.
            m_PreviousDevice =
                IsFailsafeIsEnabledWithReversingForVoltageAbove480()
                    ? m_FailsafeContactorForVoltageAbove480
                    : m_Contactor;
        }

        /// <summary>
        ///     Create failsafe contactor for fail safe soft starter for voltage above 480v
        /// </summary>
        private void AddFailsafeContactorForVoltageAbove480()
        {
            if (IsFailsafeIsEnabledWithReversingForVoltageAbove480())
            {
                // Placed at the reversing starter's left, Const_Ten above its output, and built
                // from the first switching device.
                m_FailsafeContactorForVoltageAbove480 =
                    new ExternalBypassOrFailsafeContactorViewModel(m_Contactor.Left,
                        m_Contactor.ConnectionPointOutput.Y - Constants.Const_Ten, m_Feeder.SwitchingDevices?.FirstOrDefault(), m_CpdService,
                        m_ShowProperties, m_Feeder is IFeederIec);

                // Short stubs are drawn from the new contactor's input, Const_Ten long, and from
                // its output, Const_Ten - Const_One long.
                Connections.Add(new ConnectionViewModel(m_FailsafeContactorForVoltageAbove480.ConnectionPointInput,
                    new Point(m_FailsafeContactorForVoltageAbove480.ConnectionPointInput.X,
                        m_FailsafeContactorForVoltageAbove480.ConnectionPointInput.Y + Constants.Const_Ten)));
                var outputPoint = new Point(m_FailsafeContactorForVoltageAbove480.ConnectionPointOutput.X,
                    m_FailsafeContactorForVoltageAbove480.ConnectionPointOutput.Y +
                    (Constants.Const_Ten - Constants.Const_One));
                Connections.Add(
                    new ConnectionViewModel(m_FailsafeContactorForVoltageAbove480.ConnectionPointOutput, outputPoint));

                // Moving the output point to the stub's end makes later lines, and the cursor set
                // in AddContactor, start below the stub.
                m_FailsafeContactorForVoltageAbove480.ConnectionPointOutput = outputPoint;
                Components.Add(m_FailsafeContactorForVoltageAbove480);
            }
            else
            {
                // Without the extra contactor, the reversing starter's output is extended by half
                // a ConnectionLength for a fail-safe soft starter, or by a fixed 56 otherwise, and
                // the contactor's output point moves to the end of that line.
                var additionalConnectionPoint = new Point(m_Contactor.ConnectionPointOutput.X,
                    m_Contactor.ConnectionPointOutput.Y + (m_IsFailSafeSoftStarterSelected
                        ? SldConstants.ConnectionLength / 2
                        : 56));
                Connections.Add(new ConnectionViewModel(m_Contactor.ConnectionPointOutput, additionalConnectionPoint));
                m_Contactor.ConnectionPointOutput = additionalConnectionPoint;
            }
        }

        /// <summary>
        ///  Check if failsafe is enabled with reversing for voltage above 480V.
        /// </summary>
        private bool IsFailsafeIsEnabledWithReversingForVoltageAbove480()
        {
            var load = m_Feeder?.AssociatedLoad;
            if (load == null)
            {
                return false;
            }

            if (!load.StsSimulationState.AdditionalFunctions.FullSpeedReverseMode)
            {
                return false;
            }

            var electricalNetProperties = load.ElectricalNet;
            // A missing electrical net makes the nullable comparison false, and the comparison is
            // strict, so exactly 480 does not count.
            var isGreaterThan480 = electricalNetProperties?.NominalVoltage.Maximum.AsDouble() > 480;

            // True only when all hold: full-speed reverse mode is on, the nominal maximum voltage
            // is above 480, safety functionality is on, and the safety level is not "Sil1"
            // (ignoring case).
            return isGreaterThan480 &&
                   load.StsSimulationState.AdditionalFunctions.SafetyFunctionality &&
                   !load.StsSimulationState.AdditionalFunctions.SafetyLevel.Equals("Sil1",
                       StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        ///     Adds a soft starter to the list of Components ans also adds an
        ///     external bypass contactor when needed to the suggested location
        /// </summary>
        private void AddSoftStarter()
        {
            // A second call leaves the existing soft starter and its connections untouched.
            if (m_SoftStarter != null)
            {
                return;
            }

            // Centers the soft starter on the fuse column: m_CbLeft plus half a FuseWidth minus
            // half a SoftStarterWidth.
            var left = m_CbLeft + SldConstants.FuseWidth / 2 - SldConstants.SoftStarterWidth / 2;
            // The top is one ConnectionLength below the cursor's bottom, where the bottom is the
            // cursor's input Y plus its height.
            var top = m_PreviousDevice.ConnectionPointInput.Y + m_PreviousDevice.Height + SldConstants.ConnectionLength;

            m_SoftStarter = new SoftStarterViewModel(left, top, m_Feeder.SoftStarterDevice, m_CpdService,
                m_Feeder.SoftStarterConfig.IsSoftStarterInsideDelta, m_ShowProperties,
                m_IsExternalBypassContactorRequired);
            Components.Add(m_SoftStarter);
            // Called after m_SoftStarter is set, because the bypass reads the soft starter's Top
            // and connection points.
            AddExternalByPassContactor(left);

            Connections.Add(new ConnectionViewModel(m_PreviousDevice.ConnectionPointOutput,
                m_SoftStarter.ConnectionPointInput));
            // The soft starter is now the cursor, which
            // AddFailsafeContactorBetweenSoftStarterAndMotor and AddCableInsideCabinet rely on.
            m_PreviousDevice = m_SoftStarter;
        }

        /// <summary>
        ///     Creates and adds failsafe contactor if we have
        ///     only one contactor as bypass or failsafe
        /// </summary>
        private void AddFailsafeContactorBetweenSoftStarterAndMotor()
        {
            if (!m_IsFailSafeSoftStarterSelected)
            {
                return;
            }

            // With exactly one bypass or fail-safe contactor, a real symbol is drawn from the
            // first switching device. It is centered on the soft starter's output x and overlaps
            // the soft starter's lower edge by half a ConnectionLength plus ConnectionThickness.
            if (m_Feeder.SoftStarterConfig.CountOfBypassOrFailsafeContactors == 1)
            {
                var singleContactor = new ExternalBypassOrFailsafeContactorViewModel(
                    m_PreviousDevice.ConnectionPointOutput.X - SldConstants.ContactorWidth / 2,
                    m_PreviousDevice.Top + m_PreviousDevice.Height -
                    (SldConstants.ConnectionLength / 2 + SldConstants.ConnectionThickness),
                    m_Feeder.SwitchingDevices.FirstOrDefault(), m_CpdService,
                    m_ShowProperties, m_Feeder is IFeederIec);
                Components.Add(singleContactor);
                m_PreviousDevice = singleContactor;
            }
            else if (!m_Feeder.SoftStarterConfig.IsLineContactorRequired ||
                     m_Feeder.AssociatedLoad.StsSimulationState.AdditionalFunctions.FullSpeedReverseMode)
            {
                // Otherwise, when no line contactor is required or full-speed reverse mode is on,
                // only a line is drawn, ContactorHeight + ConnectionLength / 2 -
                // ConnectionThickness long. In the remaining case the soft starter stays the
                // cursor.
                var additionalConnectionPoint = new Point(m_PreviousDevice.ConnectionPointOutput.X,
                    m_PreviousDevice.ConnectionPointOutput.Y + SldConstants.ContactorHeight +
                    SldConstants.ConnectionLength / 2 - SldConstants.ConnectionThickness);
                var connection =
                    new ConnectionViewModel(m_PreviousDevice.ConnectionPointOutput, additionalConnectionPoint);
                Connections.Add(connection);
                // The placeholder takes the soft starter's Top and a contactor-sized height; the
                // cable below is placed from its output point.
                var device = new SldViewModelBase
                {
                    Left = m_PreviousDevice.Left + m_PreviousDevice.Width / 2 - m_ContactorWidth / 2,
                    Top = m_PreviousDevice.Top,
                    ConnectionPointInput = connection.A,
                    ConnectionPointOutput = connection.B,
                    Height = SldConstants.ContactorHeight + SldConstants.ConnectionLength,
                    Width = SldConstants.ContactorWidth
                };
                m_PreviousDevice = device;
            }
        }

        /// <summary>
        /// Draws an external bypass contactor to the right of the soft starter and wires it in
        /// parallel. It adds a horizontal tap from the soft starter's input column, short stubs at
        /// the bypass input and output, and a horizontal return to the soft starter's output column
        /// one ConnectionLength below the bypass output.
        /// </summary>
        private void AddExternalByPassContactor(double starterLeft)
        {
            if (!m_IsExternalBypassContactorRequired)
            {
                return;
            }

            // The bypass sits one ContactorWidth right of the soft starter's left edge, plus one
            // more ConnectionLength when the soft starter is inside delta.
            var left = starterLeft + SldConstants.ContactorWidth
                                   + (m_Feeder.SoftStarterConfig.IsSoftStarterInsideDelta
                                       ? SldConstants.ConnectionLength
                                       : 0);

            // The bypass starts one ConnectionLength above the soft starter.
            var top = m_SoftStarter.Top - SldConstants.ConnectionLength;
            var device = m_Feeder.SwitchingDevices?.FirstOrDefault();
            var externalByPassContactorViewModel = new ExternalBypassOrFailsafeContactorViewModel(left, top,
                device, m_CpdService,
                m_ShowProperties, m_Feeder is IFeederIec);
            Components.Add(externalByPassContactorViewModel);

            Connections.Add(new ConnectionViewModel(
                new Point(m_SoftStarter.ConnectionPointInput.X, externalByPassContactorViewModel.ConnectionPointInput.Y),
                externalByPassContactorViewModel.ConnectionPointInput));
            // This stub runs a fixed 10 downward from the bypass input.
            Connections.Add(new ConnectionViewModel(
                new Point(externalByPassContactorViewModel.ConnectionPointInput.X,
                    externalByPassContactorViewModel.ConnectionPointInput.Y),
                new Point(externalByPassContactorViewModel.ConnectionPointInput.X,
                    externalByPassContactorViewModel.ConnectionPointInput.Y + 10)));

            Connections.Add(new ConnectionViewModel(externalByPassContactorViewModel.ConnectionPointOutput,
                new Point(externalByPassContactorViewModel.ConnectionPointOutput.X,
                    externalByPassContactorViewModel.ConnectionPointOutput.Y + SldConstants.ConnectionLength)));
            Connections.Add(new ConnectionViewModel(
                new Point(m_SoftStarter.ConnectionPointOutput.X,
                    externalByPassContactorViewModel.ConnectionPointOutput.Y + SldConstants.ConnectionLength),
                new Point(externalByPassContactorViewModel.ConnectionPointOutput.X,
                    externalByPassContactorViewModel.ConnectionPointOutput.Y + SldConstants.ConnectionLength)));
        }

        /// <summary>
        ///     Creates and adds the cable inside the cabinet
        ///     based on the coordinates of the previous device
        /// </summary>
        /// <param name="cableWidth">constant width of cable</param>
        /// <param name="cableInsideCabinet">component to set its coordinates</param>
        private void AddCableInsideCabinet(double cableWidth, out SldViewModelBase cableInsideCabinet)
        {
            // Stored in the base field so AddLoadInsideDelta centers the zigzag cable with the
            // same width.
            m_CableWidth = cableWidth;
            var left = m_PreviousDevice.Left + m_PreviousDevice.Width / 2 - m_CableWidth / 2;
            // The top is ConnectionLength below the cursor's output, minus Const_Ten + Const_One.
            var top = m_PreviousDevice.ConnectionPointOutput.Y + SldConstants.ConnectionLength -
                      (Constants.Const_Ten + Constants.Const_One);

            // Inside delta this cable gets no cross-section; the inside cross-section appears on
            // the zigzag cable built in AddLoadInsideDelta instead.
            cableInsideCabinet = m_SldStrategyModel.CpdFeeder.SoftStarterConfig.IsSoftStarterInsideDelta
                ? m_SldComponentCreator.GetCable(left, top, null, m_ShowCableProperties, Poles.One)
                : m_SldComponentCreator.GetCable(left, top, m_SldStrategyModel.CrossSectionInside,
                    m_ShowCableProperties, Poles.One);

            cableInsideCabinet.AutomationIdProperties = SldConstants.AutoNameCableInsideProp;
            cableInsideCabinet.AutomationIdSymbol = SldConstants.AutoNameCableInsideSymbol;
            Connections.Add(new ConnectionViewModel(m_PreviousDevice.ConnectionPointOutput,
                cableInsideCabinet.ConnectionPointInput));
        }

        /// <summary>
        ///     Draw horizontal connection in case of inside delta cable exist before the contactor.
        /// </summary>
        private void HorizontalConnectionBeforeContactor(SldViewModelBase cableInsideCabinet2)
        {
            // The tie line's offset below m_Cable's output is 6 + 5. It grows by
            // AdditionalHeightForInsideDeltaConnection when a fuse holder order number exists and
            // does not start with "3KF" (ignoring case); with no number the offset keeps its base
            // value.
            var additionalHeightForInsideDeltaConnection = 5;
            var fuseHolderNumber = m_Feeder?.FuseDevice?.FuseHolderOrderNumber?.Substring(0, 3);
            if (fuseHolderNumber != null && !fuseHolderNumber.Equals("3KF", StringComparison.OrdinalIgnoreCase))
            {
                additionalHeightForInsideDeltaConnection += SldConstants.AdditionalHeightForInsideDeltaConnection;
            }

            // For example, with a "3KF" holder the line runs 6 + 5 = 11 below m_Cable's output,
            // goes across from that x to the zigzag cable's center, then drops to the zigzag
            // input.
            var inputPoint = new Point(m_Cable.ConnectionPointOutput.X,
                m_Cable.ConnectionPointOutput.Y + 6 + additionalHeightForInsideDeltaConnection);
            var outputPoint = new Point(cableInsideCabinet2.Left + SldConstants.CableWidth / 2,
                m_Cable.ConnectionPointOutput.Y + 6 + additionalHeightForInsideDeltaConnection);
            Connections.Add(new ConnectionViewModel(inputPoint, outputPoint));
            Connections.Add(new ConnectionViewModel(outputPoint, cableInsideCabinet2.ConnectionPointInput));
        }

        /// <summary>
        ///     Draw horizontal connection in case of inside delta cable exist after the contactor
        ///     either reverse starter or single contactor.
        /// </summary>
        private void HorizontalConnectionAfterContactor(SldViewModelBase cableInsideCabinet2)
        {
            // Without a contactor there is nothing to tie to, so no line is drawn.
            if (m_Contactor == null)
            {
                return;
            }

            // The tie line sits 1 above the device output in full-speed reverse mode and 10 above
            // it otherwise, plus a further Const_Three * Const_Two.
            var heigth = m_Feeder.AssociatedLoad.StsSimulationState.AdditionalFunctions.FullSpeedReverseMode
                ? 1
                : 10;

            // Uses the same device the cursor chose in AddContactor; its output point may already
            // have been moved by AddFailsafeContactorForVoltageAbove480.
            var device =
                IsFailsafeIsEnabledWithReversingForVoltageAbove480() ? m_FailsafeContactorForVoltageAbove480
                : m_Contactor;
            var inputPoint = new Point(device.ConnectionPointOutput.X,
                device.ConnectionPointOutput.Y - heigth - Constants.Const_Three * Constants.Const_Two);
            var outputPoint = new Point(cableInsideCabinet2.Left + SldConstants.CableWidth / 2,
                device.ConnectionPointOutput.Y - heigth - Constants.Const_Three * Constants.Const_Two);
            Connections.Add(new ConnectionViewModel(inputPoint, outputPoint));
            Connections.Add(new ConnectionViewModel(outputPoint, cableInsideCabinet2.ConnectionPointInput));
        }

        /// <summary>
        ///     Adds the warning message If the symmetrical short it is greater than setting device Ik Max.
        /// </summary>
        /// <param name="previousDevice">The previous device.</param>
        private void AddIkmaxWarning(SldViewModelBase previousDevice)
        {
            var infeed = m_CpdService.CpdDataProvider.GetInfeedSettings(m_Feeder);

            // The warning appears only when properties are shown.
            if (!m_ShowProperties)
            {
                return;
            }

            var loadFeederShortCircuitCurrentRating = m_Feeder.LoadFeederShortCircuitCurrentRating?.AsDouble();
            var ikMax = infeed?.IkMax?.AsDouble();

            // A missing value makes the nullable comparison false, so the method returns. A
            // warning needs both values and a rating strictly below IkMax: a rating of 50 with
            // IkMax 65 warns, while 65 with 65 does not.
            if (!(loadFeederShortCircuitCurrentRating < ikMax) || !loadFeederShortCircuitCurrentRating.HasValue ||
                !ikMax.HasValue)
            {
                return;
            }

            var warningMessage = m_CpdService?.TextProvider?.GetText("StsIkMaxWarning");
            // The x position is fixed at ReverseStarterWidth - FuseHeight; the y position follows
            // the given device's top.
            var left = SldConstants.ReverseStarterWidth - SldConstants.FuseHeight;
            var warning = new WarningViewModel(m_CpdService?.PopupService, m_IsFromReport,
                warningMessage,
                m_CpdService?.TextProvider.GetCurrentCultureText("Warning"))
            {
                Left = left,
                Top = previousDevice.Top
            };

            Components.Add(warning);
        }

        /// <summary>
        /// Builds the Ik lines shown with the load. The list is empty for a feeder that is not
        /// IFeederIec, when properties are hidden, or when there is no calculation result.
        /// </summary>
        private List<string> AddShortCircuitValuesToLoadProperties()
        {
            var loadProperties = new List<string>();
            var feeder = m_Feeder as IFeederIec;
            if (feeder == null)
            {
                return loadProperties;
            }

            var feederSettings = m_CpdService.CpdDataProvider?.GetCalculationResult(feeder);
            if (!m_ShowProperties || feederSettings == null)
            {
                return loadProperties;
            }

            var iKmin = TryGetValueOrNoValueText(feederSettings.Ikmin, Unit.Ampere);
            var iKmax = TryGetValueOrNoValueText(feederSettings.Ikmax, Unit.Ampere);
            // Both lines are added only when both values are non-null, so the list ends up with
            // zero or two entries.
            if (iKmin != null && iKmax != null)
            {
                // Ikmax is labeled Ik1max for OnePlusNeutral loads and Ik3max otherwise; Ikmin
                // always uses the Ik1min label, giving text such as "Ik1min = value".
                var motorType = m_Feeder.AssociatedLoad?.Pole == Poles.OnePlusNeutral
                    ? Strings.Ik1max
                    : Strings.Ik3max;
                loadProperties.Add(Strings.Ik1min + " = " + iKmin);
                loadProperties.Add(motorType + " = " + iKmax);
            }

            return loadProperties;
        }


        /// <summary>
        ///     Create and add the load symbol at the bottom of the diagram
        ///     because it is based on an additional contactor which may
        ///     or may not exist inside the cabinet
        /// </summary>
        public override void CreateLoadComponents(SldViewModelBase cableOutsideCabinet)
        {
            // A null soft starter configuration takes the plain load path.
            if (m_Feeder.SoftStarterConfig != null && m_Feeder.SoftStarterConfig.IsSoftStarterInsideDelta)
            {
                // Relies on m_CableInsideCabinet from AddCableInsideCabinet, so that method must
                // have run first.
                AddLoadInsideDelta(m_CableInsideCabinet, cableOutsideCabinet);
            }
            else
            {
                // The load symbol carries the Ik lines from AddShortCircuitValuesToLoadProperties;
                // the base AddLoad places it below the outside cable.
                m_Load = new LoadFactory(m_CpdService).GetLoadSymbol(m_ElectricalLoad,
                    AddShortCircuitValuesToLoadProperties());
                AddLoad(cableOutsideCabinet, m_Load);
            }
        }

        /// <summary>
        ///     Adds load with all load outside delta cables and also
        ///     a cable connection to the soft starter inside the delta
        /// </summary>
        private void AddLoadInsideDelta(SldViewModelBase cableInsideCabinet, SldViewModelBase cableOutsideCabinet)
        {
            // The zigzag column lies right of the soft starter, Const_Four soft starter widths
            // plus half a width from its left edge, shifted left by half of m_CableWidth so the
            // cable is centered there.
            var left = m_SoftStarter.Left + m_SoftStarter.Width * Constants.Const_Four +
                       m_SoftStarter.Width / Constants.Const_Two - m_CableWidth / Constants.Const_Two;
            var zigZagCable = m_SldStrategyModel.CrossSectionInside;
            var outsideCable = m_SldStrategyModel.CrossSectionOutside;
            // Null when the strategy model holds no cross-section for the part before the
            // contactor.
            var insideBeforeContactor =
                m_SldStrategyModel.CrossSectionInsideBeforeContactor?.AsString(
                    m_CpdService?.TextProvider?.GetCurrentCulture());

            //draw zigzag cable above soft starter inside cabinet,belongs to cross-section inside cabinet,if it has a deltaStarter
            //o already exist inside delta
            var zigZagCableInsideCabinet = m_SldComponentCreator.GetCable(left, cableInsideCabinet.Top, zigZagCable,
                m_ShowCableProperties, Poles.One);
            zigZagCableInsideCabinet.AutomationIdProperties = SldConstants.AutoNameCableInsideProp;
            zigZagCableInsideCabinet.AutomationIdSymbol = SldConstants.AutoNameCableInsideSymbol;

            Components.Add(zigZagCableInsideCabinet);

            //draw cable before contactors
            m_Cable = m_SldComponentCreator.GetCable(m_ShortCircuitProtectionDevice.ConnectionPointOutput.X -
                                                     SldConstants.CableWidth / Constants.Const_Two,
                m_ShortCircuitProtectionDevice.ConnectionPointOutput.Y, insideBeforeContactor, m_ShowCableProperties,
                Poles.One);
            // Must be set before either horizontal connection method runs, because
            // HorizontalConnectionBeforeContactor reads its output point.
            Components.Add(m_Cable);

            // The tie line starts below the contactor only when a line contactor is required and
            // either full-speed reverse mode is on or the line contactor is outside the delta and
            // exists. Every other case ties from m_Cable.
            if (m_Feeder.SoftStarterConfig.IsLineContactorRequired)
            {
                if (m_Feeder.AssociatedLoad.StsSimulationState.AdditionalFunctions.FullSpeedReverseMode ||
                    (!m_Feeder.SoftStarterConfig.IsLineContactorInsideDelta && m_Contactor != null))
                {
                    HorizontalConnectionAfterContactor(zigZagCableInsideCabinet);
                }
                else
                {
                    HorizontalConnectionBeforeContactor(zigZagCableInsideCabinet);
                }
            }
            else
            {
                HorizontalConnectionBeforeContactor(zigZagCableInsideCabinet);
            }

            //draw zigzag cable below softStarter outside cabinet ,belongs to cross-section outside cabinet,if it has a deltaStarter
            //o already exist outSide delta
            var zigZagCableOutsideCabinet = m_SldComponentCreator.GetCable(left, cableOutsideCabinet.Top, outsideCable,
                m_ShowCableProperties, Poles.One);
            zigZagCableOutsideCabinet.AutomationIdProperties = SldConstants.AutoNameCableOutsideProp;
            zigZagCableOutsideCabinet.AutomationIdSymbol = SldConstants.AutoNameCableOutsideSymbol;
            // Assigned through the type rather than an instance, this limits the outside-cabinet
            // text to the width left to the right of the outside zigzag cable.
            SeparationViewModel.TextOutsideCabinetMaxWidth = Width - zigZagCableOutsideCabinet.Left - zigZagCableOutsideCabinet.Width;

            Components.Add(zigZagCableOutsideCabinet);
            Connections.Add(new ConnectionViewModel(zigZagCableInsideCabinet.ConnectionPointOutput,
                zigZagCableOutsideCabinet.ConnectionPointInput));

            // The load is centered between the outputs of the outside cable and the zigzag cable,
            // and placed one CableHeight plus ConnectionLength below the outside cable's top.
            var left1 = (cableOutsideCabinet.ConnectionPointOutput.X +
                         zigZagCableOutsideCabinet.ConnectionPointOutput.X) / 2 - SldConstants.LoadWidth / 2;
            var top = cableOutsideCabinet.Top + SldConstants.CableHeight + SldConstants.ConnectionLength;
            var isSoftStarterInsideDelta = m_Feeder.SoftStarterConfig.IsSoftStarterInsideDelta;
            m_Load = new LoadFactory(m_CpdService).GetLoadSymbol(m_ElectricalLoad,
                AddShortCircuitValuesToLoadProperties(), isSoftStarterInsideDelta, left1, top);
            Components.Add(m_Load);
            // The load gets two feeds: the main outside cable goes to its input and the zigzag
            // cable goes to its second connection point.
            Connections.Add(new ConnectionViewModel(cableOutsideCabinet.ConnectionPointOutput, m_Load.ConnectionPointInput));
            Connections.Add(new ConnectionViewModel(zigZagCableOutsideCabinet.ConnectionPointOutput,
                m_SldComponentCreator.GetSecondConnectionPointForLoad(m_Load)));
        }


        /// <summary>
        ///     Check if Show semi conductor fuse in Sld
        /// </summary>
        /// <returns>true, when semi conductor fuse coordination type and semi conductor fuse isn't null or Show properties are false</returns>
        private bool CanShowSemiConductorFuse()
        {
            // With coordination type 2, the fuse symbol shows when a fuse device exists, or when
            // none exists and properties are hidden. Any other coordination type never shows it.
            return m_Feeder.CoordinationType == CpdCoordinationType.CoordType2 &&
                   (m_Feeder.SemiConductorFuseDevice == null && !m_ShowProperties ||
                    m_Feeder.SemiConductorFuseDevice != null);
        }


        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // These three view models are disposed before the base cleanup runs.
                m_Contactor?.Dispose();
                m_SoftStarter?.Dispose();
                m_SemiConductorFuse?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
