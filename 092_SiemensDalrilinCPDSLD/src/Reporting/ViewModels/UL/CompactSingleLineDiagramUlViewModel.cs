/*
 * Builds the compact UL single line diagram for one load feeder. The constructor stores its inputs
 * and, for a non-null feeder, CreateSldComponents takes one of two paths. A user-defined load is
 * drawn directly. A feeder with a start type other than None gets a starter, a line into it, a
 * cable length indicator and a load, which is the dual-connect load for star-delta starts. A
 * feeder that is not user-defined and has StartType None gets no components.
 */
using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.Common;
using Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.UL;

/// <summary>
/// The viewmodel for the Single Line Diagram UL.
/// </summary>
public class CompactSingleLineDiagramUlViewModel : CompactSldBaseViewModel
{
	#region Fields

	/// <summary>
	/// This value can change: it is set to 25 for user-defined loads before any layout reads it.
	/// </summary>
	private double m_StarterLeft = 50;
	private readonly double m_StarterTop = 20;
	private readonly double m_Half = 0.5;
	/// <summary>
	/// Only used as the top of a user-defined load.
	/// </summary>
	private readonly double m_LoadTop = 80;
	/// <summary>
	/// The gap between the starter's bottom and the load's top. It also offsets the cable length
	/// indicator.
	/// </summary>
	private readonly double m_CompactConnectionLength = 15;
	private readonly LoadFeederUlModel? m_LoadFeeder;
	private readonly ICpdService? m_CpdService;
	private readonly bool m_ShowProperties;
	/// <summary>
	/// Only fetched on the starter path, and stays null otherwise.
	/// </summary>
	private CableDimensioningSavingResultUl? m_CalculationResult;
	private readonly IElectricalLoadUl? m_ElectricalLoad;
	private readonly string? m_LoadFeederName;
	/// <summary>
	/// Set by AddStarter. Later layout methods dereference it with !, so they must run after
	/// AddStarter.
	/// </summary>
	private SldViewModelBase? m_Starter;

	#endregion

	#region Properties
	/// <summary>
	/// 	ParentInfeedVm (Required for copy/pasting)
	/// </summary>
	internal CompactInfeedUlViewModel? ParentInfeedVm { get; set; }

	/// <summary>
	/// Indicates whether the SLD is selected.
	/// </summary>
	public bool IsSelected => false;

	/// <summary>
	/// Gets the opacity value.
	/// </summary>
	public double Opacity => CPD.Common.Constants.Const_One;

	/// <summary>
	/// Gets or sets the load feeder.
	/// </summary>
	public IFeederUl? Feeder { get; set; }

	#endregion

	#region Construction

	/// <summary>
	/// Initializes a new instance of the <see cref="CompactSingleLineDiagramUlViewModel"/> class.
	/// </summary>
	/// <param name="loadFeeder">The load feeder.</param>
	/// <param name="cpdService">The CpdService.</param>
	/// <param name="showProperties"></param>
	public CompactSingleLineDiagramUlViewModel(LoadFeederUlModel? loadFeeder, ICpdService? cpdService, bool showProperties)
	{
		AutomationIdProperties = "SingleLineDiagramUlProperties";
		AutomationIdSymbol = "SingleLineDiagramUlView";
		m_ShowProperties = showProperties;
		m_LoadFeeder = loadFeeder;
		m_CpdService = cpdService;
		// Width is set even when no feeder is given.
		Width = SldConstants.CompactSldWidth;

		if (m_LoadFeeder != null)
		{
			// These are copied before CreateSldComponents, which reads them.
			m_LoadFeederName = m_LoadFeeder.LoadFeederName;
			Feeder = m_LoadFeeder.Feeder;
			m_ElectricalLoad = m_LoadFeeder.ElectricalLoad;
			CreateSldComponents();
		}
	}

	/// <summary>
	/// Creates the SLD components.
	/// </summary>
	private void CreateSldComponents()
	{
		// The user-defined check comes first, so such a feeder never gets a starter, whatever its
		// start type.
		if (m_LoadFeeder!.IsUserDefinedLoad)
		{
			m_StarterLeft = 25;
			SetConnectionToLoad();
			AddUserDefinedLoad();
		}
		else if (Feeder != null && Feeder.StartType != StartType.None)
		{
			// Fetched before AddLoad or AddLoadStarDelta, which pass it on to the load view model.
			m_CalculationResult = m_CpdService?.CpdDataProvider?.GetCalculationResult(Feeder);
			// AddStarter must come before SetConnectionToStarter, which reads the starter's width.
			AddStarter();
			SetConnectionToStarter();
			// The indicator sits 40 units left of m_StarterLeft, at InfeedLineHeight plus 15 / 3 =
			// 5.
			ComponentCollection.Add(new CableLengthIndicatorViewModel(
										m_StarterLeft - 40,
										SldConstants.InfeedLineHeight + (m_CompactConnectionLength / 3.0),
										m_ElectricalLoad?.GetCompleteCableLength(), null));
			// Star-delta needs the dual-connect load so that the second starter output has an
			// input to join.
			if (Feeder.StartType == StartType.StarDelta)
			{
				AddLoadStarDelta();
			}
			else
			{
				AddLoad();
			}
		}
	}

