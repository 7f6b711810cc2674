/*
 * Supplies a line module validation state machine with its input and stores the outcome back on
 * the DC link's line module. Through the change observer it watches two sources. On the DC link it
 * watches converter, base type, bay size, voltage and capacitance changes. On the first line
 * module of that DC link it watches configuration, bus length and parallel connection changes. Any
 * notification raises InputChanged. When the DC link reports a converter created or deleted, the
 * line module subscription moves to whichever line module is now first, or is dropped if there is
 * none.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.VS_ValidateLineModule;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Broker.LineModule.ValidateLineModule
{
    public class ValidateLineModuleBrokerStrategy : IBrokerStrategy<ValidateLineModuleInput, ValidateLineModuleResult>, IChangeNotifiable
    {
        private readonly IChangeObserver _changeObserver;
        private readonly IDCLink _dcLink;
        private readonly IProject _project;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly ISizerGlobalization _globalization;
        private readonly IDCLinkForLineModuleFactory _dcLinkForLineModuleFactory;
        private readonly ICableDataForLineModuleFactory _cableDataForLineModuleFactory;
        private readonly ILineModuleConfigInputBuilderFactory _lineModuleConfigInputBuilderFactory;

        /// <summary>
        /// Ids registered against the DC link id; DCLinkConverterCreatedOrDeleted also triggers
        /// rebinding of the line module in HandleCreationOrRemoval.
        /// </summary>
        private readonly HashSet<int> _dcLinkNotifications = [
            (int)NotificationIds.DCLinkConverterCreatedOrDeleted,//Converter creation/deletion
            (int)NotificationIds.DCLinkSelectedBaseTypeChanged,//Base type changed
            (int)NotificationIds.DCLinkBaseTypeBaySize,//Baysize base type changes
            (int)NotificationIds.DCLinkNetworkVoltageChanged, //NetworkVoltage changed
            (int)NotificationIds.DCLinkTcapManuallyChanged //TotalCapacitance manually changed
        ];

        /// <summary>
        /// Ids registered against the current line module id, replaced whenever the line module is
        /// rebound.
        /// </summary>
        private readonly HashSet<int> _lineModuleNotifications = [
            (int)NotificationIds.ConverterCfgChanged, //configuration changed
            (int)NotificationIds.DCBusLengthChanged, //DCBusLength changed
            (int)NotificationIds.NrOfParallelConnectionsChanged //Nr of parallel connections changed
        ];
        private readonly IMotorModuleDataForLineModuleCombiFactory _motorModuleDataForLineModuleCombiFactory;
        /// <summary>
        /// Line module currently observed; null until the DC link has one, and reset to null when
        /// its subscription is removed.
        /// </summary>
        private ILineModule _lineModule;


        public ValidateLineModuleBrokerStrategy(IChangeObserver changeObserver,
            IDCLink dcLink,
            IProject project,
            ILineModuleDataFactory lineModuleDataFactory,
            IDCLinkForLineModuleFactory dcLinkForLineModuleFactory,
            ICableDataForLineModuleFactory cableDataForLineModuleFactory,
            ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory,
            IMotorModuleDataForLineModuleCombiFactory motorModuleDataForLineModuleCombiFactory,
            ISizerGlobalization globalization)
        {
            _changeObserver = changeObserver;
            _dcLink = dcLink;
            _project = project;
            _lineModuleDataFactory = lineModuleDataFactory;
            _dcLinkForLineModuleFactory = dcLinkForLineModuleFactory;
            _cableDataForLineModuleFactory = cableDataForLineModuleFactory;
            _lineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;
            _motorModuleDataForLineModuleCombiFactory = motorModuleDataForLineModuleCombiFactory;
            _globalization = globalization;
        }

        public event EventHandler InputChanged;

        /// <summary>
        /// The DC link subscription comes first; the line module part is skipped when the DC link
        /// has no line modules yet, which leaves _lineModule null.
        /// </summary>
        public void RegisterForEvents()
        {
            _changeObserver.Register(this, _dcLink.Id, _dcLinkNotifications);
            RegisterLineModuleNotifications(_dcLink.GetLineModules().FirstOrDefault());
        }

        public void UnregisterFromEvents()
        {
            // One call removes both the DC link and the line module subscriptions held by this
            // strategy.
            _changeObserver.UnRegisterAll(this);
        }

        /// <summary>
        /// True only when a line module is tracked and the DC link still confirms it exists by its
        /// id.
        /// </summary>
        public bool IsCalculationNecessary()
        {
            return _lineModule != null && _dcLink.CheckLineModuleDeviceExistence(_lineModule?.Id);
        }

        /// <summary>
        /// Gathers every piece the validation needs: the order number, line module data, a config
        /// input builder for the current culture, and the DC link data with its assigned axis ids.
        /// It adds cable and motor module data for those axes and the parallel connection count,
        /// which falls back to 0 without a line module.
        /// </summary>
        public ValidateLineModuleInput GetInputData()
        {
            string selectedConverterOrderNumber = _lineModule.GetSelectedBaseTypeOrderNumber();
            ILineModuleData lineModuleData = _lineModuleDataFactory.GetLineModuleData();
            CultureInfo cultureInfo = _globalization.GetCurrentCulture();
            IConfigInputBuilder lineModuleConfigInputBuilder = null;
            if (_lineModule != null)
            {
                lineModuleConfigInputBuilder = _lineModuleConfigInputBuilderFactory.GetLineModuleInputBuilder(_lineModule.Id, null, cultureInfo);
            }
            DcLinkDataInput dcLinkForLineModuleData = _dcLinkForLineModuleFactory?.GetDcLinkDataInput(_dcLink.Id);
            // axisIds stays null if the DC link data is missing; the same array feeds both the
            // cable and the motor module factories, so both describe the same axes.
            var axisIds = dcLinkForLineModuleData?.AssignedAxisIds.ToArray();
            var assignedAxes = _lineModule?.GetAssignedAxes();
            ICableDataForLineModule cableDataForLineModule = _cableDataForLineModuleFactory?.
                GetCableDataProviderForLineModule(axisIds);
            IMotorModuleDataForLineModuleCombi moData = _motorModuleDataForLineModuleCombiFactory.
                GetMoMoDataForLineModuleCombi(axisIds, assignedAxes);

            return new ValidateLineModuleInput(selectedConverterOrderNumber, lineModuleData,
                lineModuleConfigInputBuilder, dcLinkForLineModuleData, cableDataForLineModule,
                assignedAxes, moData,
                _lineModule?.GetNumberOfParallelConnections() ?? 0);
        }

        public ValidationState GetStateOfInputs()
        {
            // Power suitability is checked first and returned as soon as it is not Valid; only a
            // Valid result lets the total capacitance state decide.
            var validationState = _dcLink.GetValidationStateForDcLinkPowerSuitability();
            if (validationState != ValidationState.Valid)
                return validationState;

            validationState = _dcLink.GetValidationStateForTotalCapacitanceCalculation();
            return validationState;
        }

        /// <summary>
        /// State, result and deletion are written to the tracked line module only; with none
        /// tracked these calls do nothing.
        /// </summary>
        public void SetValidationState(ValidationState validationState)
        {
            _lineModule?.SetValidationState(validationState);
        }

        public void SetValidationResult(ValidateLineModuleResult result)
        {
            _lineModule?.SetValidationResult(result);
        }

        public void DeleteValidationResult()
        {
            _lineModule?.DeleteValidationResult();
        }

        [Obsolete("This method has no use case")]
        public void DeleteValidationState()
        { }

        /// <summary>
        /// Rebinding runs before InputChanged is raised, so handlers that read input see the
        /// current line module; the event fires for every notification set, relevant or not.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            HandleCreationOrRemoval(notifications);

            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        private void HandleCreationOrRemoval(IEnumerable<OccurredNotifications> notifications)
        {
            // Only the entry for this DC link matters; notifications about the line module itself
            // pass through without rebinding.
            OccurredNotifications notification = notifications.FirstOrDefault(x => x.ObjectId == _dcLink.Id);

            if (notification == null)
                return;

            if (!notification.GetNotificationIds().Contains((int)NotificationIds.DCLinkConverterCreatedOrDeleted))
                return;

            // Drops only the old line module subscription and keeps the DC link one, then binds to
            // the first line module present now.
            UnRegisterFromLineModuleEvents();
            RegisterLineModuleNotifications(_dcLink.GetLineModules().FirstOrDefault());
        }

        private void RegisterLineModuleNotifications(ILineModule lineModule)
        {
            if (lineModule == null)
                return;

            _lineModule = lineModule;
            _changeObserver.Register(this, _lineModule.Id, _lineModuleNotifications);
        }

        private void UnRegisterFromLineModuleEvents()
        {
            if (_lineModule == null)
                return;

            _changeObserver.UnRegister(this, _lineModule.Id);
            _lineModule = null;
        }

        /// <summary>
        /// Explicit interface member returning the runtime type via object.GetType.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
