namespace Cyravex.Base.Prism.SelectionTool.Commands.Helpers;

using Cyravex.Base.Text;
using Cyravex.Base.Locale;
using Cyravex.Windows.Prism.Popup.Controls;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Messaging;
using Services;
using Base.Services;
using Text;
using Base.SelectionTool.Converters;
using Base.SelectionTool.Message;
using Graph;
using ServiceLocation;
using Settings;
using ComponentModel;
using Base.SelectionTool.States;
using Locale;
using Plugin;
using State;

/// <summary>
/// This class is used to convert devices carried by a LibraryNode to a library standard, i. e. it is ensured that a MLFB has a VIEW MLFB.
/// </summary>
public class LibraryGraphConverter
{
	#region Fields

	private readonly string _currentVersion;

	/// <summary>
	/// The editions service
	/// </summary>
	private readonly IEditionsService _editionsService;

	/// <summary>
	/// The exported solution exporter may have additional information that is important for the conversion. This is passed via this field.
	/// </summary>
	private readonly string _graphVersion;

	/// <summary>
	/// The group service
	/// </summary>
	private readonly IGroupService _groupService;

	/// <summary>
	/// The ipc service to use.
	/// </summary>
	private readonly IIpcService _ipcService;

	/// <summary>
	/// The library service
	/// </summary>
	private readonly ILibraryService _libraryService;

	/// <summary>
	/// The locale service provider.
	/// </summary>
	private readonly ILocaleAppComponent _localeAppComponent;

	/// <summary>
	/// The global messenger.
	/// </summary>
	private readonly IMessenger _messenger;

	/// <summary>
	/// The plugin repository that contains all the plugins.
	/// </summary>
	private readonly IPluginRepository _pluginRepository;

	/// <summary>
	/// The popup service.
	/// </summary>
	private readonly IPopupService _popupService;

	/// <summary>
	/// Product service to recognize point device.
	/// </summary>
	private readonly IProductService _productService;

	/// <summary>
	/// Service for factory methods
	/// </summary>
	private readonly IDeviceFactoryService _deviceFactoryService;

	/// <summary>
	/// The service to repair graph. TIA port migration.
	/// </summary>
	private readonly Base.SelectionTool.Services.ISolutionGraphRepairService _repairService;

	/// <summary>
	/// The state machine client application.
	/// </summary>
	private readonly Base.SelectionTool.Services.IStateMachineClientApplication _stateMachineClientApplication;

	/// <summary>
	/// The provider to get text of given key.
	/// </summary>
	private readonly ITextAppComponent _textAppComponent;
	
	/// <summary>
	/// The factory for graphs
	/// </summary>
	private readonly SolutionGraphFactory _graphFactory = new SolutionGraphFactory();

	#endregion

	#region Constructors

	/// <summary>
	/// Creates a new instance.
	/// </summary>
	/// <param name="graphVersion">The version of the graph to convert.</param>
	/// <param name="popupService">The popup service.</param>
	public LibraryGraphConverter(string graphVersion, IPopupService popupService)
	{
		_graphVersion = graphVersion;

		_ipcService = ServiceLocator.Current.GetInstance<IIpcService>();
		_repairService = ServiceLocator.Current.GetInstance<Base.SelectionTool.Services.ISolutionGraphRepairService>();
		_groupService = ServiceLocator.Current.GetInstance<IGroupService>();
		_pluginRepository = ServiceLocator.Current.GetInstance<IPluginRepository>();
		_editionsService = ServiceLocator.Current.GetInstance<IEditionsService>();
		_messenger = ServiceLocator.Current.GetInstance<IMessenger>();
		_stateMachineClientApplication = ServiceLocator.Current.GetInstance<Base.SelectionTool.Services.IStateMachineClientApplication>();
		_productService = ServiceLocator.Current.GetInstance<IProductService>();
		_textAppComponent = ServiceLocator.Current.GetInstance<ITextAppComponent>();
		_localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
		_currentVersion = ServiceLocator.Current.GetInstance<Base.SelectionTool.Settings.IAppSettings>().AppVersion;
		_popupService = popupService;
		_libraryService = ServiceLocator.Current.GetInstance<ILibraryService>();
		_deviceFactoryService = ServiceLocator.Current.GetInstance<IDeviceFactoryService>();
	}

	#endregion

	#region Properties

	/// <summary>
	/// Gets the converted library graph of the job graph that was given in the constructor.
	/// </summary>
	public IGraph ConvertedGraph { get; private set; }

	/// <summary>
	/// There might exist situations where the conversion has to be aborted completely and the library graph should not be created. 
	/// Set to true in this case. There is also the chance to roll back to a previous graph version.
	/// </summary>
	public bool Rollback { get; private set; }

	#endregion

	#region Methods

