using System;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.Common;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.UL;

/// <summary>
/// 	ViewModel to create the Single Line Diagram for UL
/// </summary>
public class CompactInfeedUlViewModel : CompactInfeedBaseViewModel
{
	#region Properties

	/// <summary>
	/// Infeed Model
	/// </summary>
	public InfeedUlModel? Infeed { get; }

	/// <summary>
	/// 	MainCircuitEnvironment UL
	/// </summary>
	public ICpdMainCircuitEnvironmentUl? CpdMainCircuitEnvironmentUl { get; }

	/// <summary>
	/// 	Property which will hold the UlInfeedComponentCreator
	/// </summary>
	public IUlInfeedComponentCreator? UlInfeedComponentCreator { get; set; }

	#endregion // Properties

	#region Construction

	/// <summary>
	/// CompactInfeedUlViewModel Constructor
	/// </summary>
	/// <param name="left"></param>
	/// <param name="top"></param>
	/// <param name="infeed"></param>
	/// <param name="cpdMainCircuitEnvironmentUl"></param>
	/// <param name="cpdService"></param>
	/// <param name="isFromMainCircuitModule"></param>
	/// <param name="isFirstPage"></param>
	/// <param name="isLastPage"></param>
	public CompactInfeedUlViewModel(double left, double top, InfeedUlModel? infeed, ICpdMainCircuitEnvironmentUl? cpdMainCircuitEnvironmentUl, ICpdService? cpdService, bool isFromMainCircuitModule, bool isFirstPage, bool isLastPage) : base(cpdService, isFromMainCircuitModule, isFirstPage, isLastPage)
	{
		// ComponentTop is kept even when Infeed is null. Left and Top are only set for a
		// non-null infeed.
		ComponentTop = top;
		Infeed = infeed;
		CpdMainCircuitEnvironmentUl = cpdMainCircuitEnvironmentUl;
		if (Infeed != null)
		{
			Left = left;
			Top = top;
		}

		// The creator is always built, even for a null infeed, so the null-forgiving use in GetSld
		// relies on this constructor having run.
		UlInfeedComponentCreator = new UlInfeedComponentCreator(cpdService, Infeed);
		// The base class drives component creation through InfeedComponentCreator, so it must
		// point at the same UL creator instance.
		InfeedComponentCreator = UlInfeedComponentCreator;
	}

	#endregion // Construction

	/// <summary>
	/// Method to initialize the ViewModel
	/// </summary>
	public void InitView()
	{
		// Without an infeed there is nothing to lay out, and the view stays empty.
		if (Infeed == null)
		{
			return;
		}

		// Infeed components are created before the feeder group views.
		CreateInfeedComponents();
		CreateInfeedView(Infeed.LoadFeederGroups);
	}

	/// <summary>
	/// 	Get compact sld vm
	/// </summary>
	/// <param name="left"></param>
	/// <param name="loadFeederGroup"></param>
	/// <returns></returns>
	protected override CompactSldBaseViewModel? GetSld(double left, IFeederGroup? loadFeederGroup, bool isFirstRow)
	{
		// Only UL load feeders are drawn. Any other group type, or null, produces no diagram.
		if (loadFeederGroup is not LoadFeederUlModel loadFeeder)
		{
			return null;
		}

		// Properties are shown only when the control device status is OK and the provider
		// explicitly reports no missing devices. A null service or provider yields null, which is
		// not false, so properties are hidden.
		var showLoadFeederProperties = loadFeeder is {IsControlDeviceStatusOk: true} &&
									   CpdService?.CpdDataProvider?.HasFeederMissingDevices(loadFeeder.Feeder) == false;
		return UlInfeedComponentCreator!.GetCompactSingleLineDiagramUlViewModel(left, ComponentTop, loadFeeder, showLoadFeederProperties, this);
	}
}
