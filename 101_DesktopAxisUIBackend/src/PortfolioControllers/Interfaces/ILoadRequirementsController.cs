using Desktop.Common.UI.Backend.Controller;

using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;

/// <summary>
/// Controller for providing formatted Axis Load Requirements for the GUI.
/// </summary>
public interface ILoadRequirementsController : IController
{
	/// <summary>
	/// Event that is triggered when the Load Requirements have changed.
	/// </summary>
	event EventHandler LoadRequirementsChanged;

	/// <summary>
	/// Resulting Maximum Speed of the Axis under the consideration of overlays.
	/// </summary>
	double? MaxSpeed { get; }

	/// <summary>
	/// Resulting Workload at Maximum Speed of the Axis under the consideration of overlays.
	/// </summary>
	double? MaxWorkloadAtSpeed { get; }

	/// <summary>
	/// Resulting Unit Id for the Maximum Speed of the Axis.
	/// </summary>
	UnitId MaxSpeedUnitId { get; }

	/// <summary>
	/// Resulting Unit Group Id for the Maximum Speed of the Axis.
	/// </summary>
	UnitGroupId MaxSpeedUnitGroupId { get; }

	/// <summary>
	/// Resulting Unit Group Id for the Maximum Workload at Speed of the Axis.
	/// </summary>
	UnitGroupId MaxWorkloadAtSpeedUnitGroupId { get; }

	/// <summary>
	/// Resulting Effective Power of the Axis.
	/// </summary>
	double? EffectivePower { get; }

	/// <summary>
	/// Resulting maximum power of the axis; null when no value is available.
	/// </summary>
	double? MaximumPower { get; }

	/// <summary>
	/// Resulting Visibility state of the Load Requirements Component.
	/// </summary>
	bool Visible { get; }

	/// <summary>
	/// Resulting Visibility state of the Info Icon.
	/// </summary>
	bool InfoIconVisible { get; }

	/// <summary>
	/// Text id for the workload-at-speed label, exposed as a text id rather than a finished string.
	/// </summary>
	string MaxWorkloadAtSpeedTextId { get; }
}
