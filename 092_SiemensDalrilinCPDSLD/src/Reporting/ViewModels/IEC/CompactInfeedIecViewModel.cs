using Cyravex.Plugin.Product;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.Common;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.IEC;

/// <summary>
/// 	ViewModel to create the Single Line Diagram 
/// </summary>
public class CompactInfeedIecViewModel : CompactInfeedBaseViewModel
{
	#region Properties

	/// <summary>
	/// Infeed Model
	/// </summary>
	public InfeedIecModel? Infeed { get; }

	/// <summary>
	/// Infeed Iec helper property
	/// </summary>
	private readonly IInfeedIecHelper? m_InfeedIecHelper;

	/// <summary>
	///     Property which will hold the IecInfeedComponentCreator
	/// </summary>
	public IIecInfeedComponentCreator? IecInfeedComponentCreator { get; set; }

	#endregion // Properties

	#region Construction

	/// <summary>
	///		CompactInfeedIecViewModel constructor
	/// </summary>
	/// <param name="left"></param>
	/// <param name="top"></param>
	/// <param name="infeed"></param>
	/// <param name="cpdService"></param>
	/// <param name="isFromMainCircuitModule"></param>
	/// <param name="isFirstPage"></param>
	/// <param name="isLastPage"></param>
	public CompactInfeedIecViewModel(double left, double top, InfeedIecModel? infeed, ICpdService? cpdService,
									 bool isFromMainCircuitModule, bool isFirstPage, bool isLastPage) :
		base(cpdService, isFromMainCircuitModule, isFirstPage, isLastPage)

	{
		// ComponentTop is kept even when infeed is null. Left and Top are only set for a
		// non-null infeed.
		ComponentTop = top;
		Infeed = infeed;
		if (infeed != null)
		{
			Left = left;
			Top = top;
		}

		// The creator is always built, so the null-forgiving uses in GetSld rely on a constructor
		// having run.
		IecInfeedComponentCreator = new IecInfeedComponentCreator(CpdService, Infeed);
		InfeedComponentCreator = IecInfeedComponentCreator;
	}

	/// <summary>
	///		CompactInfeedIecViewModel constructor
	/// </summary>
	/// <param name="left"></param>
	/// <param name="top"></param>
	/// <param name="infeed"></param>
	/// <param name="cpdService"></param>
	/// <param name="isFromMainCircuitModule"></param>
	/// <param name="isFirstPage"></param>
	/// <param name="isLastPage"></param>
	/// <param name="infeedIecHelper"></param>
	public CompactInfeedIecViewModel(double left, double top, InfeedIecModel? infeed, ICpdService? cpdService,
									 bool isFromMainCircuitModule, bool isFirstPage, bool isLastPage,
									 IInfeedIecHelper? infeedIecHelper)
		: this(left, top, infeed, cpdService, isFromMainCircuitModule, isFirstPage, isLastPage) =>
		m_InfeedIecHelper = infeedIecHelper;

	#endregion // Construction

	/// <summary>
	/// Method to initialize the ViewModel
	/// </summary>
	public virtual void InitView()
	{
		// Without an infeed, nothing is laid out.
		if (Infeed == null)
		{
			return;
		}

		CreateInfeedComponents();
		CreateInfeedView(Infeed.LoadFeederGroups);
	}

	/// <summary>
	/// Method to create Iec Single Line Diagram
	/// </summary>
	/// <param name="left"></param>
	/// <param name="loadFeederGroup"></param>
	/// <returns></returns>
	protected override CompactSldBaseViewModel? GetSld(double left, IFeederGroup? loadFeederGroup, bool isFirstRow)
	{
		// Load feeders show their properties only with an OK control device status and a provider
		// that explicitly reports no missing devices. A null service or provider hides them.
		if (loadFeederGroup is LoadFeederIecModel loadFeeder)
		{
			var showLoadFeederProperties = loadFeeder is {IsControlDeviceStatusOk: true} &&
										   CpdService?.CpdDataProvider?.HasFeederMissingDevices(loadFeeder.Feeder) == false;
			return IecInfeedComponentCreator!.GetCompactSingleLineDiagramIecViewModel(left,
				ComponentTop, loadFeeder, showLoadFeederProperties, this, isFirstRow);
		}
		// Load groups decide property visibility from the status calculation service and pass on
		// the helper used for station names.
		if (loadFeederGroup is LoadGroupIecModel loadGroupIecModel)
		{
			var showLoadGroupProperties =
				LoadgroupSldHelper.ShowLoadGroupProtectionDeviceProperties(CpdService?.StatusCalculationService,
																		   loadGroupIecModel);
			return IecInfeedComponentCreator!.
				GetCompactSingleLineDiagramIecViewModel(left, ComponentTop, loadGroupIecModel, showLoadGroupProperties, isFirstRow, m_InfeedIecHelper);
		}
		// Other group types, and null, produce no diagram.
		return null;
	}
}
