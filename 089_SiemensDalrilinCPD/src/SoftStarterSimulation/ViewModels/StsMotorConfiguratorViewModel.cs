/*
 * View model for a soft-starter motor panel. It reads motor values from an IMotorSimulation for
 * binding, writes user edits back to it, and copies them into the simulation state's motor state
 * when that state exists. Each setter or command changes the configurator inside a SavingDisabler
 * scope and raises notifications for the dependent read-only properties; setters call Save once
 * after the scope closes. Saving writes the actual rated power and current onto the electrical
 * load model, in UL or IEC form. Assigning MotorConfigurator attaches handlers that refresh
 * validation, the torque curve and the selected-motor state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;
using Siemens.Dalrilin.Sts.AppContainer.API;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;

using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.MotorConfiguration;
using Cyravex.Shared.Units;

using System.ComponentModel.DataAnnotations;
using NumberOfPolesEnum = Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.NumberOfPoles;
using ServiceFactorEnum = Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.ServiceFactor;



// ReSharper disable once CheckNamespace
namespace Siemens.Dalrilin.CPD.SoftStarterSimulation.ViewModels
{
	public class StsMotorConfiguratorViewModel : StsConfigurationViewModel
	{
		/// <summary>
		/// Backing field for MotorConfigurator; replaced only through that property's setter, which
		/// attaches the change handlers.
		/// </summary>
		private IMotorSimulation m_MotorConfigurator;
		private bool m_IsMotorSelected;
		private readonly ICpdService m_CpdService;

		/// <summary>
		/// True only when the load model is the UL variant; SetMotorCurrentAndPower and
		/// MotorCurrentFlc branch on the same type test.
		/// </summary>
		public bool IsUl => ElectricalLoadModel is ElectricalLoadUlModel;

		/// <summary>
		/// Stored as a per-device session key rather than a field, so the value is read back for
		/// the same Device and defaults to false when unset.
		/// </summary>
		public bool ExpandMotorConfiguration
		{
			get => GetBooleanSessionKey(Constants.ExpandStsMotorConfiguration, false, Device);
			set => SetBooleanSessionKey(Constants.ExpandStsMotorConfiguration, value, Device);
		}

		/// <summary>
		/// The setter stores the requested power on the configurator, then mirrors it into the
		/// simulation state. It notifies the actual values, catalogue fields, error flag and FLC
		/// text so bindings re-read them from the configurator. Save runs only after the scope has
		/// closed.
		/// </summary>
		[System.ComponentModel.DataAnnotations.CustomValidation(typeof(StsConfigurationViewModelValidator), nameof(StsConfigurationViewModelValidator.ValidateRatedPower))]
		public double RatedPower
		{
			get => MotorConfigurator.RatedPower.Value;
			set
			{
				using (SavingDisabler.DisableScope())
				{


					MotorConfigurator.RatedPower.Value = value;
					UpdateSimulationState();
					OnPropertyChanged(nameof(RatedPower));
					OnPropertyChanged(nameof(MotorRatedPower));
					OnPropertyChanged(nameof(MotorRatedCurrent));
					OnPropertyChanged(nameof(MotorRatedTorque));
					OnPropertyChanged(nameof(ArticleNumber));
					OnPropertyChanged(nameof(EfficiencyClass));
					OnPropertyChanged(nameof(Manufacturer));
					OnPropertyChanged(nameof(RatedPowerError));
					OnPropertyChanged(nameof(MotorCurrentFlc));
				}
				Save();
			}
		}

		/// <summary>
		/// Same flow as RatedPower, driven by the requested current; MotorCurrentFlc is not
		/// re-notified here.
		/// </summary>
		[System.ComponentModel.DataAnnotations.CustomValidation(typeof(StsConfigurationViewModelValidator), nameof(StsConfigurationViewModelValidator.ValidateRatedCurrent))]
		public double RatedCurrent
		{
			get => MotorConfigurator.RatedCurrent.Value;
			set
			{
				using (SavingDisabler.DisableScope())
				{
					MotorConfigurator.RatedCurrent.Value = value;
					UpdateSimulationState();
					OnPropertyChanged(nameof(RatedCurrent));
					OnPropertyChanged(nameof(MotorRatedCurrent));
					OnPropertyChanged(nameof(MotorRatedPower));
					OnPropertyChanged(nameof(MotorRatedTorque));
					OnPropertyChanged(nameof(ArticleNumber));
					OnPropertyChanged(nameof(EfficiencyClass));
					OnPropertyChanged(nameof(Manufacturer));
					OnPropertyChanged(nameof(RatedCurrentError));
				}
				Save();
			}
		}

		/// <summary>
		/// The incoming text is matched exactly against "2" to "14". Any other string, including
		/// null, maps to Four in the simulation state while the raw text still goes to the
		/// configurator. For example, "6" gives Six and "3" gives Four.
		/// </summary>
		public string NumberOfPoles
		{
			get => StsConfigHelper.GetNumberOfPoles(MotorConfigurator);
			set
			{
				using (SavingDisabler.DisableScope())
				{

					MotorConfigurator.NumberOfPoles.Value = value;
					if (StsSimulationState?.MotorState != null)
					StsSimulationState.MotorState.NumberOfPoles = value switch
					{
						"2" => NumberOfPolesEnum.Two,
						"4" => NumberOfPolesEnum.Four,
						"6" => NumberOfPolesEnum.Six,
						"8" => NumberOfPolesEnum.Eight,
						"10" => NumberOfPolesEnum.Ten,
						"12" => NumberOfPolesEnum.Twelve,
						"14" => NumberOfPolesEnum.Fourteen,
						_ => NumberOfPolesEnum.Four,
					};
					UpdateSimulationState();
					OnPropertyChanged(nameof(NumberOfPoles));
					OnPropertyChanged(nameof(Manufacturer));
				}
				Save();
			}
		}
		/// <summary>
		/// Exact string match: "1.15" gives SERVICEFACTOR_1150, but "1.10" or "1.0" fall through to
		/// SERVICEFACTOR_1000. Unlike the rating setters, UpdateSimulationState is not called here.
		/// </summary>
		public string ServiceFactor
		{

			get => StsConfigHelper.GetServiceFactor(MotorConfigurator);
			set
			{
				using (SavingDisabler.DisableScope())
				{
					MotorConfigurator.ServiceFactor.Value = value;
					if (StsSimulationState?.MotorState != null)
					StsSimulationState.MotorState.UsedServiceFactor = value switch
					{
						"1" => ServiceFactorEnum.SERVICEFACTOR_1000,
						"1.05" => ServiceFactorEnum.SERVICEFACTOR_1050,
						"1.1" => ServiceFactorEnum.SERVICEFACTOR_1100,
						"1.125" => ServiceFactorEnum.SERVICEFACTOR_1125,
						"1.15" => ServiceFactorEnum.SERVICEFACTOR_1150,
						"1.2" => ServiceFactorEnum.SERVICEFACTOR_1200,
						"1.25" => ServiceFactorEnum.SERVICEFACTOR_1250,
						_ => ServiceFactorEnum.SERVICEFACTOR_1000,
					};
					OnPropertyChanged(nameof(ServiceFactor));
				}
				Save();
			}
		}

		/// <summary>
		/// A non-null value is required, because its members are dereferenced as soon as it differs
		/// from the current one. When SetAndNotify reports no change, no handlers are touched.
		/// </summary>
		public IMotorSimulation MotorConfigurator
		{
			get => m_MotorConfigurator;
			set
			{
				if (!SetAndNotify(ref m_MotorConfigurator, value)) return;

				// Removing before adding keeps each rating handler attached at most once to the
				// new configurator's value objects.
				MotorConfigurator.RatedPower.PropertyChanged -= Validation_PropertyChanged;
				MotorConfigurator.RatedCurrent.PropertyChanged -= Validation_PropertyChanged;


				MotorConfigurator.RatedPower.PropertyChanged += Validation_PropertyChanged;
				MotorConfigurator.RatedCurrent.PropertyChanged += Validation_PropertyChanged;

				m_MotorConfigurator.SelectedMotorTorqueChart.PropertyChanged +=
					SelectedMotorTorqueChart_PropertyChanged;
				m_MotorConfigurator.MotorMlfb.PropertyChanged += MotorMlfb_PropertyChanged;
				// Both handlers are called once with null arguments so the curve, torque values
				// and selection state reflect the newly assigned configurator at once.
				SelectedMotorTorqueChart_PropertyChanged(this, null);
				MotorMlfb_PropertyChanged(this, null);
			}
		}
		/// <summary>
		/// Each read builds a new LoadFactory and symbol from the current load model, so notifying
		/// this name is enough to refresh it.
		/// </summary>
		public SldConfigViewModel LoadTypeSymbolVm => GetLoadSymbol();

		private SldConfigViewModel GetLoadSymbol() => new LoadFactory(m_CpdService).GetLoadTypeSymbol(ElectricalLoadModel);

		/// <summary>
		/// A checked rated-power option means selection is driven by power, so auto-selection by
		/// rated current is set to the inverse of isChecked. A new command object is created on
		/// every get.
		/// </summary>
		public ICommand RatedPowerClickedCommand =>
			new DelegateCommand<bool>(isChecked =>
			{
				MotorConfigurator.IsAutoSelectionWrtRatedCurrent.Value = !isChecked;
				if (StsSimulationState?.MotorState != null)
				StsSimulationState.MotorState.IsAutoSelectionWrtRatedCurrent = !isChecked;
				using (SavingDisabler.DisableScope())
				{
					OnPropertyChanged(nameof(RatedPower));
					OnPropertyChanged(nameof(RatedPowerError));
					OnPropertyChanged(nameof(RatedCurrentError));
					OnPropertyChanged(nameof(LoadTypeSymbolVm));
				}
				Save();
			});

		/// <summary>
		/// Mirror of RatedPowerClickedCommand: a checked box turns auto-selection by rated current
		/// on.
		/// </summary>
		public ICommand RatedCurrentClickedCommand =>
			new DelegateCommand<bool>(isChecked =>
			{
				MotorConfigurator.IsAutoSelectionWrtRatedCurrent.Value = isChecked;
				if (StsSimulationState?.MotorState != null)
				StsSimulationState.MotorState.IsAutoSelectionWrtRatedCurrent = isChecked;
				using (SavingDisabler.DisableScope())
				{
					OnPropertyChanged(nameof(RatedCurrent));
					OnPropertyChanged(nameof(RatedPowerError));
					OnPropertyChanged(nameof(RatedCurrentError));
					OnPropertyChanged(nameof(LoadTypeSymbolVm));
				}
				Save();
			});

		public string MotorConfiguratorHeader =>
			StsConfigHelper.GetMotorConfiguratorHeader(MotorConfigurator, m_CpdService?.TextProvider);

		public bool IsMotorSelected
		{
			get => m_IsMotorSelected;
			set => SetAndNotify(ref m_IsMotorSelected, value);
		}

		/// <summary>
		/// Collapsing the expander re-evaluates whether a motor is selected and refreshes the
		/// actual values; it does not save.
		/// </summary>
		public ICommand MotorConfiguratorExpanderCollapsedCommand => new DelegateCommand(() =>
		{
			IsMotorSelected = StsConfigHelper.IsMotorSelected(MotorConfigurator);
			using (SavingDisabler.DisableScope())
			{
				OnPropertyChanged(nameof(MotorRatedTorque));
				OnPropertyChanged(nameof(MotorRatedCurrent));
				OnPropertyChanged(nameof(MotorRatedPower));
			}
		});
		public double MotorRatedTorque => MotorConfigurator.ActualRatedTorque.Value;
		public double MotorRatedCurrent => MotorConfigurator.ActualRatedCurrent.Value;
		/// <summary>
		/// Empty for IEC loads; for UL it shows the table FLC written by SetMotorCurrentAndPower,
		/// formatted with the current culture.
		/// </summary>
		public string MotorCurrentFlc => (ElectricalLoadModel as ElectricalLoadUlModel)?.CurrentFlc.ToString(CurrentCulture) ?? string.Empty;
		public double MotorRatedPower => MotorConfigurator.ActualRatedPower.Value;
		public string RatedPowerDisplayText => StsConfigHelper.GetRatedPowerDisplayText(MotorConfigurator);

		public string RatedCurrentDisplayText => StsConfigHelper.GetRatedCurrentDisplayText(ElectricalLoadModel, MotorConfigurator);

		public string RatedTorqueDisplayText => StsConfigHelper.GetRatedTorqueDisplayText(MotorConfigurator);

		public string TorqueDisplayText => StsConfigHelper.GetTorqueDisplayTextForGraph(MotorConfigurator);

		public bool RatedPowerError => StsConfigHelper.RatedPowerError(CurrentCulture, MotorConfigurator);

		public bool RatedCurrentError => StsConfigHelper.RatedCurrentError(CurrentCulture, MotorConfigurator);

		public string ArticleNumber => StsConfigHelper.GetArticleNumber(MotorConfigurator);

		public string EfficiencyClass => StsConfigHelper.GetEfficiencyClass(MotorConfigurator);

		public string Manufacturer => StsConfigHelper.GetManufacturer(MotorConfigurator);

		/// <summary>
		/// Recomputed in SelectedMotorTorqueChart_PropertyChanged; there is no other writer.
		/// </summary>
		public double RelativeStartingTorqueValue { get; private set; }

		public bool IsRelativeBreakdownTorqueVisible => StsConfigHelper.IsRelativeBreakdownTorqueVisible(MotorConfigurator);

		public double RelativeBreakdownTorqueValue => MotorConfigurator.ActualRelBreakDownTorque.Value;

		public bool IsRelativePullupTorqueVisible => StsConfigHelper.IsRelativePullupTorqueVisible(MotorConfigurator);

		public double RelativePullupTorqueValue => MotorConfigurator.ActualRelPullupTorque.Value;

		public string DescriptionRelativeStartingTorque => StsConfigHelper.GetDescriptionRelativeStartingTorque(Service.Backend.CultureProvider.GetCurrentCulture(), ElectricalLoadModel);

		public string DescriptionRelativeBreakdownTorque => StsConfigHelper.GetDescriptionRelativeBreakdownTorque(Service.Backend.CultureProvider.GetCurrentCulture(), ElectricalLoadModel);

		public string DescriptionRelativePullUpTorque => StsConfigHelper.GetDescriptionRelativePullUpTorque(Service.Backend.CultureProvider.GetCurrentCulture(), ElectricalLoadModel);

		/// <summary>
		/// Passes the load's StsAppContainer, so ElectricalLoadModel must be set before this is
		/// read.
		/// </summary>
		public string ValueOutOfRangeErrorMessage => StsConfigHelper.GetValueOutOfRangeErrorMessage(Service.Backend.CultureProvider.GetCurrentCulture(), ElectricalLoadModel.StsAppContainer);

		/// <summary>
		/// Holds a single series that PopulateMotorTorqueCurveDataActions clears and rebuilds in
		/// place, so bindings keep the same collection instance.
		/// </summary>
		public IList<PointSeries> MotorTorqueCurveData { get; } = new ObservableCollection<PointSeries>();

		public StsMotorConfiguratorViewModel(IReadOnlyDevice device, ICpdServiceContainer service, ICpdElectricalLoad electricalLoadIecModel, IParamterizedCpdPluginCommand saveCommand, ICpdService cpdService) : base(device, service, electricalLoadIecModel, saveCommand, cpdService)
		{
			// Kept locally as well as passed to the base; used for the load symbol factory, header
			// texts and the invalid-status call in Save(IGraph).
			m_CpdService = cpdService;
		}

		/// <summary>
		/// Resets whichever rating currently drives selection to 0: current when auto-selection by
		/// rated current is on, power otherwise. The setter's own Save call happens inside this
		/// outer scope, and the explicit Save(graph) follows once the scope has closed.
		/// </summary>
		public void OnLoadTypeChangedExternalToSoftStarter(IGraph graph)
		{
			using (SavingDisabler.DisableScope())
			{
				if (MotorConfigurator.IsAutoSelectionWrtRatedCurrent.Value)
				{
					RatedCurrent = 0;
				}
				else
				{
					RatedPower = 0;
				}
			}

			Save(graph);
		}

		/// <summary>
		/// Raised by the configurator's RatedPower and RatedCurrent value objects; it refreshes
		/// both values and their error flags so validation reruns for either side.
		/// </summary>
		private void Validation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			using (SavingDisabler.DisableScope())
			{
				OnPropertyChanged(nameof(RatedPower));
				OnPropertyChanged(nameof(RatedCurrent));
				OnPropertyChanged(nameof(RatedPowerError));
				OnPropertyChanged(nameof(RatedCurrentError));
			}
		}
		private void SelectedMotorTorqueChart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// The series rebuild runs through Dispatcher.Invoke because it changes a bound
			// collection, and it completes before the torque values below are computed.
			Dispatcher.Invoke(() => PopulateMotorTorqueCurveDataActions());


			var torquePoints = StsConfigHelper.GetTourquePoints(MotorConfigurator);
			// The helper result is kept when the point list is empty; otherwise
			// FindRelativeStartingTorque overwrites it.
			RelativeStartingTorqueValue = StsConfigHelper.FindRelativeStartingTorque(CurrentCulture, MotorConfigurator, torquePoints);

			FindRelativeStartingTorque(torquePoints);
			OnPropertyChanged(nameof(RelativeStartingTorqueValue));

			using (SavingDisabler.DisableScope())
			{
				OnPropertyChanged(nameof(RelativePullupTorqueValue));
				OnPropertyChanged(nameof(RelativeBreakdownTorqueValue));
				OnPropertyChanged(nameof(IsRelativeBreakdownTorqueVisible));
				OnPropertyChanged(nameof(IsRelativePullupTorqueVisible));
				OnPropertyChanged(nameof(ArticleNumber));
				OnPropertyChanged(nameof(EfficiencyClass));
				OnPropertyChanged(nameof(MotorRatedPower));
				OnPropertyChanged(nameof(MotorRatedCurrent));
				OnPropertyChanged(nameof(MotorRatedTorque));
			}
		}

		/// <summary>
		/// Uses the first curve point as the starting torque: Y is divided by the unit conversion
		/// factor and then by the actual rated torque. The result is rounded to two places, away
		/// from zero. For example, Y 30, factor 1 and rated torque 12 give 2.5. A NaN or zero rated
		/// torque yields 0 instead of dividing.
		/// </summary>
		private void FindRelativeStartingTorque(IEnumerable<DataPoint> torquePoints)
		{
			if (!torquePoints.Any())
				return;

			var torqueValue = !double.IsNaN(MotorConfigurator.ActualRatedTorque.Value) && !MotorConfigurator.ActualRatedTorque.Value.IsZero() ? torquePoints.First().Y / StsConfigHelper.LbftToNmConversionFactor(ElectricalLoadModel) / MotorConfigurator.ActualRatedTorque.Value : 0;

			RelativeStartingTorqueValue = Math.Round(torqueValue, 2, MidpointRounding.AwayFromZero);
		}
		/// <summary>
		/// Fires when the selected motor's article number changes; it updates the selection flag
		/// and the header that is built from it.
		/// </summary>
		private void MotorMlfb_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			IsMotorSelected = StsConfigHelper.IsMotorSelected(MotorConfigurator);
			OnPropertyChanged(nameof(MotorConfiguratorHeader));
		}

		/// <summary>
		/// Writes the requested ratings into the simulation state, then pushes the configurator's
		/// actual ratings onto the load model. It does nothing when there is no motor state.
		/// </summary>
		private void UpdateSimulationState()
		{
			if (StsSimulationState?.MotorState == null)
			{
				return;
			}

			StsSimulationState.MotorState.RatedPower = MotorConfigurator.RatedPower.Value;
			StsSimulationState.MotorState.RatedCurrent = MotorConfigurator.RatedCurrent.Value;
			SetMotorCurrentAndPower(MotorConfigurator.ActualRatedPower.Value, MotorConfigurator.ActualRatedCurrent.Value);
		}

		/// <summary>
		/// Returns early unless SavingDisabler.IsEnabled. Otherwise it attaches the simulation
		/// state to the load, refreshes power and current, and executes the save command for the
		/// given graph. It then marks the load feeder group's simulation as invalid and refreshes
		/// the symbol.
		/// </summary>
		public void Save(IGraph graph)
		{
			if (!SavingDisabler.IsEnabled) return;
			ElectricalLoadModel.StsSimulationState = StsSimulationState;
			SetMotorCurrentAndPower(MotorConfigurator.ActualRatedPower.Value, MotorConfigurator.ActualRatedCurrent.Value);
			SaveCommand?.Execute(graph, ElectricalLoadModel);
			m_CpdService.CpdDataProvider.SetStsSimulationInvalidStatus(LoadFeederGroup, true, graph);
			OnPropertyChanged(nameof(LoadTypeSymbolVm));
		}

		/// <summary>
		/// Load power and current are set before base.Save so the saved model carries the
		/// configurator's actual ratings.
		/// </summary>
		public override void Save()
		{
			SetMotorCurrentAndPower(MotorConfigurator.ActualRatedPower.Value, MotorConfigurator.ActualRatedCurrent.Value);
			base.Save();
		}

		/// <summary>
		/// UL loads get values in horsepower and amperes, with derived FLC and power factor. Any
		/// other load must be an ElectricalLoadIecModel, or the cast throws.
		/// </summary>
		private void SetMotorCurrentAndPower(double motorRatedPower, double motorRatedCurrent)
		{

			switch (ElectricalLoadModel)
			{
				case ElectricalLoadUlModel ulElectricalLoad:

					UlMainCircuitVoltage voltage = ulElectricalLoad.ElectricalNet.NominalVoltage;

					ulElectricalLoad.Power = motorRatedPower.As(Unit.HorsePower);
					ulElectricalLoad.CurrentFla = ValueWithUnit.Create(motorRatedCurrent, Unit.Ampere);

					// FLC comes from the UL table for the rated horsepower at the net's nominal
					// voltage, not from the motor's own rated current.
					double tableValueForRatedPower = CableDataUl.GetFlcCurrentForHorsePower(
						motorRatedPower,
						CableDataUl.GetVoltage(voltage),
						true);

					ulElectricalLoad.CurrentFlc = ValueWithUnit.Create(tableValueForRatedPower, Unit.Ampere);

					// Efficiency must be set before the next line, because the power factor is
					// derived from the just-written horsepower, nominal voltage, FLA and this
					// efficiency.
					ulElectricalLoad.EfficiencyFactor = UlConstants.DefaultPowerFactor;

					ulElectricalLoad.PowerFactor = UlConstants.CalculatePowerFactorFromEfficiency(ulElectricalLoad.Power.GetDouble(Unit.HorsePower), ulElectricalLoad.ElectricalNet.NominalVoltage,
						ulElectricalLoad.CurrentFla.GetDouble(Unit.Ampere), ulElectricalLoad.EfficiencyFactor);

					break;
				default:
					//IEC
					((ElectricalLoadIecModel)ElectricalLoadModel).Power = motorRatedPower.As(Unit.KiloWatt).AsUnit(Unit.Watt);
					((ElectricalLoadIecModel)ElectricalLoadModel).Current = ValueWithUnit.Create(motorRatedCurrent, Unit.Ampere);
					// For IEC the rated power is taken as kilowatts and stored in watts, and the
					// current in amperes.
					break;
			}

		}

		/// <summary>
		/// With no chart the series has no points. Otherwise only the first chart is used, and each
		/// Y is divided by the conversion factor: a point (0.5, 20) with factor 2 becomes (0.5,
		/// 10). A null first chart leaves Points null.
		/// </summary>
		private void PopulateMotorTorqueCurveDataActions()
		{
			MotorTorqueCurveData.Clear();
			MotorTorqueCurveData.Add(new PointSeries
			{
				Id = "MotorTorqueCurveSeriesSource",
				Kind = "MotorTorqueCurve",
				Points = MotorConfigurator.SelectedMotorTorqueChart.Value.Count <= 0
					? Enumerable.Empty<DataPoint>()
					: MotorConfigurator.SelectedMotorTorqueChart.Value.FirstOrDefault()?.Points.Select(p => new DataPoint(
						p.XValue, p.YValue/ StsConfigHelper.LbftToNmConversionFactor(ElectricalLoadModel)))
						,
				IsVisible = true
			});

			// Raised in addition to the collection's own change events, so bindings to the
			// property are refreshed as well.
			OnPropertyChanged(nameof(MotorTorqueCurveData));
		}
	}
}
