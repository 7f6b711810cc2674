/*
 * Maintains one line module validation per DC link in the project. For each DC link it builds a
 * ValidateLineModuleBrokerStrategy from the injected factories and globalization service, then
 * wraps it with the single validation service in a BrokerStateMachine. The broker itself listens
 * only at project-group level for DC links being created or removed and forwards those existence
 * changes to OnSizerDeviceCreatedOrRemoved. Finer-grained changes on a DC link or its line module
 * are watched by each strategy.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Converter.ApplicationServices.LineModule.VS_ValidateLineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.Infrastructure.Broker.LineModule.ValidateLineModule
{
    /// <summary>
    /// Broker to Compute a LineModule
    /// </summary>
    public class ValidateLineModuleBroker :
        GenericBrokerBase<IDCLink>,
        IValidateLineModuleBroker, IChangeNotifiable
    {
        /// <summary>
        /// Of these collaborators, only the change observer and the validation service are used by
        /// the broker directly; the factories and globalization service are only passed on to every
        /// strategy it creates.
        /// </summary>
        private readonly IChangeObserver _changeObserver;
        private readonly IVS_ValidateLineModule _validationService;
        private readonly ILineModuleDataFactory _lineModuleDataFactory;
        private readonly IDCLinkForLineModuleFactory _dcLinkForLineModuleFactory;
        private readonly ICableDataForLineModuleFactory _cableDataForLineModuleFactory;
        private readonly ILineModuleConfigInputBuilderFactory _lineModuleConfigInputBuilderFactory;
        private readonly IMotorModuleDataForLineModuleCombiFactory _motorModuleDataForLineModuleCombiFactory;
        private readonly ISizerGlobalization _globalization;

        public ValidateLineModuleBroker(IChangeObserver changeObserver,
            IVS_ValidateLineModule validationService,
            IProject project,
            ILineModuleDataFactory lineModuleDataFactory,
            IDCLinkForLineModuleFactory dcLinkForLineModuleFactory,
            ICableDataForLineModuleFactory cableDataForLineModuleFactory,
            ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory,
            IMotorModuleDataForLineModuleCombiFactory motorModuleDataForLineModuleCombiFactory,
            ISizerGlobalization globalization,
            ISizerLogging logging) : base(project, logging)
        {
            _changeObserver = changeObserver;
            _validationService = validationService;
            _lineModuleDataFactory = lineModuleDataFactory;
            _dcLinkForLineModuleFactory = dcLinkForLineModuleFactory;
            _cableDataForLineModuleFactory = cableDataForLineModuleFactory;
            _lineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;
            _motorModuleDataForLineModuleCombiFactory = motorModuleDataForLineModuleCombiFactory;
            _globalization = globalization;
        }

        /// <summary>
        /// Every strategy receives the same observer, project and factories, so only the device
        /// differs between state machines; note the strategy takes the device before the project.
        /// </summary>
        protected override IBrokerStateMachine CreateVSController(IDCLink sizerDevice)
        {
            var strategy = new ValidateLineModuleBrokerStrategy(_changeObserver, sizerDevice, _project, _lineModuleDataFactory, _dcLinkForLineModuleFactory,
                _cableDataForLineModuleFactory, _lineModuleConfigInputBuilderFactory, _motorModuleDataForLineModuleCombiFactory, _globalization);

            return new BrokerStateMachine<IVS_ValidateLineModule, ValidateLineModuleInput, ValidateLineModuleResult>(
                _validationService, strategy, Logger);
        }

        /// <summary>
        /// Subscribes once for the whole project group, not per DC link, with
        /// DCLinkCreatedOrRemoved as the only notification id.
        /// </summary>
        protected override void RegisterForEvents()
        {
            _changeObserver.Register(this, _project.GetProjectGroupId(), [(int)NotificationIds.DCLinkCreatedOrRemoved]);
        }

        protected override void UnRegisterFromEvents()
        {
            //Unregister all because of not correctly initiated _changeObserver
            //Tests are using _changeObserver NewGeneration inside Framework initialize
            _changeObserver.UnRegisterAll(this);
        }

        /// <summary>
        /// The device set and the lookup by id both come from the project, so a DC link id from a
        /// notification resolves through GetDCLinkById.
        /// </summary>
        protected override IEnumerable<IDCLink> GetDevices => _project.GetDCLinksInProject();

        protected override IDCLink GetDevice(string changedObjectId)
        {
            return _project.GetDCLinkById(changedObjectId);
        }

        /// <summary>
        /// Filters the occurred notifications down to DC link existence entries and hands them, as
        /// a list, to the base handler on every call, even when none match.
        /// </summary>
        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            IList<ObjectExistenceEntry> entriesForDcLink = notifications.CollectObjectExistenceEntries((int)NotificationIds.DCLinkCreatedOrRemoved);

            OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(entriesForDcLink.ToList()));
        }

        /// <summary>
        /// Explicit interface member that returns the runtime type via object.GetType.
        /// </summary>
        Type IChangeNotifiable.GetType()
        {
            return GetType();
        }
    }
}
