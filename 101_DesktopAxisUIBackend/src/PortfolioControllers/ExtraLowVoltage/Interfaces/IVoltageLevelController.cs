/*
 * Declares a controller contract bound to one axis through its string AxisId, with a get/set pair
 * for the supply-system voltage level, a drive-type query and a DataChanged event.
 */
using Desktop.Common.UI.Backend.Controller;

using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;

public interface IVoltageLevelController : IController
{
	string AxisId { get; }
	event EventHandler DataChanged;

	void SetSupplySystemVoltageLevel(SupplySystemVoltageLevel value);
	SupplySystemVoltageLevel GetSupplySystemVoltageLevel();

	AxisDriveType GetAxisDriveType();
}
