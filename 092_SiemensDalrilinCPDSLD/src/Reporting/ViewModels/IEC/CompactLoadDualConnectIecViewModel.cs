using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.IEC;

/// <summary>
/// 	Compact Load Dual Connect Iec View model class
/// </summary>
internal class CompactLoadDualConnectIecViewModel : CompactLoadIecViewModel
{
	#region Constructor

	/// <summary>
	/// 	Second connection point
	/// </summary>
	public Point ConnectionPointInput2 { get; set; }

	/// <summary>
	/// 		Compact Load Dual Connect Iec ViewModel Constructor
	/// </summary>
	/// <param name="left"></param>
	/// <param name="top"></param>
	/// <param name="loadProperties"></param>
	/// <param name="cpdService"></param>
	/// <param name="showProperties"></param>
	/// <param name="loadFeederName"></param>
	/// <param name="cableDimensioningResult"></param>
	/// <param name="loadStatus"></param>
	public CompactLoadDualConnectIecViewModel(double left,
											  double top,
											  IElectricalLoadIec? loadProperties,
											  ICpdService? cpdService,
											  LoadStatus loadStatus,
											  bool showProperties,
											  CableDimensioningSavingResult? cableDimensioningResult,
											  string? loadFeederName) :
		base(left, top, loadProperties, cpdService, loadStatus, cableDimensioningResult, showProperties, loadFeederName)
	{
		// The two inputs sit at one third and two thirds of the width, 21 below the top. For
		// example, with Left 10 and Width 90 they are at X 40 and X 70.
		ConnectionPointInput = new Point(Width / 3.0 + Left, Top + 21);
		// This second input is the one wired from the starter's star-delta output.
		ConnectionPointInput2 = new Point(Width * 2.0 / 3.0 + left, Top + 21);
	}

	#endregion
}
