/*
 * Keeps an axis validation run for each DC link in the project. For a given DC link it pairs an
 * AxisValidationBrokerStrategy with the shared validation service in a BrokerStateMachine. It
 * learns about DC links appearing or disappearing through the change observer, registering for the
 * whole project group under a single notification id. Incoming notifications are turned into
 * existence entries that are handed to OnSizerDeviceCreatedOrRemoved.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.VS_AxisValidation;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.Collections.Generic;

namespace Desktop.Converter.Infrastructure.Broker.LineModule.AxisValidation
{
	public class AxisValidationBroker : GenericBrokerBase<IDCLink>, IAxisValidationBroker, IChangeNotifiable
	{
		private readonly IChangeObserver _changeObserver;
		private readonly IVS_AxisValidation _validationService;
		private readonly ILineModuleDataFactory _lineModuleDataFactory;
		private readonly IMotorModuleInputFactory _motorModuleInputFactory;

		public AxisValidationBroker(IChangeObserver changeObserver,
			IVS_AxisValidation validationService,
			IProject project,
			ILineModuleDataFactory lineModuleDataFactory,
			IMotorModuleInputFactory motorModuleInputFactory,
			ISizerLogging logging
		)
			: base(project, logging)
		{
			_changeObserver = changeObserver;
			_validationService = validationService;
			_lineModuleDataFactory = lineModuleDataFactory;
			_motorModuleInputFactory = motorModuleInputFactory;
		}

		/// <summary>
		/// Builds a fresh strategy bound to this one DC link, while the validation service and
		/// logger are shared by every state machine this broker creates.
		/// </summary>
		protected override IBrokerStateMachine CreateVSController(IDCLink sizerDevice)
		{
			var strategy = new AxisValidationBrokerStrategy(_changeObserver, _project, sizerDevice, _lineModuleDataFactory, _motorModuleInputFactory);
			return new BrokerStateMachine<IVS_AxisValidation, AxisValidationInput, AxisValidationResult>(
				_validationService, strategy, Logger);
		}
		/// <summary>
		/// Every DC link currently in the project; GetDevice resolves a single one from the id
		/// carried in a change notification.
		/// </summary>
		protected override IEnumerable<IDCLink> GetDevices => _project.GetDCLinksInProject();
		protected override IDCLink GetDevice(string changedObjectId)
		{
			return _project.GetDCLinkById(changedObjectId);
		}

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
		/// Only entries tagged DCLinkCreatedOrRemoved are collected, so other notification ids in
		/// the set are ignored; the handler is called even when the list is empty.
		/// </summary>
		public void Notify(IReadOnlySet<OccurredNotifications> notifications)
		{
			IList<ObjectExistenceEntry> entriesForDcLink = notifications.
				CollectObjectExistenceEntries((int)NotificationIds.DCLinkCreatedOrRemoved);

			OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(entriesForDcLink.ToList()));
		}

		/// <summary>
		/// Explicit implementation because the interface member shares its name with
		/// object.GetType; it returns the runtime type.
		/// </summary>
		Type IChangeNotifiable.GetType()
		{
			return GetType();
		}

	}
}
