/*
 * Drives the loading screen of the main circuit diagram. Construction shows the busy indicator and
 * calls LoadMainCircuitView, which reads the IEC and UL infeeds on a separate thread, then builds
 * a MainCircuitViewModel on the dispatcher and swaps the loading and diagram visibilities. The
 * view model held in McvVm listens to the status calculation service and is unregistered and
 * disposed whenever it is replaced or this loader is disposed. ReloadInfeedsInMainCircuitView
 * updates that view model with changed infeeds instead of rebuilding it.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.ViewModels
{
	/// <summary>
	/// Main Circuit Diagram Loading ViewModel
	/// </summary>
	public class McvLoaderViewModel : ViewModelBase
	{
		#region Private Members

		/// <summary>
		/// Graph of the Dalrilin File
		/// </summary>
		private readonly IReadOnlyGraph m_Graph;

		/// <summary>
		/// IInfeedHelper
		/// </summary>
		private readonly IInfeedIecHelper m_InfeedHelper;
		private readonly IInfeedUlHelper m_InfeedUlHelper;
		private readonly IPluginCommandFactory m_PluginCommandFactory;
		private readonly ICpdAssistant m_CpdAssistant;
		private readonly ICpdService m_CpdService;

		/// <summary>
		/// Loading visibility
		/// </summary>
		private Visibility m_IsloadingVisible;

		/// <summary>
		/// Main Circuit View Model
		/// </summary>
		private CircuitViewModel m_McvVM;

		/// <summary>
		/// Main Circuit View visibility
		/// </summary>
		private Visibility m_IsMCVVisible;

		/// <summary>
		/// Set by ValidateNewInfeedCreation when the infeed count grew by exactly one.
		/// </summary>
		private bool m_IsNewInfeedCreated;
		#endregion Private Members

		#region Public Properties

		/// <summary>
		/// BusyIndicator
		/// </summary>
		public BusyIndicatorViewModel BusyIndicator { get; private set; }

		/// <summary>
		/// Main Circuit View Model
		/// </summary>
		public CircuitViewModel McvVm
		{
			get => m_McvVM;
			set
			{
				m_McvVM = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Visibility of loading indicator
		/// </summary>
		public Visibility IsLoadingVisible
		{
			get { return m_IsloadingVisible; }
			set
			{
				m_IsloadingVisible = value;
				OnPropertyChanged();
			}
		}

		public bool IsInfeedCreated
		{
			get { return m_IsNewInfeedCreated; }
			set
			{
				m_IsNewInfeedCreated = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Visibility of main circuit view
		/// </summary>
		public Visibility IsMCVVisible
		{
			get { return m_IsMCVVisible; }
			set
			{
				m_IsMCVVisible = value;
				OnPropertyChanged();
			}
		}

		#endregion Public Properties

		#region constructor

		public McvLoaderViewModel(IReadOnlyGraph graph, IInfeedIecHelper infeedHelper, IInfeedUlHelper infeedUlHelper, IPluginCommandFactory pluginCommandFactory, ICpdAssistant cpdAssistant, ICpdService cpdService)
		{
			m_Graph = graph;
			this.m_InfeedHelper = infeedHelper;
			this.m_InfeedUlHelper = infeedUlHelper;
			this.m_PluginCommandFactory = pluginCommandFactory;
			this.m_CpdService = cpdService;
			this.m_CpdAssistant = cpdAssistant;

			// The text lookup is null-safe, so a missing service or text provider leaves the
			// indicator with a null message; the indicator starts busy.
			BusyIndicator = new BusyIndicatorViewModel(true, m_CpdService?.TextProvider?.GetText("LoadingMCV"));
			IsLoadingVisible = Visibility.Visible;
			IsMCVVisible = Visibility.Collapsed;

			LoadMainCircuitView();
		}

		#endregion constructor

		#region Public methods

		/// <summary>
		/// Method to Load Main Circuit Diagram View
		/// </summary>
		public void LoadMainCircuitView()
		{
			// The UL helper is optional and gives a null UL list when absent. Visibilities flip
			// only after InitCollection returns, because its dispatcher Invoke waits until the new
			// view model is built.
			Thread mainCircuitLoadThread =
				 new Thread(() =>
				 {
					 var infeedsList = m_InfeedHelper.GetInfeedList(m_Graph);
					 var infeedsUlList = m_InfeedUlHelper?.GetInfeedList(m_Graph);

					 InitCollection(infeedsList, infeedsUlList, m_CpdService, m_PluginCommandFactory);

					 IsLoadingVisible = Visibility.Collapsed;
					 IsMCVVisible = Visibility.Visible;
				 });

			// WPF objects need an STA thread; without a WPF application, InitCollection falls back
			// to this thread's own dispatcher.
			mainCircuitLoadThread.SetApartmentState(ApartmentState.STA);
			mainCircuitLoadThread.Start();
		}

		/// <summary>
		/// previousCount is the earlier combined IEC plus UL count. Example: previous 3, now 4 sets
		/// IsInfeedCreated and returns true; now 5 clears it and returns true; now 3 clears it and
		/// returns false. The UL helper must be set here.
		/// </summary>
		public bool ValidateNewInfeedCreation(int previousCount)
		{
			int infeedIecCount = m_InfeedHelper.GetInfeedList(m_Graph).Count();
			int newCount = (m_InfeedUlHelper.GetInfeedList(m_Graph).Count()) + infeedIecCount;

			IsInfeedCreated = ((previousCount + 1) == newCount);

			return (previousCount != newCount);
		}

		/// <summary>
		/// Hands the infeeds of the changed groups to the main circuit view, which redraws only those.
		/// </summary>
		public void ReloadInfeedsInMainCircuitView(IEnumerable<IReadOnlyExtensibleGroup> infeedChanges)
		{
			// Only infeeds whose Group is among the changed groups are kept; a missing UL helper
			// leaves just IEC infeeds, and ToList evaluates the query once.
			var changedGroups = new HashSet<IReadOnlyGroup>(infeedChanges);
			IEnumerable<InfeedBaseModel> infeeds = m_InfeedHelper.GetInfeedList(m_Graph).Cast<InfeedBaseModel>()
				.Concat(m_InfeedUlHelper?.GetInfeedList(m_Graph) ?? Enumerable.Empty<InfeedBaseModel>())
				.Where(infeed => changedGroups.Contains(infeed.Group))
				.ToList();

			McvVm?.ReloadInfeeds(infeeds);
		}

		#endregion Public methods


		#region Private methods

		private void InitCollection(IEnumerable<InfeedIecModel> infeedsIec, IEnumerable<InfeedUlModel> infeedsUl, ICpdService cpdService, IPluginCommandFactory pluginCommandFactory)
		{
			var dispatcher = System.Windows.Application.Current == null
				? Dispatcher.CurrentDispatcher
				: System.Windows.Application.Current.Dispatcher;

			dispatcher.Invoke(() =>
			{
				// The old view model is disposed and unregistered before the new one is created
				// and registered, so only one listens to status calculations.
				DisposeMainCircuitViewModel();
				McvVm = new MainCircuitViewModel(infeedsIec, infeedsUl, cpdService, m_InfeedHelper, m_InfeedUlHelper, pluginCommandFactory, m_Graph.GetProject(), m_CpdAssistant);
				McvVm.CreateCircuitView();
				cpdService.StatusCalculationService.RegisterListener(McvVm);
			});
		}

		private void DisposeMainCircuitViewModel()
		{
			if (McvVm is not null)
			{
				McvVm.Dispose();
				m_CpdService.StatusCalculationService.UnregisterListener(McvVm);
			}
		}

		/// <summary>
		/// Releases the held view model only on explicit disposal; OnHide of the basic view
		/// submodule disposes this loader.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				DisposeMainCircuitViewModel();
			}
		}

		#endregion Private methods

	}
}
