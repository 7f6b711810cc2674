/*
 * Runs the DC link arrangement validation as one state machine per DC link. CreateVSController
 * builds a ValidateDcLinkArrangementBrokerStrategy for a link from the project, the shared
 * observer and the arrangement input collector, then wraps it with the validation service in a
 * BrokerStateMachine. Registration, unregistration, device lookup and Notify follow the same
 * pattern as the assignment broker. One group-wide code is registered, and its existence entries
 * are passed to OnSizerDeviceCreatedOrRemoved.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkArrangement;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using System.Collections.Generic;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkArrangementBroker
{
    public class ValidateDcLinkArrangementBroker : GenericBrokerBase<IDCLink>, IValidateDcLinkArrangementBroker, IChangeNotifiable
    {
        private readonly IChangeObserver _changeObserver;
        private readonly IVS_ValidateDcLinkArrangement _validateDcLinkArrangement;
        /// <summary>
        /// The broker does not use the collector directly; every strategy it creates receives this
        /// same instance to gather its inputs.
        /// </summary>
        private readonly IArrangementInputCollector _inputCollector;

        public ValidateDcLinkArrangementBroker(IChangeObserver changeObserver,
            IVS_ValidateDcLinkArrangement validateDcLinkArrangement, IProject project, ISizerLogging logging,
            IArrangementInputCollector inputCollector) : base(project, logging)
        {
            _changeObserver = changeObserver;
            _validateDcLinkArrangement = validateDcLinkArrangement;
            _inputCollector = inputCollector;
        }

        protected override IBrokerStateMachine CreateVSController(IDCLink dcLink)
        {
            // Unlike the assignment strategy, this one takes the project first and the observer
            // third, so the argument order differs between the two brokers.
            var strategy = new ValidateDcLinkArrangementBrokerStrategy(_project, dcLink, _changeObserver, _inputCollector);
            return new BrokerStateMachine<IVS_ValidateDcLinkArrangement, ValidateDcLinkArrangementInput, ValidateDcLinkArrangementResult>(_validateDcLinkArrangement, strategy, Logger);
        }

        protected override void RegisterForEvents()
        {
            _changeObserver.Register(this, _project.GetProjectGroupId(),new HashSet<int>()
            {
                15013
            });
        }

        protected override void UnRegisterFromEvents()
        {
            _changeObserver.UnRegisterAll(this);
        }

        protected override IDCLink GetDevice(string changedObjectId)
        {
            return _project.GetDCLinkById(changedObjectId);
        }

        /// <summary>
        /// Expression-bodied, so each access queries the project again and reflects the links
        /// present at that moment.
        /// </summary>
        protected override IEnumerable<IDCLink> GetDevices => _project.GetDCLinksInProject();

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Uses the same code as the registration above, so the filter matches the
            // notifications this broker subscribed to.
            var existenceEntries = notifications.CollectObjectExistenceEntries(15013);
            OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(existenceEntries));
        }
    }
}
