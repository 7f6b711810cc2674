/*
 * Serves as the strategy a broker state machine uses for cross-control-unit validation. It gathers
 * input from the project, writes results and states back onto each control unit's validator, and
 * reports input changes. RegisterForEvents subscribes this object to three change IDs on the
 * project group and to one change ID per DC link's line module. Notify raises InputChanged for any
 * notification it receives. Results are sent back by control unit id, while clearing and state
 * updates reach every control unit.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.CE.ApplicationServices.VS_CrossControlUnitValidation;
using Shared.CE.DomainServices;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.CE.Infrastructure.Broker.CrossControlUnitValidation
{
	public sealed class ValidateCrossControlUnitBrokerStrategy : IBrokerStrategy<CrossControlUnitValidationInput, CrossControlUnitValidationResult>, IChangeNotifiable
	{
		private readonly IReadOnlyProject _project;

		private readonly IChangeObserver _changeObserver;

		private readonly IExtendedAxisPropertyContainerFactory _axisPropertiesFactory;

		private readonly IExtendedLineModulePropertyContainerFactory _lineModulePropertiesFactory;

		private readonly ICpuValidationDataFactory _cpuValidationDataFactory;

		public event EventHandler? InputChanged;

		public ValidateCrossControlUnitBrokerStrategy(IReadOnlyProject project, IChangeObserver changeObserver, IExtendedAxisPropertyContainerFactory axisPropertiesFactory, IExtendedLineModulePropertyContainerFactory lineModulePropertiesFactory, ICpuValidationDataFactory cpuValidationDataFactory)
		{
			_project = project;
			_changeObserver = changeObserver;
			_axisPropertiesFactory = axisPropertiesFactory;
			_lineModulePropertiesFactory = lineModulePropertiesFactory;
			_cpuValidationDataFactory = cpuValidationDataFactory;
		}

		public void RegisterForEvents()
		{
			// These IDs are registered against the project group id, not against single devices.
			HashSet<int> projectChangeIDs = new HashSet<int> { 15005, 15026, 15020 };
			_changeObserver.Register(this, _project.GetProjectGroupId(), projectChangeIDs);
			// Line-module subscriptions cover only the DC links present at this call; a DC link
			// added later is observed only after RegisterForEvents runs again.
			RegisterForLineModules();
		}

		private void RegisterForLineModules()
		{
			HashSet<int> lineModuleChangeIDs = new HashSet<int> { 40003 };
			foreach (var dcLink in _project.GetDCLinksInProject())
			{
				// Only the first line module of each DC link is registered; any further modules on
				// the same link are not observed.
				var lineModule = dcLink.GetLineModules().FirstOrDefault();
				// A DC link without a line module is skipped; registration goes on for the
				// DC links after it.
				if (lineModule == null)
					continue;

				_changeObserver.Register(this, lineModule.Id, lineModuleChangeIDs);
			}
		}

		public void UnregisterFromEvents()
		{
			// This instance is the subscriber in every Register call above, so the project-group
			// and line-module registrations are both passed to this one call.
			_changeObserver.UnRegisterAll(this);
		}

		/// <summary>
		/// ToArray makes the input a fixed snapshot taken at call time rather than a lazy query
		/// over the project. For example, two control units in the same group give two entries, and
		/// the CPU factory is called once for each of them with the same ParentId.
		/// </summary>
		public CrossControlUnitValidationInput GetInputData()
		{
			// Each entry carries the unit's assigned axes and line modules in their extended form and
			// the CPU data of its control electronics group.
			var controlUnitsWithAssignedDevices = _project.ControlElectronics.GetControlUnits()
				.Select(cu => new ControlUnitWithAssignedDevices
				{
					ControlUnitId = cu.Id,
					ControlElectronicsGroupId = cu.ParentId,
					AxisPropertyContainers = cu.GetAxisPropertyContainers().Select(_axisPropertiesFactory.Create).ToArray(),
					LineModulePropertyContainers = cu.GetLineModulePropertyContainers().Select(_lineModulePropertiesFactory.Create).ToArray(),
					CpuValidationData = _cpuValidationDataFactory.Create(cu.ParentId)
				})
				.ToArray();

			return new CrossControlUnitValidationInput() { ControlUnitsWithAssignedDevices = controlUnitsWithAssignedDevices };
		}

		public void SetValidationResult(CrossControlUnitValidationResult result)
		{
			// A null result is ignored, and results already stored on the validators are left as
			// they are.
			if (result == null)
				return;

			foreach (var (cpuCuId, validationData) in result.ControlUnitValidationData)
			{
				var cu = _project.ControlElectronics.GetControlUnit(cpuCuId);
				// A result id that matches no control unit is skipped instead of throwing; control
				// units absent from the result keep their previous result.
				cu?.CrossControlUnitValidator.SetResult(validationData);
			}
		}

		public void DeleteValidationResult()
		{
			// Unlike SetValidationResult, which reaches only the units named in a result, this
			// clears every control unit.
			foreach (var cu in _project.ControlElectronics.GetControlUnits())
			{
				cu.CrossControlUnitValidator.DeleteResult();
			}
		}

		public void SetValidationState(ValidationState validationState)
		{
			foreach (var cu in _project.ControlElectronics.GetControlUnits())
			{
				cu.CrossControlUnitValidator.SetState(validationState);
			}
		}

		public void DeleteValidationState()
		{
			foreach (var cu in _project.ControlElectronics.GetControlUnits())
			{
				cu.CrossControlUnitValidator.DeleteState();
			}
		}

		/// <summary>
		/// Always Done and always true below: validation runs on every trigger rather than being
		/// gated by input state.
		/// </summary>
		public ValidationState GetStateOfInputs()
		{
			return ValidationState.Done;
		}

		public bool IsCalculationNecessary()
		{
			return true;
		}

		/// <summary>
		/// The notifications are not inspected, so any registered change raises InputChanged
		/// exactly once for each Notify call.
		/// </summary>
		public void Notify(IReadOnlySet<OccurredNotifications> notifications)
		{
			InputChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Returns the runtime type through object.GetType, which is this class because it is
		/// sealed.
		/// </summary>
		Type IChangeNotifiable.GetType()
		{
			return GetType();
		}
	}
}