	private void ApplyChangesToLibrary(IGraph convertedGraph, Identifiable root)
	{
		// only add device, i. e. set node model
		if (null == root)
		{
			return;
		}

		var caption = _textAppComponent.GetText("Library.ApplyChange.Title");
		var content = _textAppComponent.GetText("Library.ApplyChange.Text");

		var result = _popupService.ShowMessage(caption, content, PopupButtons.OkAndCancel, PopupIcon.Question);

		// Only confirmation continues; No, Cancel and Other all leave the library untouched, and
		// any other state falls through to the write.
		switch (result.ResultState)
		{
			case PopupCloseStates.No:
			case PopupCloseStates.Cancel:
			case PopupCloseStates.Other:
				return;
		}

		// The converted graph is cloned so the library receives its own copy and the graph kept in
		// ConvertedGraph is not changed by ConvertBack.
		var solutionGraph = (ISolutionGraph) convertedGraph.Clone();

		// ConvertBack reverses the Convert done during open-file conversion so the library stores
		// devices in library form.
		var converter = new UnknownDeviceTypeConverter(_productService, _editionsService); // important because channel order attribution etc. are set for library devices
		converter.ConvertBack(solutionGraph);

		var libraryGraph = _libraryService.GetLibrarySolutionGraph();

		// The parent is looked up before removal, because once the root is removed it can no
		// longer be located in the library graph.
		var parent = libraryGraph.GetParent(root);
		libraryGraph.Remove(root);
		_libraryService.AddSubGraph(solutionGraph, parent);
	}

	private void ApplyRegularOpenFileConversion(ISolutionGraph graph, Tracker tracker)
	{
		// we track from here, because OpenFile will convert product DSPs to module DSPs
		graph.ObjectChanged += tracker.TrackGraphChange;
		// The handler is attached before any conversion step so that every change, including the
		// product to module DSP conversion, marks the graph as changed; finally detaches it even
		// when a step throws.
		try
		{
			var converter = new UnknownDeviceTypeConverter(_productService, _editionsService); // handles devices unavailable library
			converter.Convert(graph);

			var repairer = new TiaFileSolutionGraphRepairer(graph, _productService, _ipcService, _textAppComponent, _localeAppComponent, _repairService, _groupService, _pluginRepository, _deviceFactoryService);
			// Without a graph version there is nothing to compare against, so the repair
			// investigation and its popups are skipped.
			if (null != _graphVersion)
			{
				var messages = repairer.InvestigateSolutionGraph(_graphVersion, _currentVersion, true);
				foreach (var message in messages.PopupsToShow)
				{
					_popupService.ShowMessage(message.Title, message.Description,
						Enum.Parse<Cyravex.Windows.Prism.Popup.Controls.PopupButtons>(message.PopupButtons.ToString()),
						Enum.Parse<Cyravex.Windows.Prism.Popup.Controls.PopupIcon>(message.PopupIcon.ToString()));
				}
			}

			// MLFB conversion runs last, after the repairer, so it sees the repaired graph and its
			// changes are still tracked.
			ConvertMlfbs(graph, tracker);
		}
		finally
		{
			graph.ObjectChanged -= tracker.TrackGraphChange;
		}
	}

	/// <summary>
	/// Converts the graph that was given in the constructor to a library graph. Conversion result can be grabbed with <see cref="ConvertedGraph"/>.
	/// </summary>
	/// <param name="solutionGraph">The graph to convert.</param>
	/// <param name="root">The root of the graph to convert.</param>
	public void Convert(IGraph solutionGraph, Identifiable root)
	{
		// set parent model, so that device for library will not added to tree view
		var globalGraph = (IGraph) solutionGraph.Clone();

		// create new graph to setup the library nodes, reject all other information
		var graph = _graphFactory.CreateGraph();
		// Must be set before Update so that child model nodes raised during the copy end up in the
		// library nodes.
		graph.RaiseAggregatesObjectChanged = true; // necessary so that child model node is put in library nodes
		graph.Update(globalGraph); // does not transfer aggregate because they are removed

		var tracker = new Tracker();

		// ConvertGraph fills the tracker; its flags decide below whether to roll back or write to
		// the library.
		ConvertGraph(graph, tracker);

		// can happen if mlfb converter aborted
		if (tracker.MlfbConvertAborted || tracker.DeniedLoading)
		{
			// if the user wants to abort, the library file must not be changed
			Rollback = true;
			return;
		}

		// ask user whether library device should be changed with all instances in library
		if (tracker.GraphChanged)
		{
			ApplyChangesToLibrary(graph, root);
		}

		ConvertedGraph = graph;
	}

