/*
 * Validates the motor module of one axis on top of the shared converter strategy base. Beyond what
 * the base observes, it watches the axis for control unit assignment and the assigned control unit
 * for any change. Whenever the assignment changes, it moves the control unit subscription to the
 * new unit. Input combines the motor module calculation input for the axis with its group drive
 * selection, and calculation is needed only while the axis has a motor module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.Infrastructure.Broker.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.VS_ValidateMotorModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Broker.MotorModule.ValidateMotorModule
{
    /// <summary>
    /// Broker to Compute a MotorModule
    /// </summary>
    public class ValidateMotorModuleBrokerStrategy : BaseValidateConverterBrokerStrategy<ValidateMotorModuleInput, ValidateMotorModuleResult>
    {
        /// <summary>
        /// Registered on the axis id; a hit moves the control unit subscription.
        /// </summary>
        private readonly HashSet<int> _cuAssignmentNotifications = [(int)NotificationIds.AxisCuAssigned];
        /// <summary>
        /// Registered on the id of the assigned control unit, which is kept in _cuId so the
        /// subscription can be removed later.
        /// </summary>
        private readonly HashSet<int> _cuNotifications = [(int)NotificationIds.CuAllChanged];

        private readonly IMotorModuleInputFactory _motorModuleInputFactory;
        private string _cuId;

        public ValidateMotorModuleBrokerStrategy(IChangeObserver changeObserver,
            IAxis axis,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IMotorModuleInputFactory motorModuleInputFactory) :
            base(changeObserver, axis, configInputBuilderFactory)
        {
            _motorModuleInputFactory = motorModuleInputFactory;
        }

        /// <summary>
        /// Motor creation or removal is what this subclass reports to the base as converter
        /// creation or removal.
        /// </summary>
        protected override HashSet<int> ConverterCreatedOrRemovedNotifications => [(int)NotificationIds.MotorCreatedOrRemoved];

        /// <summary>
        /// Base registrations come first, then the axis assignment watch, then the control unit if
        /// the axis already has one.
        /// </summary>
        public override void RegisterForEvents()
        {
            base.RegisterForEvents();
            ChangeObserver.Register(this, Axis.Id, _cuAssignmentNotifications);
            RegisterControlUnitNotifications(Axis.GetAssignedControlUnitId());
        }

        public override bool IsCalculationNecessary()
        {
            return Converter != null;
        }

        public override ValidateMotorModuleInput GetInputData()
        {
            // The order number is null when no motor module exists and is passed on as such.
            var selectedBaseTypeOrderNumber = Converter?.GetSelectedBaseTypeOrderNumber();
            var motorModuleCalculationsInput = _motorModuleInputFactory
                .CreateMotorModuleCalculationsInput(Axis.Id, selectedBaseTypeOrderNumber, true);
            var isGroupDriveSupported = Axis.GetLoadDistributionSettings()
                .GetGroupDriveSelection();

            return new ValidateMotorModuleInput(motorModuleCalculationsInput, isGroupDriveSupported);
        }

        protected override Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IConverter GetConverterFromAxis() => Axis.GetMotorModule();

        public override void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            //The event CuAssigned needs to be handled separately, because it occurrs after converter creation (and changed in control unit).
            //Therefore, the changes in Validation State are skipped in CheckAxisExistance().
            //If this code is moved to SetNotifyToMotorModule(), some changes in motor module states might be lost, when changes are registered
            //in the control unit (e.g. SelectMotor from CUValidation.)
            //This would lead to missing highlighting of CuAssigned (in SiView or Infoview)
            HandleCuAssignmentChanges(notifications);
            base.Notify(notifications);
        }

        private void HandleCuAssignmentChanges(IEnumerable<OccurredNotifications> notifications)
        {
            var notification = notifications.FirstOrDefault(x => x.ObjectId == Axis.Id);

            // Returns unless this axis's own entry carries AxisCuAssigned; notifications for other
            // objects are ignored.
            if (notification == null || !notification.GetNotificationIds().Intersect(_cuAssignmentNotifications).Any())
                return;

            // The old control unit subscription is removed before subscribing to the newly
            // assigned one, so at most one control unit is watched.
            UnRegisterControlUnitNotifications();
            RegisterControlUnitNotifications(Axis.GetAssignedControlUnitId());
        }

        private void RegisterControlUnitNotifications(string cuId)
        {
            // A null or blank id means no control unit is assigned; nothing is registered and
            // _cuId keeps its value, which is null after an unregister.
            if (string.IsNullOrWhiteSpace(cuId))
                return;

            _cuId = cuId;
            ChangeObserver.Register(this, cuId, _cuNotifications);
        }

        private void UnRegisterControlUnitNotifications()
        {
            // Nothing to remove when no control unit was recorded.
            if (string.IsNullOrWhiteSpace(_cuId))
                return;

            ChangeObserver.UnRegister(this, _cuId);
            _cuId = null;
        }
    }
}
