using Siemens.Dalrilin.CPD.Common.Attributes;
using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.ViewModels;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.Modules
{
	/// <summary>
	/// Main Circuit Basic view module
	/// </summary>
	[AllowDependencyInjection]
	public class MainCircuitBasicViewSubModule : MainCircuitBasicViewSubModuleBase
	{
		/// <summary>
		/// Default instance built with the parameterless constructor, so its helper fields are all
		/// null.
		/// </summary>
		static public MainCircuitBasicViewSubModule ReferenceInstance { get; set; } = new MainCircuitBasicViewSubModule();

		private readonly IInfeedIecHelper m_InfeedHelper;
		private readonly IInfeedUlHelper m_InfeedUlHelper;
		private readonly ICpdAssistant m_CpdAssistant;
		private readonly ICpdService m_CpdService;
		private readonly IGraphHelper m_GraphHelper;

		public MainCircuitBasicViewSubModule()
		{

		}

		public MainCircuitBasicViewSubModule(IInfeedIecHelper infeedHelper, IInfeedUlHelper infeedUlHelper, ICpdAssistant cpdAssistant, ICpdService cpdService, IGraphHelper graphHelper)
		{
			m_InfeedHelper = infeedHelper;
			m_InfeedUlHelper = infeedUlHelper;
			this.m_CpdAssistant = cpdAssistant;
			m_CpdService = cpdService;
			this.m_GraphHelper = graphHelper;
		}

		/// <summary>
		/// Gets the title.
		/// </summary>
		/// <param name="culture">The culture.</param>
		/// <returns></returns>
		public override string GetTitle(CultureInfo culture)
		{
			return TextProvider.GetText("MainCircuitBasicViewTitle", culture);
		}

		/// <summary>
		/// Handles changes in a graph of the data connection
		/// </summary>
		/// <param name="viewModel">View Model</param>
		/// <param name="changes">object containing changes in the graph</param>
		public override void OnChange(INotifyPropertyChanged viewModel, GraphChangeSet changes)
		{
			if (changes is not null)
			{
				if (viewModel is McvLoaderViewModel mvm)
				{
					// Undo or redo rebuilds the whole view; other changes only reload changed
					// infeeds.
					if (ShouldRefreshMainCircuitView(changes))
					{
						mvm.LoadMainCircuitView();
					}
					else if (mvm.McvVm is not null && !mvm.McvVm.IsReloadDisabled)
					{
						var infeedChanges = m_GraphHelper.GetInfeedChanges<AllStandards>(changes);

						if (infeedChanges.Any())
						{
							mvm.ReloadInfeedsInMainCircuitView(infeedChanges);
						}
					}
				}
			}
		}

		/// <summary>
		/// Called when hiding the assigned view
		/// </summary>
		/// <param name="viewModel">View Model</param>
		public override void OnHide(INotifyPropertyChanged viewModel)
		{
			(viewModel as IDisposable)?.Dispose();
		}

		/// <summary>
		/// Always show plugin
		/// </summary>
		/// <param name="graph">dalrilin project</param>
		/// <returns>true</returns>
		public override bool IsVisible(IReadOnlyGraph graph)
		{
			return true;
		}

		/// <summary>
		/// Accordion event of Main circuit diagram
		/// </summary>
		/// <param name="graph">dalrilin project</param>
		/// <returns>view model</returns>
		public override INotifyPropertyChanged OnShow(IReadOnlyGraph graph)
		{
			// A new loader, and so a new background load, is created each time the view is shown.
			return new McvLoaderViewModel(graph, m_InfeedHelper, m_InfeedUlHelper, new PluginCommandFactory(), m_CpdAssistant, m_CpdService);
		}

		private bool ShouldRefreshMainCircuitView(GraphChangeSet changes)
		{
			return m_GraphHelper.IsUndoOrRedo(changes);
		}
	}
}