	private void ConvertGraph(IGraph graph, Tracker tracker)
	{
		var solutionGraph = (ISolutionGraph) graph;
		// Root nodes are captured before a solution node is added, because that node would
		// otherwise become a root and the devices would no longer be.
		var rootNodes = graph.RootNodes.ToList(); // to get the nodes on root level
		var devices = graph.Nodes.OfType<Device>().ToList(); // to remove the library version later

		// When the graph already carries a solution it is used as is and not removed at the end.
		var hasSolution = null != solutionGraph.GetSolution(); // send from ControllerBuilder that it calls convert
		if (!hasSolution)
		{
			// A temporary solution linked to every former root gives the conversion the same shape
			// as an opened project file.
			var solution = SolutionFactory.CreateSolution("LibraryImportedSolution");
			graph.AddNode(solution);

			foreach (var identifiable in rootNodes) // add association solution - device recreate old graph
			{
				var association = SolutionFactory.CreateIdentifiableAssociation(solution, identifiable);
				graph.AddEdge(association);
			}
		}

		foreach (var device in devices)
		{
			device.RemoveProperty("LibraryVersion");
		}

		// has another plugin already denied loading the graph?
		if (null != _graphVersion && _pluginRepository.PluginDeniesLoading(solutionGraph, _graphVersion, _currentVersion))
		{
			tracker.DeniedLoading = true;
		}
		else
		{
			ApplyRegularOpenFileConversion(solutionGraph, tracker);
		}

		// The temporary solution and its edges are removed again so the library graph keeps only
		// the devices.
		if (!hasSolution)
		{
			var solutionAggregate = solutionGraph.GetSolution();
			// Outgoing edges of the temporary solution are only the associations added above, so
			// all of them can be removed.
			var solutionToDevicesEdges = graph.GetOutgoingEdges(solutionAggregate).ToList(); // always solution - device in library
			graph.RemoveEdges(solutionToDevicesEdges);
			graph.RemoveNode(solutionAggregate);
		}
	}

	private void ConvertMlfbs(ISolutionGraph graph, Tracker tracker)
	{
		// do the conversion of mlfb, duplicate handling is done in dedicated module (MlfbConverter)
		Action<ConvertMlfbsResultTechMessage> onMlfbConverterResult = message => tracker.OnMlfbConverterResult(message, _productService);

		// The subscription must exist before Process, because the result message arrives while the
		// MlfbConverter dialog runs; finally unsubscribes so the lambda capturing this tracker is
		// not called later.
		_messenger.Subscribe<ConvertMlfbsResultTechMessage>(onMlfbConverterResult);
		try
		{
			var currentState = _stateMachineClientApplication.GetCurrentState();

			// Only the waiting-for-input state supplies a background module; every other state
			// passes null.
			var backgroundAppModule = (currentState as ApplicationWaitingForInputState)?.BackgroundAppModule;
			var view = GetView(currentState);

			var additionalInformation = new Dictionary<string, object> {
				["Graph"] = graph,
				["HideCancelInformation"] = true
			};

			var newState = new DialogModuleSelectedTechMessage(this, "MlfbConverter", backgroundAppModule, view, null, null) {AdditionalInformation = additionalInformation};
			_stateMachineClientApplication.Process(newState);
		}
		finally
		{
			_messenger.Unsubscribe<ConvertMlfbsResultTechMessage>(onMlfbConverterResult);
		}
	}

	/// <summary>
	/// Maps the current state to the view name the dialog is opened in; states other than the two
	/// handled fall back to "Project".
	/// </summary>
	private static string GetView(IState currentState)
	{
		switch (currentState)
		{
			case ApplicationWaitingForInputState applicationWaitingForInputState:
				return applicationWaitingForInputState.View;
			case ModuleInPortalSelectedState:
				return "Portal";
			default:
				return "Project";
		}
	}
	
	#endregion

	#region Nested Types

	/// <summary>
	/// Collects the outcome of one conversion run; Convert reads its flags to choose between
	/// rollback, asking the user and returning the graph.
	/// </summary>
	private sealed class Tracker
	{
		#region Properties

		public bool GraphChanged { get; private set; }
		
		public bool MlfbConvertAborted { get; private set; }
		
		public bool DeniedLoading { get; set; }
		
		#endregion

		#region Methods

		public void OnMlfbConverterResult(ConvertMlfbsResultTechMessage message, IProductService productService)
		{
			// On abort no replacements are made, and Convert rolls back.
			if (message.IsConverterAbort)
			{
				MlfbConvertAborted = true;
				return;
			}

			// Replaces the invalid MLFBs in the graph and then in the stored user selection
			// configurations, using the same relation list.
			Cyravex.Business.SelectionTool.Helper.MlfbHelper.ReplaceMlfbs(message.Graph, message.InvalidMlfbsRelations, productService);
			Cyravex.Business.SelectionTool.Helper.UserSelectionPersistenceHelper.ReplaceAllMlfbsInUserSelectionConfigurations(message.Graph, message.InvalidMlfbsRelations);
		}

		public void TrackGraphChange(object sender, ObjectChangedEventArgs objectChangedEventArgs)
		{
			GraphChanged = true;
		}
		
		#endregion
	}

	#endregion
}
