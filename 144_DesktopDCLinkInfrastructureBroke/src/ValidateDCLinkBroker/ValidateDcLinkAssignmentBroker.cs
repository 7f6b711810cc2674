/*
 * Runs the DC link assignment validation as one state machine per DC link. For each link,
 * CreateVSController builds a ValidateDcLinkAssignmentBrokerStrategy from the shared observer,
 * project and factories, then wraps it with the validation service in a BrokerStateMachine. The
 * broker registers itself with the change observer for the whole project group under a single
 * code. Notify turns the matching existence entries into a call to the base class's
 * OnSizerDeviceCreatedOrRemoved. GetDevice and GetDevices look links up in the project.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkAssignmentBroker;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.DCLink.ApplicationServices.VS_ValidateDCLink;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDCLinkBroker
{
    public class ValidateDcLinkAssignmentBroker
        : GenericBrokerBase<IDCLink>, IValidateDcLinkAssignmentBroker, IChangeNotifiable
    {
        private readonly IChangeObserver _changeObserver;
        private readonly IVS_ValidateDcLinkAssignment _validateDcLinkAssignment;
        /// <summary>
        /// The broker never uses either factory itself; both are only handed on to each strategy it
        /// creates.
        /// </summary>
        private readonly IConverterForDcLinkFactory _converterDataForDcLinkFactory;
        private readonly IDimSpecProviderFactory _dimSpecProviderFactory;

        public ValidateDcLinkAssignmentBroker(IChangeObserver changeObserver,
            IVS_ValidateDcLinkAssignment validateDcLinkAssignment, IProject project,
            IConverterForDcLinkFactory converterDataForDcLinkFactory, IDimSpecProviderFactory dimSpecProviderFactory,
            ISizerLogging logging) : base(project, logging)
        {
            _changeObserver = changeObserver;
            _validateDcLinkAssignment = validateDcLinkAssignment;
            _converterDataForDcLinkFactory = converterDataForDcLinkFactory;
            _dimSpecProviderFactory = dimSpecProviderFactory;
        }

        /// <summary>
        /// Each call returns a new strategy and state machine for the given link, while the
        /// observer, validation service, factories and logger are shared by all of them.
        /// </summary>
        protected override IBrokerStateMachine CreateVSController(IDCLink sizerDevice)
        {
            var strategy = new ValidateDcLinkAssignmentBrokerStrategy(_changeObserver, _project, sizerDevice,
                _converterDataForDcLinkFactory, _dimSpecProviderFactory);
            return
                new BrokerStateMachine<IVS_ValidateDcLinkAssignment, ValidateDcLinkAssignmentInput,
                    ValidateDcLinkAssignmentResult>(_validateDcLinkAssignment,
                    strategy, Logger);
        }

        protected override void RegisterForEvents()
        {
            // Only this one group-wide code is registered here; the properties of a single link
            // and its related objects are registered by that link's strategy instead.
            _changeObserver.Register(this, _project.GetProjectGroupId(), new HashSet<int>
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
        /// Expression-bodied, so each access queries the project again and sees links added or
        /// removed since the last read.
        /// </summary>
        protected override IEnumerable<IDCLink> GetDevices => _project.GetDCLinksInProject();

        public void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            // Filters the incoming set down to existence entries for the code registered above and
            // forwards them without checking whether any were found.
            var existenceEntries = notifications.CollectObjectExistenceEntries(15013);
            OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(existenceEntries));
        }
    }
}
