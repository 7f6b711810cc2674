/*
 * Keeps one validation state machine per control unit through GenericBrokerBase, which is given
 * the control units via GetDevices and builds machines with CreateVSController. Each machine gets
 * its own strategy bound to one control unit adapter and shares the service and factories with the
 * other machines. The broker listens on the project group for a single change ID. When notified,
 * it collects the existence entries for that ID and passes them to OnSizerDeviceCreatedOrRemoved,
 * and GetDevice turns a changed id back into a control unit adapter.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.NewAdapterGeneration;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.CE.ApplicationServices.VS_ControlUnitValidation;
using Shared.CE.DomainModel;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;

namespace Desktop.CE.Infrastructure.Broker.ValidationBroker
{
	public sealed class ValidateControlUnitBroker : GenericBrokerBase<IControlUnitAdapter>, IValidateControlUnitBroker, IBrokerBaseNewGeneration, IChangeNotifiable
	{
		private readonly IServiceBase<ControlUnitValidationInput, ControlUnitValidationResult> _validationService;

		private readonly IChangeObserver _changeObserver;

		private readonly ICuValidationDataFactory _cuValidationDataFactory;

		private readonly ICpuValidationDataFactory _cpuValidationDataFactory;

		/// <summary>
		/// Evaluated on every access, so it always returns the project's current control units.
		/// </summary>
		protected override IEnumerable<IControlUnitAdapter> GetDevices => _project.ControlElectronics.GetControlUnits();

		public ValidateControlUnitBroker(IChangeObserver changeObserver, IProject project, ICuValidationDataFactory cuValidationDataFactory, ICpuValidationDataFactory cpuValidationDataFactory,
			IServiceBase<ControlUnitValidationInput, ControlUnitValidationResult> validationService, Siemens.Sizer.Logging.Interfaces.ISizerLogging logging): base(project, logging)
		{
			_changeObserver = changeObserver;
			_cuValidationDataFactory = cuValidationDataFactory;
			_cpuValidationDataFactory = cpuValidationDataFactory;
			_validationService = validationService;
		}

		/// <summary>
		/// Called once per control unit. The new strategy wraps that adapter, and every machine
		/// shares the same validation service, the factories and the base Logger.
		/// </summary>
		protected override IBrokerStateMachine CreateVSController(IControlUnitAdapter sizerDevice)
		{
			var brokerStrategy = new ValidateControlUnitBrokerStrategy(_changeObserver, sizerDevice, _project, _cuValidationDataFactory, _cpuValidationDataFactory);
			return new BrokerStateMachine<IServiceBase<ControlUnitValidationInput, ControlUnitValidationResult>, ControlUnitValidationInput, ControlUnitValidationResult>(_validationService, brokerStrategy, Logger);
		}

		protected override IControlUnitAdapter? GetDevice(string changedObjectId)
		{
			// Returns null when no control unit has the given id.
			return _project.ControlElectronics.GetControlUnit(changedObjectId);
		}

		protected override void RegisterForEvents()
		{
			HashSet<int> dcLinkChangeIDs = new HashSet<int> { 15002 };
			// A single subscription on the project group id serves the whole broker, not one per
			// control unit.
			_changeObserver.Register(this, _project.GetProjectGroupId(), dcLinkChangeIDs);
		}

		protected override void UnRegisterFromEvents()
		{
			_changeObserver.UnRegisterAll(this);
		}

		public void Notify(IReadOnlySet<OccurredNotifications> notifications)
		{
			// Only entries for change ID 15002 are collected, the same ID registered in
			// RegisterForEvents.
			List<ObjectExistenceEntry> linkModuleInfos = notifications.CollectObjectExistenceEntries(15002);
			// The broker itself is passed as the sender.
			OnSizerDeviceCreatedOrRemoved(this, new ObjectExistenceEventArgs(linkModuleInfos));
		}

		/// <summary>
		/// Returns this sealed class's runtime type through object.GetType.
		/// </summary>
		Type IChangeNotifiable.GetType()
		{
			return GetType();
		}
	}
}
