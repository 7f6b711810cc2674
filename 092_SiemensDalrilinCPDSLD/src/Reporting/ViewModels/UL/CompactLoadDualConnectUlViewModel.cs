using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.UL;

/// <summary>
/// 	Compact Load Dual Connect Ul View model class
/// </summary>
internal class CompactLoadDualConnectUlViewModel : CompactLoadUlViewModel
{
	/// <summary>
	/// 	Second connection point
	/// </summary>
	public Point ConnectionPointInput2 { get; set; }

	/// <summary>
	/// 		Compact Load Dual Connect Ul ViewModel Constructor
	/// </summary>
	/// <param name="left"></param>
	/// <param name="top"></param>
	/// <param name="loadProperties"></param>
	/// <param name="cpdService"></param>
	/// <param name="showProperties"></param>
	/// <param name="loadFeederName"></param>
	/// <param name="cableDimensioningResult"></param>
	/// <param name="loadStatus"></param>
	public CompactLoadDualConnectUlViewModel(double left,
											 double top,
											 IElectricalLoadUl? loadProperties,
											 ICpdService? cpdService,
											 LoadStatus loadStatus,
											 bool showProperties,
											 CableDimensioningSavingResultUl? cableDimensioningResult,
											 string? loadFeederName) :
		base(left, top, loadProperties, cpdService, loadStatus, cableDimensioningResult, showProperties, loadFeederName)
	{
		// The two inputs sit at one third and two thirds of the width, 21 below the top. For
		// example, with Left 10 and Width 90 they are at X 40 and X 70.
		ConnectionPointInput = new Point(Width / 3.0 + Left, Top + 21);
		// This second input is wired from the starter's star-delta output, so it must stay
		// distinct from ConnectionPointInput.
		ConnectionPointInput2 = new Point(Width * 2.0 / 3.0 + left, Top + 21);
	}
}
