using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Controls;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.Specific
{
	/// <summary>
	/// Provides the content of the details popup for the S7-1200 devices.
	/// </summary>
	internal class LayoutS71200 : DetailsLayout
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LayoutS71200" /> class.
		/// </summary>
		/// <param name="graph">The currently used <see cref="ISolutionGraph" /> which contains all necessary information for the detailed account.</param>
		/// <param name="device">The selected device.</param>
		/// <param name="modules">The pluggable modules of the selected device.</param>
		public LayoutS71200(ISolutionGraph graph, Device device, IEnumerable<ModuleColumnBase> modules)
			: base(graph, device, modules)
		{
		}

		/// <summary>
		/// Cells exist only for plain module columns; any other column type or header gives an
		/// empty cell.
		/// </summary>
		public override object GetCellData(CircuitRowViewModel row, IModuleColumn moduleColumn)
		{
			if (moduleColumn is not ModuleColumn itemComponent)
			{
				return null;
			}

			switch (row.HeaderTextId)
			{
				case "InfeedSettingsPopup.Current1L":
					// The 1L current comes from the column's precomputed text, not from a
					// calculation here.
					return itemComponent.IsSuppliedBy1L ? itemComponent.CurrentOwnText : null;
				case "InfeedSettingsPopup.Infeed2L":
					return itemComponent.ShowInfeedLoad ? itemComponent.InfeedSelection : null;
				case "InfeedSettingsPopup.Current2L":
					return itemComponent.ShowCurrentLoad ? itemComponent.LoadCurrent : null;
				case "InfeedSettingsPopup.Sum":
					// The sum is shown only when the infeed is selected.
					return itemComponent.InfeedSelection.Value ? itemComponent.ModifiedLoadCurrentSum : null;
				default:
					return null;
			}
		}

		/// <summary>
		/// S7-1200 always yields the same two circuits: the 1L own circuit with its info text, then
		/// the 2L load circuit without a consumption row.
		/// </summary>
		public override IEnumerable<ICircuit> GetCircuits()
		{
			var circuitOwn = new List<CircuitRowViewModel>
			{
				new(Circuits.CircuitOwn, "InfeedSettingsPopup.Current1L"),
			};
				
			yield return new CircuitViewModel(Circuits.CircuitOwn, "InfeedSettingsPopup.Header1L", "InfeedSettingsPopup.Block1LInfo", circuitOwn);

			var circuitLoad = new List<CircuitRowViewModel>
			{
				new(Circuits.CircuitLoad, "InfeedSettingsPopup.Infeed2L", "InfeedSettingsPopup.Infeed2LInfo"),
				new(Circuits.CircuitLoad, "InfeedSettingsPopup.Current2L"),
				new(Circuits.CircuitLoad, "InfeedSettingsPopup.Sum", "InfeedSettingsPopup.Sum2LInfo"),
			};
			yield return new CircuitViewModel(Circuits.CircuitLoad, "InfeedSettingsPopup.Header2L", null, circuitLoad);
		}
	}
}