	/// <summary>
	/// Adds the user defined load.
	/// </summary>
	private void AddUserDefinedLoad()
	{
		// The load is placed at (25, 80), because m_StarterLeft was set to 25 just before.
		var userDefinedLoad = new UserDefinedLoadUlViewModel(m_ElectricalLoad, m_CpdService, m_LoadFeeder!.LoadFeederName, true)
		{
			Top = m_LoadTop,
			Left = m_StarterLeft
		};

		ComponentCollection.Add(userDefinedLoad);
	}
	/// <summary>
	///     Adds the starter.
	/// </summary>
	private void AddStarter()
	{
		// AddLoadStarDelta casts this back to CompactStarterIecViewModel to reach
		// StardeltaConnectionOutput.
		m_Starter = new CompactStarterIecViewModel(m_StarterLeft, m_StarterTop, Feeder, m_ShowProperties);
		ComponentCollection.Add(m_Starter);
	}

	/// <summary>
	///     Adds the load star delta.
	/// </summary>
	private void AddLoadStarDelta()
	{
		// Centres the load under the starter. With Left 50 and a starter width of 40, centerX is
		// 70 and the load's left is 70 minus half of LoadWidth. Its top is 20 plus the starter
		// height plus 15.
		var centerX = m_Starter!.Left + (m_Starter.Width / 2.0);
		var left = centerX - (SldConstants.LoadWidth / 2.0);
		var top = m_Starter.Top + m_Starter.Height + m_CompactConnectionLength;
		// This path needs a non-null service, because the ! dereference throws otherwise.
		var loadStatus = m_CpdService!.LoadValidator.Validate(m_ElectricalLoad);
		var loadVm = new CompactLoadDualConnectUlViewModel(left, top, m_ElectricalLoad, m_CpdService, loadStatus, m_ShowProperties,
														   m_CalculationResult, m_LoadFeederName);

		ComponentCollection.Add(loadVm);
		// The main output feeds the first input, and the star-delta output feeds the second.
		ConnectionCollection.Add(
			new ConnectionViewModel(m_Starter.ConnectionPointOutput, loadVm.ConnectionPointInput));
		ConnectionCollection.Add(
			new ConnectionViewModel(((CompactStarterIecViewModel) m_Starter).StardeltaConnectionOutput,
									loadVm.ConnectionPointInput2));
	}

	/// <summary>
	///     Adds the load.
	/// </summary>
	private void AddLoad()
	{
		// Uses the same centring and gap as the star-delta layout, but the load has a single
		// input.
		var centerX = m_Starter!.Left + (m_Starter.Width / 2.0);
		var left = centerX - (SldConstants.LoadWidth / 2.0);
		var top = m_Starter.Top + m_Starter.Height + m_CompactConnectionLength;

		var loadStatus = m_CpdService!.LoadValidator.Validate(m_ElectricalLoad);
		var loadVm = new CompactLoadUlViewModel(left, top, m_ElectricalLoad, m_CpdService, loadStatus, m_CalculationResult, m_ShowProperties, m_LoadFeederName);

		ComponentCollection.Add(loadVm);
		ConnectionCollection.Add(
			new ConnectionViewModel(m_Starter.ConnectionPointOutput, loadVm.ConnectionPointInput));
	}

	/// <summary>
	///     Sets the connection to the starter.
	/// </summary>
	private void SetConnectionToStarter()
	{
		// Draws a vertical line at the starter's centre, from y = 0 down to m_StarterTop (20). For
		// example, with m_StarterLeft 50 and width 40, the line runs at x = 70.
		var infeedStarterPoint = new Point(m_StarterLeft + (m_Starter!.Width * m_Half), 0);
		var starterInputPoint = new Point(m_StarterLeft + (m_Starter.Width * m_Half), m_StarterTop);
		ConnectionCollection.Add(new ConnectionViewModel(infeedStarterPoint, starterInputPoint));
	}

	#endregion
}
