/*
 * Builds the compact diagram piece for one IEC load group: a protector circuit breaker, a short
 * vertical line below it, a load group icon labelled with station name and group name, and any
 * load group warning. All of it is built during construction, and nothing is added when the model
 * is null. When properties are hidden, the breaker gets a warning beside it and its property texts
 * are removed.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.IEC;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.Common;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System.Collections.Generic;
using System.Windows;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.IEC;

/// <summary>
/// 		Compact Load Group Viewmodel
/// </summary>
public class CompactLoadGroupSldViewModel : CompactSldBaseViewModel
{
	#region Constructors

	/// <summary>
	/// Only read while AddLoadGroup runs from the constructor.
	/// </summary>
	private readonly LoadGroupIecModel? m_LoadGroupIecModel;
	private readonly bool m_ShowProperties;
	private readonly ICpdService? m_CpdService;
	private readonly IInfeedIecHelper? m_InfeedIecHelper;

	/// <summary>
	/// 		Constructor for Compact load group viewmodel
	/// </summary>
	/// <param name="loadGroupIecModel"></param>
	/// <param name="cpdService"></param>
	/// <param name="infeedIecHelper"></param>
	/// <param name="showProperties"></param>
	public CompactLoadGroupSldViewModel(LoadGroupIecModel? loadGroupIecModel, ICpdService? cpdService, IInfeedIecHelper? infeedIecHelper, bool showProperties)
	{
		AutomationIdProperties = "SingleLineDiagramProperties";
		AutomationIdSymbol = "SingleLineDiagramView";
		m_LoadGroupIecModel = loadGroupIecModel;
		m_ShowProperties = showProperties;
		m_CpdService = cpdService;
		m_InfeedIecHelper = infeedIecHelper;
		// Assigned before AddLoadGroup and also when the model is null, in which case no component
		// is added.
		LoadTop = 0;
		StarterLeft = 20;
		if (m_LoadGroupIecModel != null)
		{
			AddLoadGroup();
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// 	Method to create load group components
	/// </summary>
	private void AddLoadGroup()
	{
		// Runs before InitialConnectionOutput is read below. The breaker is centred on that point
		// by subtracting CircuitBreakerWidth divided by Const_Two from its X.
		SetConnectionToLoad();
		var circuitBreaker = new LoadGroupIecCircuitBreakerViewModel(InitialConnectionOutput.X - SldConstants.CircuitBreakerWidth / CPD.Common.Constants.Const_Two, InitialConnectionOutput.Y, m_LoadGroupIecModel?.LoadGroupProtector, m_CpdService,
																	 m_ShowProperties)
		{
			PropertyDeviceConfigured = true
		};
		// For hidden properties, the warning has no popup service or texts. It sits at the
		// breaker's right edge, at Height divided by Const_Three below its top.
		if (!m_ShowProperties)
		{
			ComponentCollection.Add(new WarningViewModel(null, null, null)
			{
				Left = circuitBreaker.Left + circuitBreaker.Width,
				Top = circuitBreaker.Top + circuitBreaker.Height / CPD.Common.Constants.Const_Three
			});
			// Clearing the list keeps the breaker from showing any property values.
			circuitBreaker.PropertiesToDisplay.Clear();
		}
		ComponentCollection.Add(circuitBreaker);

		// The line runs straight down 50 units from the breaker output, and its end point B sets
		// the icon's top.
		var loadGroupConnection = new ConnectionViewModel(circuitBreaker.ConnectionPointOutput, new Point(circuitBreaker.ConnectionPointOutput.X, circuitBreaker.ConnectionPointOutput.Y + 50));
		ConnectionCollection.Add(loadGroupConnection);

		// The station name comes first and the group name second. The station entry is null when
		// no helper was given.
		var loadGroupProterties = new List<string?>
		{
			m_InfeedIecHelper?.GetLoadGroupStationName(m_LoadGroupIecModel?.Group),
			m_LoadGroupIecModel?.GroupName
		};
		var loadGroupIconViewModel = new CustomIconViewModel(new LoadGroupIcon(), loadGroupProterties)
		{
			Left = loadGroupConnection.A.X - CPD.Common.Constants.Const_One,
			Top = loadGroupConnection.B.Y,
			Width = SldConstants.CircuitBreakerWidth,
			Height = SldConstants.CircuitBreakerWidth,
			PropertyTextBoxWidth = 100,
			PropertyMargin = new Thickness(10, 0, 5, 0)
		};
		ComponentCollection.Add(loadGroupIconViewModel);

		// The warning sits 30 units left of the icon, level with its top.
		var warningTop = loadGroupIconViewModel.Top;
		var warningLeft = loadGroupIconViewModel.Left - 30;

		LoadgroupSldHelper.AddLoadgroupWarning(m_LoadGroupIecModel?.Group, warningTop, warningLeft, m_CpdService,
			ComponentCollection, false);
	}

	#endregion // Methods
}
