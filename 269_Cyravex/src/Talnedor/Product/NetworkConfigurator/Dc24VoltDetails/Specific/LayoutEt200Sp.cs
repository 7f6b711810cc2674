/*
 * Builds the ET200SP details popup on top of the base layout. If the device carries any power
 * supply, it shows one load circuit; otherwise it shows an own circuit and then a load circuit.
 * Either way, the circuits of a nested ET200AL layout follow when AL modules are plugged.
 * GetCellData and GetNetworks send AL modules to the AL circuit and keep them out of the regular
 * circuits. GetErrorStatus2L adds a phase-current check for AL modules and an output-current check
 * for power supplies on top of the base status.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.SelectionTool.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Specific
{
	/// <summary>
	/// Provides the content of the details popup for the ET200SP devices.
	/// </summary>
	internal class LayoutEt200Sp : DetailsLayout
	{
		private readonly ISolutionGraph _solutionGraph;
		private readonly LayoutEt200Al _layoutAl;
		private const string CircuitOwnHeaderId = "InfeedSettingsPopup.Header1L.ET200_SP";
		private const string CircuitLoadHeaderId = "InfeedSettingsPopup.TotalSumHeader.ET200_SP";
		private const string CircuitLoadInfoId = "InfeedSettingsPopup.TotalSumInfo.ET200_SP";
		private const string CircuitPsHeaderInfoId = "InfeedSettingsPopup.CircuitPSHeaderInfoId";
		private const string CircuitPsHeaderId = "InfeedSettingsPopup.CircuitPSHeaderId";

		/// <summary>
		/// Initializes a new instance of the <see cref="LayoutEt200Sp" /> class.
		/// </summary>
		/// <param name="graph">The currently used <see cref="ISolutionGraph" /> which contains all necessary information for the detailed account.</param>
		/// <param name="device">The selected device.</param>
		/// <param name="modules">The pluggable modules of the selected device.</param>
		public LayoutEt200Sp(ISolutionGraph graph, Device device, IEnumerable<ModuleColumnBase> modules)
			: base(graph, device, modules)
		{
			_solutionGraph = graph;
			// The AL layout gets the base class's Modules property rather than the raw modules
			// argument, and the two layouts share the same graph and device.
			_layoutAl = new LayoutEt200Al(graph, device, Modules);
		}

		protected override bool DoesShowInfeed2L(ModuleColumnBase moduleColumn)
		{
			// Infeed 2L is shown for columns that already show infeed load, for power supplies and
			// for members of the "Interfacemodule" article group.
			return moduleColumn.ShowInfeedLoad || IsPowerSupply(moduleColumn.Module) || ProductService.IsMemberOfArticleGroup(moduleColumn.Module.Mlfb, "Interfacemodule");
		}

		public override object GetCellData(CircuitRowViewModel row, IModuleColumn moduleColumn)
		{
			var twoPhase = moduleColumn as TwoPhaseModuleColumn;
			// This is true for any row outside the own and load circuits, which means the AL
			// circuit rows from _layoutAl.
			var isCircuitLoad = row.Circuit != Circuits.CircuitOwn && row.Circuit != Circuits.CircuitLoad;
			var isAlModule = IsAlModule(twoPhase?.Module);
			// isAlModule is only true for a TwoPhaseModuleColumn, because for any other column
			// twoPhase is null and IsAlModule returns false. An AL column in an AL row is
			// therefore filled by the AL layout.
			if (isCircuitLoad && isAlModule)
			{
				return _layoutAl.GetCellData(row, moduleColumn);
			}

			// A mismatch gets an empty cell. That covers an AL column in an own or load row, and a
			// non-AL column in an AL row.
			if (isCircuitLoad || isAlModule)
			{
				return null;
			}
			
			if (moduleColumn is not ModuleColumn itemComponent)
			{
				return null;
			}

			switch (row.HeaderTextId)
			{
				case "InfeedSettingsPopup.PrivateConsumption2L":
					// The own consumption is refreshed from the column before it is returned.
					itemComponent.OwnConsumption.SetOwnConsumption(itemComponent);
					return itemComponent.OwnConsumption;
				case "InfeedSettingsPopup.Current1L":
					return itemComponent.IsSuppliedBy1L
						? CalculationService.GetCurrentConsumption1L(Graph, itemComponent.Module).ToString(Culture)
						: null;
				case "InfeedSettingsPopup.Infeed2L":
					return itemComponent.ShowInfeedLoad ? itemComponent.InfeedSelection : null;
				case "InfeedSettingsPopup.Current2L":
					return itemComponent.ShowCurrentLoad ? itemComponent.LoadCurrent : null;
				case "InfeedSettingsPopup.Sum":
					// For a power supply, the sum is its total current consumption formatted with
					// the current culture. Any other column shows ModifiedLoadCurrentSum only
					// while its infeed selection is on.
					if (IsPowerSupply(itemComponent.Module))
					{
						return CalculationService.GetCurrentConsumption(Graph, itemComponent.Module)
							.ToString(System.Globalization.CultureInfo.CurrentCulture);
					}

					return itemComponent.InfeedSelection.Value ? itemComponent.ModifiedLoadCurrentSum : null;
				default:
					return null;
			}
		}

		public override IEnumerable<ICircuit> GetCircuits()
		{
			// The list is built once, because it is checked twice: first for power supplies, then
			// for AL modules. Since this is an iterator, that happens on each new enumeration.
			var archive = Device.GetArticlesPluggedAnywhere<Module>(Graph).ToList();
			if (archive.Any(IsPowerSupply))
			{
				var circuitLoad = new List<CircuitRowViewModel>
				{
					new(Circuits.CircuitLoad, "InfeedSettingsPopup.PrivateConsumption2L"),
					new(Circuits.CircuitLoad, "InfeedSettingsPopup.Infeed2L", "InfeedSettingsPopup.Infeed2LInfo"),
					new(Circuits.CircuitLoad, "InfeedSettingsPopup.Current2L"),
					new(Circuits.CircuitLoad, "InfeedSettingsPopup.Sum", "InfeedSettingsPopup.Sum2LInfo"),
				};
				yield return new CircuitViewModel(Circuits.CircuitLoad, CircuitPsHeaderId, CircuitPsHeaderInfoId, circuitLoad);
			}
			else
			{
				var circuitOwn = new List<CircuitRowViewModel>
				{
					new(Circuits.CircuitOwn, "InfeedSettingsPopup.Current1L"),
				};
					
				yield return new CircuitViewModel(Circuits.CircuitOwn, CircuitOwnHeaderId, null, circuitOwn);

				var circuitLoad = new List<CircuitRowViewModel>
				{
					new(Circuits.CircuitLoad, "InfeedSettingsPopup.PrivateConsumption2L"),
					new(Circuits.CircuitLoad, "InfeedSettingsPopup.Infeed2L", "InfeedSettingsPopup.Infeed2LInfo"),
					new(Circuits.CircuitLoad, "InfeedSettingsPopup.Current2L"),
					new(Circuits.CircuitLoad, "InfeedSettingsPopup.Sum", "InfeedSettingsPopup.Sum2LInfo"),
				};
				yield return new CircuitViewModel(Circuits.CircuitLoad, CircuitLoadHeaderId, CircuitLoadInfoId, circuitLoad);
			}

			// The AL circuits come after the own and load circuits, so they show last.
			if (archive.Any(IsAlModule))
			{
				foreach (var layout in _layoutAl.GetCircuits())
				{
					yield return layout;
				}
			}
		}

		protected override Cyravex.SelectionTool.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels.ErrorStateViewModel GetErrorStatus2L(ModuleColumnBase module)
		{
			var errorStatus2l = base.GetErrorStatus2L(module);
			if (IsAlModule(module.Module))
			{
				// For AL modules, an error from the base class wins over the phase-current check.
				if (errorStatus2l.Status == "Error")
				{
					return errorStatus2l;
				}

				// If the base status is not an error, a two-phase column that exceeds its maximum
				// phase current becomes an error.
				if (module is TwoPhaseModuleColumn { IsMaxPhaseCurrentExceeded: true })
				{
					return new Cyravex.SelectionTool.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels.ErrorStateViewModel("Error", PhaseCurrentExceededTextId);
				}
			}

			// The output-current check only replaces an "Ok" status, so any other base status
			// passes through unchanged.
			if (errorStatus2l.Status == "Ok" && IsPowerSupply(module.Module))
			{
				var current = ProductService.GetArticlePropertyValue(module.Module.Mlfb, "OutputCurrent").AsDouble();
				// The comparison is strict. With an OutputCurrent of 5 and a consumption of 6.2
				// this returns an error, but a consumption of exactly 5 stays Ok.
				if (CalculationService.GetCurrentConsumption(Graph, module.Module) > current)
				{
					return new Cyravex.SelectionTool.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels.ErrorStateViewModel("Error", TextIdPowerSupplyInsufficient);
				}
			}

			return errorStatus2l;
		}

		public override IEnumerable<IDetailsNetwork> GetNetworks(CircuitViewModel circuitViewModel)
		{
			if (circuitViewModel.Circuit == Circuits.CircuitLoad)
			{
				// Each column is flattened together with its SubModules, so plugged submodules
				// also count. The load circuit keeps only non-AL ModuleColumns.
				var moduleColumns = Modules
					.SelectMany(m => m.Yield().Concat(m.SubModules))
					.OfType<ModuleColumn>()
					.Where(m => !IsAlModule(m.Module));
				return GetNetworks2L(moduleColumns);
			}

			if (circuitViewModel.Circuit == Circuits.CircuitEt200Al)
			{
				// The AL circuit gets the opposite filter, so every ModuleColumn lands in exactly
				// one of the two circuits.
				var moduleColumns = Modules
					.SelectMany(m => m.Yield().Concat(m.SubModules))
					.OfType<ModuleColumn>()
					.Where(m => IsAlModule(m.Module));
				return GetNetworks2L(moduleColumns);
			}

			return base.GetNetworks(circuitViewModel);
		}

		private bool IsAlModule(Module module)
		{
			// A null module is allowed here because GetCellData passes twoPhase?.Module.
			return module != null && ProductService.IsMemberOfDeviceType(module.Mlfb, "ET200_AL");
		}

		private bool IsPowerSupply(IArticle article)
		{
			// This expects a non-null article, unlike IsAlModule.
			return ProductService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply");
		}
	}
}
