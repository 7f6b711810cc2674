/*
 * Backs the install, motor and gearbox selection for one axis. It reads the axis's portfolio
 * settings into ResultPortfolioState, runs a state machine that avoids dead ends to work out
 * EnabledTiles, and writes selections back through the transform controller. Initialize registers
 * with the change observer and loads the tile state and DC link voltage, and Deinitialize
 * unregisters. Notify turns observed notification codes into refreshes that raise
 * TileStatesChanged or ControllerVoltageChange. CallStateMachine compares the stored settings with
 * the view model's selection and saves a change only when they differ.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Axis.UI.Backend.StateMachineBackend;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.PortfolioStateMachine;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.DomainServices.StateMachine;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Portfolio;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;

namespace Desktop.Axis.UI.Backend.PortfolioControllers
{
    public sealed class InstallMotorGearboxController : IInstallMotorGearboxController, IChangeNotifiable
    {
        /// <summary>
        /// These codes are handed to the observer on Register. 20102, 20104 and 20105 refresh the
        /// tile state, 20115 refreshes the voltage, and 20999 and 20998 mark undo or redo.
        /// </summary>
        private readonly HashSet<int> _portfolioNotifications = new HashSet<int>() { 20102, //MotorGearboxOrFeedMounting
            20104, //AxisDriveType
            20105, //MotorSolution
            20115, //DCLinkVoltage
            20999, //inUndo
            20998 //inRedo
        };
        private readonly IAxis _axis;
        private readonly IAxisTransformController _transformController;
        private readonly IPortfolioSettings _portfolio;
        private readonly IStateMachineViewModel _installMotorGearboxViewModel;
        private readonly IChangeObserver _changeObserver;
        private readonly Shared.Axis.DomainServices.StateMachine.StateMachine _stateMachine;

        /// <summary>
        /// Set only in OnAdapterVoltageChange, so it stays 0 until Initialize runs.
        /// </summary>
        public double CalculatedDcLinkVoltage { get; private set; }
        public ResultPortfolioState ResultPortfolioState { get; private set; }
        public InstallationPossibleValues InstallationPossibleValues { get; }
        public EnabledTiles EnabledTiles { get; private set; }
        /// <summary>
        /// True only when the axis kind is coupled single or multi and its frequency converter has
        /// a CUA configured. A missing converter counts as false.
        /// </summary>
        public bool IsCuaUnderMultiAxisInfoVisible => IsUnderMultiAxis() && IsCuaAxis();

        public InstallMotorGearboxController(IAxis axis, IAxisTransformController transformController, IFeatureToggleState featureToggleState, IStateMachineViewModel installMotorGearboxViewModel, IChangeObserver changeObserver)
        {
            _axis = axis;
            _installMotorGearboxViewModel = installMotorGearboxViewModel;
            _portfolio = axis?.GetPortfolioSettings();
            _transformController = transformController;
            _changeObserver = changeObserver;
            // Each controller builds its own state machine, configured by the feature toggles.
            _stateMachine = new Shared.Axis.DomainServices.StateMachine.StateMachine(featureToggleState);

            InstallationPossibleValues = new InstallationPossibleValues();
            EnabledTiles = new EnabledTiles();
        }

        /// <summary>
        /// Will be called during initial load
        /// </summary>
        public event EventHandler ControllerVoltageChange;

        /// <summary>
        /// Raised after ResultPortfolioState has been re-read from the portfolio, and after
        /// EnabledTiles when the state machine ran first.
        /// </summary>
        public event EventHandler TileStatesChanged;

        /// <summary>
        /// The mode is applied as a transform across the axis's scope and saved at once.
        /// </summary>
        public void SaveAlmRegulationMode(AlmRegulationMode regulation)
        {
            var transform = new ChangeAlmRegulationMode(regulation);
            _transformController.TransformAllInScope(_axis.Id, transform).Save();
        }

        public AlmRegulationMode GetAlmRegulationMode()
        {
            return _portfolio.GetAlmRegulationMode();
        }

        /// <summary>
        /// Unregisters under the same AxisId that Initialize registered with.
        /// </summary>
        public void Deinitialize()
        {
            _changeObserver.UnRegister(this, _portfolio.AxisId);
        }

        /// <summary>
        /// Registering first lets later changes reach Notify. It then loads the stored state
        /// without running the state machine and reads the voltage, raising both events.
        /// </summary>
        public void Initialize()
        {
            _changeObserver.Register(this, _portfolio.AxisId, _portfolioNotifications);
            OnInstallGearOrMororChange(false);
            OnAdapterVoltageChange();
        }

        /// <summary>
        /// The two checks are independent, so a batch holding a tile code and 20115 raises both
        /// events, tile state first.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            if (IsGearOrMotorChanged(notifications))
            {
                OnInstallGearOrMororChange(IsUndoOrRedo(notifications));
            }

            if (notifications.ContainsAnyNotifications(20115))
            {
                OnAdapterVoltageChange();
            }
        }

        /// <summary>
        /// Undo and redo codes only choose whether the state machine re-runs. They never trigger a
        /// refresh alone, because IsGearOrMotorChanged ignores them.
        /// </summary>
        private static bool IsUndoOrRedo(IReadOnlySet<OccurredNotifications> notifications) =>
            notifications.ContainsAnyNotifications(20999, 20998);

        private static bool IsGearOrMotorChanged(IReadOnlySet<OccurredNotifications> notifications) =>
            notifications.ContainsAnyNotifications(20104, 20102, 20105);

        /// <summary>
        /// On an ordinary change EnabledTiles is kept and only the result state is re-read. After
        /// undo or redo the state machine first recomputes EnabledTiles from the restored settings.
        /// </summary>
        private void OnInstallGearOrMororChange(bool isUndoOrRedo)
        {
            if (isUndoOrRedo)
            {
                RunStateMachineBasedOnProjectSettings();
            }
            ResultPortfolioState = ResultstateFromProject();
            TileStatesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A snapshot of the six settings stored in the portfolio, not of the view model's
        /// selection.
        /// </summary>
        private ResultPortfolioState ResultstateFromProject()
        {
            return new ResultPortfolioState()
            {
                Installation = _portfolio.GetPortfolioInstallation(),
                AxisDriveType = _portfolio.GetAxisDriveType(),
                Gearbox = _portfolio.GetGearBoxForPortfolio(),
                MotorSolution = _portfolio.GetMotorSolution(),
                Mounting = _portfolio.GetPortfolioFcMounting(),
                LineModule = _portfolio.GetPortfolioLineModule()
            };
        }

        private void RunStateMachineBasedOnProjectSettings()
        {
            // Runs from the fixed initial call state to the stored settings, so the tiles match
            // what is already saved. Only EnabledTiles is taken from the result, and nothing is
            // saved.
            var initialState = State.InitialCallState;
            var currentState = StateFactory.CreateStateFromPortfolioSettings(_portfolio.GetPortfolioInstallation(),
                _portfolio.GetPortfolioFcMounting(),
                _portfolio.GetAxisDriveType(),
                _portfolio.GetMotorSolution(),
                _portfolio.GetGearBoxForPortfolio(),
                _portfolio.GetPortfolioLineModule());

            var state = _stateMachine.AvoidDeadEnds(initialState,
                currentState,
                _installMotorGearboxViewModel.GetEnabledTiles(),
                GetAxisModifiers());

            EnabledTiles = state.EnabledTiles;
        }

        private void OnAdapterVoltageChange()
        {
            CalculatedDcLinkVoltage = _portfolio.GetCalculatedDcLinkVoltage();
            ControllerVoltageChange?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Used by CallStateMachine when the selection matches the stored settings. It recomputes
        /// the tiles, refreshes the result state and raises TileStatesChanged.
        /// </summary>
        public void CallInitialStateMachine()
        {
            RunStateMachineBasedOnProjectSettings();
            ResultPortfolioState = ResultstateFromProject();
            TileStatesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Pairs the stored settings, used as the start, with the view model's selection, used as
        /// the requested state.
        /// </summary>
        private (State initialState, State currentState) GetStateTransition()
        {
            var initialState = StateFactory.CreateStateFromPortfolioSettings(_portfolio.GetPortfolioInstallation(),
                _portfolio.GetPortfolioFcMounting(),
                _portfolio.GetAxisDriveType(),
                _portfolio.GetMotorSolution(),
                _portfolio.GetGearBoxForPortfolio(),
                _portfolio.GetPortfolioLineModule());

            var currentState = _installMotorGearboxViewModel.ToStateMachineState();
            return (initialState, currentState);
        }

        /// <summary>
        /// Example: if the user's selection equals the stored one, nothing is written and the tiles
        /// are recomputed. Otherwise the state machine moves from stored to requested, and the
        /// result is saved as a ChangeInstallationMotorGearbox transform. On that path EnabledTiles
        /// is updated, while ResultPortfolioState and TileStatesChanged are not.
        /// </summary>
        public void CallStateMachine()
        {
            var (initialState, currentState) = GetStateTransition();

            var enabledTiles = _installMotorGearboxViewModel.GetEnabledTiles();

            if (initialState == currentState)
            {
                CallInitialStateMachine();
            }
            else
            {
                var resultState = _stateMachine.AvoidDeadEnds(initialState, currentState, enabledTiles, GetAxisModifiers());

                // The line module comes from the view model and not from the state machine result.
                var resultPortfolioState = ResultPortfolioStateFactory.CreateFromResultState(
                    resultState,
                    _installMotorGearboxViewModel.GetLineModule());

                EnabledTiles = resultState.EnabledTiles;

                var changeInstallationMotorGearbox =
                    new ChangeInstallationMotorGearbox(
                        resultPortfolioState.AxisDriveType,
                        resultPortfolioState.LineModule,
                        resultPortfolioState.Installation,
                        resultPortfolioState.Mounting,
                        resultPortfolioState.MotorSolution,
                        resultPortfolioState.Gearbox.CloneSafe()
                    );

                // Applies the combined change across the axis's scope and saves it in one step.
                _transformController.TransformAllInScope(_axis.Id, changeInstallationMotorGearbox).Save();
            }
        }

        private bool IsUnderMultiAxis()
        {
            return _axis.GetAxisKind().IsCoupledSingleOrMulti();
        }

        private bool IsCuaAxis()
        {
            return _axis.GetFrequencyConverter()?.HasCuaConfigured() ?? false;
        }

        /// <summary>
        /// Built again on each call, so the modifiers follow the axis's current kind and converter.
        /// </summary>
        private AxisModifiers GetAxisModifiers()
        {
            return new AxisModifiers()
            {
                IsUnderMultiAxis = IsUnderMultiAxis(),
                IsCuaAxis = IsCuaAxis()
            };
        }
    }
}
