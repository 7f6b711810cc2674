/*
 * Keeps electrical load data in step with two kinds of events: graph change sets passed to
 * OnChange, and infeed settings changes raised by the infeed helper, which the constructor
 * subscribes to. For each newly created load feeder group, it stores the group id on the group's
 * first feeder and marks the feeder's calculation as failed when the group status or the load
 * validation reports a problem. For infeed changes, it picks a handler by the kind of sender and
 * load type. Each handler copies the new electrical net into the load model and resets values that
 * depend on it. Most handlers then save the load through the load data provider and post an info
 * status on the device. The class keeps no mutable state of its own, only the injected services.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.Product.Common
{
	public class TransactionValidationHandlerIec
	{
		/// <summary>
		/// Used to look up the feeders and electrical loads in a group, and to write the failed
		/// calculation result.
		/// </summary>
		private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironment;

		/// <summary>
		/// Persists changed load models back onto their devices; the power socket handler also uses
		/// it to create and delete socket devices.
		/// </summary>
		private readonly ILoadDataProviderIec m_LoadDataProvider;

		/// <summary>
		/// Validate returning anything other than 0 counts as invalid in
		/// HandleCreatedLoadFeederGroups.
		/// </summary>
		private readonly ILoadIecValidator m_LoadIecValidator;

		private readonly IGraphHelper m_GraphHelper;

		private readonly ICultureProvider m_CultureProvider;

		private readonly ICpdServiceContainer m_Services;

		/// <summary>
		/// Only infeedHelper is asserted non-null, because it is dereferenced at once to attach
		/// OnInfeedSettingsChanged. The other dependencies are stored as given and used only when
		/// events arrive.
		/// </summary>
		public TransactionValidationHandlerIec(ICpdMainCircuitEnvironmentIec mainCircuitEnvironment, ICpdServiceContainer services, ILoadDataProviderIec loadDataProvider, ILoadIecValidator loadIecValidator, IInfeedIecHelper infeedHelper, IGraphHelper graphHelper, ICultureProvider cultureProvider)
		{
			ArgumentValidator.AssertNotNull(() => infeedHelper);
			m_Services = services;
			m_MainCircuitEnvironment = mainCircuitEnvironment;
			m_LoadDataProvider = loadDataProvider;
			m_LoadIecValidator = loadIecValidator;
			m_GraphHelper = graphHelper;
			m_CultureProvider = cultureProvider;
			infeedHelper.InfeedSettingsChanged += OnInfeedSettingsChanged;
		}

		public void OnChange(IGraph graph, GraphChangeSet changes)
		{
			// The stopwatch only feeds the debug log line below and has no effect on the result.
			Stopwatch stopwatch = Stopwatch.StartNew();
			HandleCreatedLoadFeederGroups(changes, graph);
			stopwatch.Stop();
			CPDLogger.Debug($"{"TransactionValidationHandlerIec"} took {stopwatch.Elapsed}");
		}

		private void HandleCreatedLoadFeederGroups(GraphChangeSet changes, IGraph graph)
		{
			// Only groups reported as newly created load feeder groups in this change set are
			// handled; a group with no feeder is skipped.
			foreach (IReadOnlyExtensibleGroup loadFeederCreatedGroupChange in m_GraphHelper.GetLoadFeederCreatedGroupChanges<IEC>(changes))
			{
				// Only the first feeder of the group is tagged and may be marked failed.
				IFeederIec feederIec = m_MainCircuitEnvironment.GetFeeders((IReadOnlyGroup)loadFeederCreatedGroupChange).FirstOrDefault();
				if (feederIec != null)
				{
					((ICpdFeeder)feederIec).SetProperty(Constants.LoadFeederGroupIdKey, loadFeederCreatedGroupChange.Id, graph);
					// The first electrical load may be null and is passed to Validate as it is.
					IElectricalLoadIec electricalLoadIec = m_MainCircuitEnvironment.GetElectricalLoads((IReadOnlyGroup)loadFeederCreatedGroupChange).FirstOrDefault();
					CalculationResultType status = m_Services.Backend.StatusCalculationService.GetStatus((IReadOnlyGroup)loadFeederCreatedGroupChange);
					// Example: status Success and Validate returns 0, so nothing is written; any
					// other status, or a non-zero validation code, marks the calculation result
					// Failed.
					if ((status != CalculationResultType.Success && status != CalculationResultType.Success) || m_LoadIecValidator.Validate(electricalLoadIec) != 0)
					{
						m_MainCircuitEnvironment.UpdateResult(feederIec, CableDimensioningProjectTreeStatus.CalculationGuid, CableDimensioningProjectTreeStatus.Failed);
					}
				}
			}
		}

		private void OnInfeedSettingsChanged(object sender, SettingsChangedEventArgs<IInfeedIec> args)
		{
			// The sender is either a feeder or a bare load model. For a feeder, the checks run in
			// this order, so a user-defined load whose type is MotorDirectlySwitched or
			// MotorSoftStarted goes to the motor handler. Load types not listed here are ignored.
			// AssociatedLoad is assumed to be non-null.
			IFeederIec feederIec = sender as IFeederIec;
			if (feederIec != null)
			{
				if (feederIec.AssociatedLoad.LoadType == CpdElectricalLoadType.MotorDirectlySwitched)
				{
					HandleInfeedSettingsChangesForElectricalLoad(args.GraphAccessor, feederIec, args);
					return;
				}
				if (feederIec.AssociatedLoad.LoadType == CpdElectricalLoadType.MotorSoftStarted)
				{
					HandleInfeedSettingsChangesForSoftStarterLoad(args.GraphAccessor, feederIec, args);
					return;
				}
				if (feederIec.AssociatedLoad.IsUserDefinedLoad)
				{
					// This direct cast throws InvalidCastException if the associated load is not
					// an ElectricalLoadIecModel.
					HandleInfeedSettingsChangesForUserDefinedLoad(args.GraphAccessor, (ElectricalLoadIecModel)(object)feederIec.AssociatedLoad, args);
					return;
				}
				if (feederIec.AssociatedLoad.LoadType == CpdElectricalLoadType.PowerSupply)
				{
					HandleInfeedSettingsChangesForPowerSupplyLoad(args.GraphAccessor, (ElectricalLoadIecModel)(object)feederIec.AssociatedLoad, args);
					return;
				}
				if (feederIec.AssociatedLoad.LoadType == CpdElectricalLoadType.PowerSocket)
				{
					HandleInfeedSettingsChangesForPowerSocketLoad(args.GraphAccessor, feederIec, (ElectricalLoadIecModel)(object)feederIec.AssociatedLoad, args);
					return;
				}
				if (feederIec.AssociatedLoad.LoadType == CpdElectricalLoadType.MotorSinamicsControlled)
				{
					HandleInfeedSettingsChangesForFrequencyConverterLoad(args.GraphAccessor, feederIec, args);
					return;
				}
			}
			else
			{
				// A bare load model of type PowerSupply gets the power supply handler; any other
				// load model falls through to the user-defined handler, whatever its type.
				ElectricalLoadIecModel electricalLoadIecModel = sender as ElectricalLoadIecModel;
				if (electricalLoadIecModel != null && electricalLoadIecModel.LoadType == CpdElectricalLoadType.PowerSupply)
				{
					HandleInfeedSettingsChangesForPowerSupplyLoad(args.GraphAccessor, electricalLoadIecModel, args);
					return;
				}
				ElectricalLoadIecModel loadIecModel2 = sender as ElectricalLoadIecModel;
				if (loadIecModel2 != null)
				{
					HandleInfeedSettingsChangesForUserDefinedLoad(args.GraphAccessor, loadIecModel2, args);
				}
			}
		}

		private void HandleInfeedSettingsChangesForFrequencyConverterLoad(IGraph graph, IFeederIec feeder, SettingsChangedEventArgs<IInfeedIec> args)
		{
			// Loads that are not ElectricalLoadIecModel are left untouched.
			ElectricalLoadIecModel electricalLoadIecModel = feeder.AssociatedLoad as ElectricalLoadIecModel;
			if (electricalLoadIecModel != null)
			{
				// The new net is assigned even when none of the compared values changed.
				electricalLoadIecModel.ElectricalNet = args.NewSettings.ElectricalNet;
				bool voltageChanged = !args.OldSettings.ElectricalNet.NominalVoltage.Equals(args.NewSettings.ElectricalNet.NominalVoltage);
				bool frequencyChanged = !args.OldSettings.ElectricalNet.Frequency.Equals(args.NewSettings.ElectricalNet.Frequency);
				bool altitudeChanged = !args.OldSettings.MaximumInstallationAltitude.Equals(args.NewSettings.MaximumInstallationAltitude);
				// A change in voltage, frequency or altitude updates the LastChanged stamp, but
				// only a voltage change clears the current, saves the load and posts the status. A
				// change in frequency or altitude alone leaves the in-memory model updated without
				// saving it here.
				if (voltageChanged || frequencyChanged || altitudeChanged)
				{
					IDevice device = graph.GetDevice(electricalLoadIecModel.DeviceId);
					if (voltageChanged)
					{
						electricalLoadIecModel.Current = 0.As(Unit.Ampere);
						m_LoadDataProvider.SaveElectricalLoad(device, electricalLoadIecModel);
						// The info status carries localization keys for its title and message, and
						// a callback that lets the user navigate to the affected device. All
						// handlers post it under the same status id.
						DeviceStatusResult status = new DeviceStatusResult("LoadGlobalSettingsChangedWarningTitle", "LoadGlobalSettingsChangedWarningMessage", CalculationResultType.Info)
						{
							NavigationCallback = delegate(INavigationService navigationService)
							{
								navigationService.Navigate(device);
							}
						};
						m_Services.Backend.StatusCalculationService.UpdateResult(device, new Guid(Constants.InfeedSettingsVoltageChangedStatusId), status);
					}
					// LastChanged is written here as UTC ticks, formatted with the invariant
					// culture.
					device.SetProperty(Constants.LastChanged, DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture));
				}
			}
		}

		private void HandleInfeedSettingsChangesForSoftStarterLoad(IGraph graph, IFeederIec feeder, SettingsChangedEventArgs<IInfeedIec> args)
		{
			ElectricalLoadIecModel electricalLoadIecModel = feeder.AssociatedLoad as ElectricalLoadIecModel;
			if (electricalLoadIecModel != null)
			{
				electricalLoadIecModel.ElectricalNet = args.NewSettings.ElectricalNet;
				// Both a voltage change and a frequency change invalidate the motor data of
				// soft-started loads.
				if (!args.OldSettings.ElectricalNet.NominalVoltage.Equals(args.NewSettings.ElectricalNet.NominalVoltage) || !args.OldSettings.ElectricalNet.Frequency.Equals(args.NewSettings.ElectricalNet.Frequency))
				{
					electricalLoadIecModel.Power = ValueWithUnit.Create(0.0, Unit.Watt);
					electricalLoadIecModel.Current = ValueWithUnit.Create(0.0, Unit.Ampere);
					// Only one rating is cleared. If auto-selection is driven by rated current,
					// the rated current is cleared; otherwise the rated power is cleared.
					if (electricalLoadIecModel.StsSimulationState.MotorState.IsAutoSelectionWrtRatedCurrent)
					{
						electricalLoadIecModel.StsSimulationState.MotorState.RatedCurrent = 0.0;
					}
					else
					{
						electricalLoadIecModel.StsSimulationState.MotorState.RatedPower = 0.0;
					}
					IDevice device = graph.GetDevice(electricalLoadIecModel.DeviceId);
					m_LoadDataProvider.SaveElectricalLoad(device, electricalLoadIecModel);
					DeviceStatusResult status = new DeviceStatusResult("LoadGlobalSettingsChangedWarningTitle", "LoadGlobalSettingsChangedWarningMessage", CalculationResultType.Info)
					{
						NavigationCallback = delegate(INavigationService navigationService)
						{
							navigationService.Navigate(device);
						}
					};
					m_Services.Backend.StatusCalculationService.UpdateResult(device, new Guid(Constants.InfeedSettingsVoltageChangedStatusId), status);
				}
			}
		}

		private void HandleInfeedSettingsChangesForElectricalLoad(IGraph graph, IFeederIec feeder, SettingsChangedEventArgs<IInfeedIec> args)
		{
			ElectricalLoadIecModel electricalLoadIecModel = feeder.AssociatedLoad as ElectricalLoadIecModel;
			if (electricalLoadIecModel != null)
			{
				electricalLoadIecModel.ElectricalNet = args.NewSettings.ElectricalNet;
				// For directly switched motors, only a nominal voltage change triggers a reset;
				// frequency is ignored.
				if (!args.OldSettings.ElectricalNet.NominalVoltage.Equals(args.NewSettings.ElectricalNet.NominalVoltage))
				{
					// The power is kept only if its whole-watt value is in the list of powers
					// allowed for the new voltage range's minimum in volts and the load's
					// efficiency class. Example: 5500 W stays if that list contains 5500;
					// otherwise it becomes 0. The current is cleared in both cases.
					if (!IecConstants.GetPowersFromVoltage(args.NewSettings.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt), electricalLoadIecModel.MotorEfficiencyClass).ToList().Contains(electricalLoadIecModel.Power.AsUnit(Unit.Watt).AsInt()))
					{
						electricalLoadIecModel.Power = ValueWithUnit.Create(0.0, Unit.Watt);
					}
					electricalLoadIecModel.Current = ValueWithUnit.Create(0.0, Unit.Ampere);
					IDevice device = graph.GetDevice(electricalLoadIecModel.DeviceId);
					m_LoadDataProvider?.SaveElectricalLoad(device, electricalLoadIecModel);
					DeviceStatusResult status = new DeviceStatusResult("LoadGlobalSettingsChangedWarningTitle", "LoadGlobalSettingsChangedWarningMessage", CalculationResultType.Info)
					{
						NavigationCallback = delegate(INavigationService navigationService)
						{
							navigationService.Navigate(device);
						}
					};
					m_Services.Backend.StatusCalculationService.UpdateResult(device, new Guid(Constants.InfeedSettingsVoltageChangedStatusId), status);
				}
			}
		}

		private void HandleInfeedSettingsChangesForUserDefinedLoad(IGraph graph, ElectricalLoadIecModel electricalLoad, SettingsChangedEventArgs<IInfeedIec> args)
		{
			if (electricalLoad != null)
			{
				electricalLoad.ElectricalNet = args.NewSettings.ElectricalNet;
				// For user-defined loads, only the current is cleared; power and other entries
				// stay as they are.
				if (!args.OldSettings.ElectricalNet.NominalVoltage.Equals(args.NewSettings.ElectricalNet.NominalVoltage))
				{
					IDevice device = graph.GetDevice(electricalLoad.DeviceId);
					electricalLoad.Current = 0.As(Unit.Ampere);
					m_LoadDataProvider.SaveElectricalLoad(device, electricalLoad);
					DeviceStatusResult status = new DeviceStatusResult("LoadGlobalSettingsChangedWarningTitle", "LoadGlobalSettingsChangedWarningMessage", CalculationResultType.Info)
					{
						NavigationCallback = delegate(INavigationService navigationService)
						{
							navigationService.Navigate(device);
						}
					};
					m_Services.Backend.StatusCalculationService.UpdateResult(device, new Guid(Constants.InfeedSettingsVoltageChangedStatusId), status);
				}
			}
		}

		private void HandleInfeedSettingsChangesForPowerSupplyLoad(IGraph graph, ElectricalLoadIecModel electricalLoad, SettingsChangedEventArgs<IInfeedIec> args)
		{
			if (electricalLoad == null)
			{
				return;
			}
			electricalLoad.ElectricalNet = args.NewSettings.ElectricalNet;
			// Each early return below leaves the model holding the new net without saving it. An
			// unchanged voltage, a missing device, a device without the associated article
			// property, or no selected option all end the handler here.
			if (args.OldSettings.ElectricalNet.NominalVoltage.Equals(args.NewSettings.ElectricalNet.NominalVoltage))
			{
				return;
			}
			IDevice device = graph.GetDevice(electricalLoad.DeviceId);
			if (device?.GetProperty(Constants.AssociatedSitopIdKey) == null)
			{
				return;
			}
			ISitopOption selectedSitop = SitopGetHelpers.GetSelectedSitop(graph, device);
			if (selectedSitop == null)
			{
				return;
			}
			// The power supply model is rebuilt from the selected article for the new net. This
			// handler posts no status, and LastChanged is stored as a formatted date string rather
			// than as ticks.
			SitopInitHelpers.InitPowerSupplyModel(graph, selectedSitop.Article, electricalLoad, m_CultureProvider);
			device.SetProperty(Constants.LastChanged, DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
			m_LoadDataProvider.SaveElectricalLoad(device, electricalLoad);
		}

		private void HandleInfeedSettingsChangesForPowerSocketLoad(IGraph graph, IFeederIec feeder, ElectricalLoadIecModel electricalLoad, SettingsChangedEventArgs<IInfeedIec> args)
		{
			if (electricalLoad != null)
			{
				electricalLoad.ElectricalNet = args.NewSettings.ElectricalNet;
				if (!args.OldSettings.ElectricalNet.NominalVoltage.Equals(args.NewSettings.ElectricalNet.NominalVoltage))
				{
					IDevice device = graph.GetDevice(electricalLoad.DeviceId);
					// If sockets are not supported at the new voltage, the socket device in the
					// feeder's load group is deleted, the selection is cleared and a status
					// without a navigation callback is posted.
					if (electricalLoad.LoadType == CpdElectricalLoadType.PowerSocket && !LoadIecHelpers.IsPowerSocketSupported(electricalLoad.ElectricalNet.NominalVoltage))
					{
						m_LoadDataProvider?.DeletePowerSocket(graph, feeder.LoadFeederGroup);
						electricalLoad.PowerSocket.SelectedPowerSocketProperties = null;
						DeviceStatusResult status = new DeviceStatusResult("LoadGlobalSettingsChangedWarningTitle", "LoadGlobalSettingsChangedWarningMessage", CalculationResultType.Info);
						m_Services.Backend.StatusCalculationService.UpdateResult(device, new Guid(Constants.InfeedSettingsVoltageChangedStatusId), status);
					}
					// This branch cannot follow the branch above, since both test support at the
					// same voltage. It creates a socket only when the voltage is supported and
					// none is selected, using the article number of the first entry in
					// DeviceData5SU.PowerSockets; that article number is null if the list is empty
					// or missing.
					if (electricalLoad.LoadType == CpdElectricalLoadType.PowerSocket && LoadIecHelpers.IsPowerSocketSupported(electricalLoad.ElectricalNet.NominalVoltage) && electricalLoad.PowerSocket.SelectedPowerSocketProperties == null)
					{
						m_LoadDataProvider?.CreatePowerSocket(graph, m_Services.Backend.NameService, m_Services.Backend.DeviceFactory, feeder.LoadFeederGroup, DeviceData5SU.PowerSockets?.FirstOrDefault()?.Mlfb);
					}
					// The current is cleared, the load is saved and the device is stamped on every
					// voltage change, whichever socket branch ran.
					electricalLoad.Current = ValueWithUnit.Create(0.0, Unit.Ampere);
					m_LoadDataProvider?.SaveElectricalLoad(device, electricalLoad);
					device.SetProperty(Constants.LastChanged, DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
				}
			}
		}
	}
}
