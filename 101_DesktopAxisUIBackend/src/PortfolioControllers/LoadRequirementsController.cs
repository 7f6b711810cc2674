/*
 * Computes the required-load figures for one axis (maximum speed, maximum workload at that speed,
 * effective power and maximum power), plus the unit groups and text id used to display them.
 * Values come first from the load-cycle result held by a per-axis strategy that a controller state
 * machine drives; if there is none, they come from the load group's validated load characteristic.
 * Change-observer notifications and the strategy's ResultChanged event both lead to HandleChange,
 * which recomputes the figures and raises LoadRequirementsChanged. Initialize sets up these
 * subscriptions and Deinitialize removes them.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend.Controller;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Shared.Load.DomainServices.LoadCharacteristic;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Axis.UI.Backend.PortfolioControllers
{
    public sealed class LoadRequirementsController : ILoadRequirementsController, IChangeNotifiable
    {
        private readonly IAxis _axis;
        /// <summary>
        /// Read again on every registration and cleared on unregistration; it supplies the id for
        /// the load-group subscription.
        /// </summary>
        private IReadOnlyLoad4Dimensioning? _load;
        private readonly IChangeObserver _changeObserver;
        private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;

        private readonly ControllerStateMachine<IServiceBase<CreateLoadCycle4DimensioningInput,
            CreateLoadCycle4DimensioningResult>, CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult>
            _createLoadCycleStateMachine;
        private readonly ICreateLoadCycle4DimensioningControllerStrategy _createLoadCycleStateControllerStrategy;

        public double? MaxSpeed { get; private set; }
        public double? MaxWorkloadAtSpeed { get; private set; }
        public UnitId MaxSpeedUnitId { get; private set; }
        public UnitGroupId MaxSpeedUnitGroupId { get; private set; }
        public UnitGroupId MaxWorkloadAtSpeedUnitGroupId { get; private set; }
        public double? EffectivePower { get; private set; }
        public double? MaximumPower { get; private set; }
        public bool Visible { get; private set;}
        public bool InfoIconVisible { get; private set;}

        public string MaxWorkloadAtSpeedTextId { get; private set; }

        /// <summary>
        /// A change in load-cycle availability on the axis makes Notify rebuild all subscriptions,
        /// because the load or its type may have changed.
        /// </summary>
        private readonly HashSet<int> _axisNotifications = new HashSet<int>
            { NotificationIds.LOAD_GROUP_LOAD_CYCLE_AVAILABILITY_CHANGED };

        /// <summary>
        /// Subscribed on the load only when its load group has the load-characteristics load type.
        /// </summary>
        private readonly HashSet<int> _loadGroupNotifications = new HashSet<int>
            { NotificationIds.LOAD_CYCLE_PARAMETER_CHANGED };

        public event EventHandler? LoadRequirementsChanged;

        public LoadRequirementsController(IAxis axis, IChangeObserver changeObserver, IMechanicalSystemDataFactory mechanicalSystemDataFactory,
            IServiceBase<CreateLoadCycle4DimensioningInput,
                CreateLoadCycle4DimensioningResult> createLoadCycleService,
            ICreateLoadCycle4DimensioningControllerStrategyFactory createLoadCycleStateControllerStrategyFactory,
            ISizerLogger logger)
        {
            _axis = axis;
            _load = axis.GetLoadAdapter().Load4Dimensioning;
            _changeObserver = changeObserver;
            _mechanicalSystemDataFactory = mechanicalSystemDataFactory;

            // The same strategy instance goes to the state machine and is read in Update, so the
            // figures always reflect the result that machine produced.
            _createLoadCycleStateControllerStrategy = createLoadCycleStateControllerStrategyFactory.Create(axis);
            _createLoadCycleStateMachine =
                new ControllerStateMachine<IServiceBase<CreateLoadCycle4DimensioningInput,
                    CreateLoadCycle4DimensioningResult>, CreateLoadCycle4DimensioningInput,
                    CreateLoadCycle4DimensioningResult>(createLoadCycleService, _createLoadCycleStateControllerStrategy, logger);
        }

        public void Initialize()
        {
            RegisterLoad();
            _createLoadCycleStateMachine.Initialize();

            _createLoadCycleStateControllerStrategy.ResultChanged += OnResultChanged;
            // Computes values and notifies listeners right away, so the properties are filled
            // before the first change arrives.
            HandleChange();
        }

        public void Deinitialize()
        {
            UnregisterLoad();
            _createLoadCycleStateControllerStrategy.ResultChanged -= OnResultChanged;

            _createLoadCycleStateMachine.Deinitialize();
        }

        private void RegisterLoad()
        {
            // The axis subscription is made even when there is no load, so that a later
            // availability change can still trigger registration of the load.
            _changeObserver.Register(this, _axis.Id, _axisNotifications);
            _load = _axis.GetLoadAdapter().Load4Dimensioning;
            if (_load == null)
                return;

            var hasLoadCharacteristicsLoadType =
                _axis.GetLoadAdapter().GetLoadGroup()?.HasLoadCharacteristicsLoadType() ?? false;

            if (hasLoadCharacteristicsLoadType)
            {
                _changeObserver.Register(this, _load.Id, _loadGroupNotifications);
            }
        }

        private void UnregisterLoad()
        {
            // Drops both the axis and load subscriptions; RegisterLoad adds back the ones that
            // still apply.
            _changeObserver.UnRegisterAll(this);
            _load = null;
        }

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Only axis-level notifications rebuild subscriptions, but every notification leads to
            // a recomputation.
            if (notifications.ContainsAnyNotifications(_axisNotifications))
            {
                UnregisterLoad();
                RegisterLoad();
            }
            HandleChange();
        }

        private void OnResultChanged(object? sender, EventArgs e)
        {
            HandleChange();
        }

        private void HandleChange()
        {
            Update();

            LoadRequirementsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Update()
        {
            // Any missing link in the chain yields null, which sends Update to the fallback
            // branch.
            var loadCycle = _createLoadCycleStateControllerStrategy?.Result?.LoadCycle4Dimensioning;
            var electricalBrakingTorque = _createLoadCycleStateControllerStrategy?.Result?.ElectricalBrakingTorque;
            var maxValues = loadCycle?.LoadCycle4MaxValues;

            var loadCharacteristicData = _axis.GetLoadAdapter().GetLoadGroup()?.GetValidateLoadCharacteristicsResult()?.LoadCharacteristic;
            // Built on every call but only used when no load cycle with max values is available.
            var loadCharacteristicMaxValues = LoadCharacteristicMaxValues.CreateFromLoadCharacteristicData(loadCharacteristicData);

            // The load cycle takes priority: when it and a load characteristic both exist, the
            // cycle's values are shown.
            if (loadCycle != null && maxValues != null)
            {
                MaximumPower = maxValues.MaximumPower;
                EffectivePower = loadCycle.EffectivePower;
                MaxSpeed = maxValues.AbsMaxSpeedPoint.WorkSpeed;
                MaxWorkloadAtSpeed = maxValues.AbsMaxTorquePoint.WorkLoad;
                Visible = true;
            }
            else if (loadCharacteristicData != null && loadCharacteristicMaxValues != null)
            {
                MaximumPower = loadCharacteristicMaxValues.MaximumPower;
                // A load characteristic has no effective power, so any value from an earlier load
                // cycle is cleared.
                EffectivePower = null;
                MaxSpeed = loadCharacteristicMaxValues.AbsMaxSpeedPoint.Speed;
                MaxWorkloadAtSpeed = loadCharacteristicMaxValues.AbsMaxTorquePoint.Torque;
                Visible = true;
            }
            else
            {
                // Only visibility changes here; the numeric properties keep their earlier values.
                Visible = false;
            }

            // Braking torque can raise the displayed workload: a workload of 120 with a braking
            // torque of 150 gives 150, while 200 with 150 stays 200.
            if (MaxWorkloadAtSpeed.HasValue && electricalBrakingTorque.HasValue)
                MaxWorkloadAtSpeed = Math.Max(MaxWorkloadAtSpeed.Value, electricalBrakingTorque.Value);

            var modelType = _mechanicalSystemDataFactory.GetMechanicalSystemModelType(_axis.Id);
            // The info icon shows for every model type except LinearModel, including when the type
            // is null.
            InfoIconVisible = modelType != ModelType.LinearModel;

            // Units are set even when nothing is visible, so they always match the current model
            // type.
            SetUnits(modelType);
        }

        /// <summary>
        /// Linear-model axes move linearly, so they show speed as a speed ratio and the load as a
        /// force. Every other type, and null, falls back to rotary speed and torque.
        /// </summary>
        private void SetUnits(ModelType? modelType)
        {
            if (modelType == ModelType.LinearModel)
            {
                MaxSpeedUnitId = UnitId.MEA_SPEED_RATIO_UNIT;
                MaxSpeedUnitGroupId = UnitGroupId.SPEED_RATIO;
                MaxWorkloadAtSpeedUnitGroupId = UnitGroupId.FORCE;
                MaxWorkloadAtSpeedTextId = "ID_RequiredMaximumForce";
                return;
            }

            MaxSpeedUnitId = UnitId.MEA_SPEED;
            MaxSpeedUnitGroupId = UnitGroupId.SPEED;
            MaxWorkloadAtSpeedUnitGroupId = UnitGroupId.TORQUE;
            MaxWorkloadAtSpeedTextId = "ID_RequiredMaximumTorque";
        }

        /// <summary>
        /// Explicit interface member that returns the runtime type of this controller.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
