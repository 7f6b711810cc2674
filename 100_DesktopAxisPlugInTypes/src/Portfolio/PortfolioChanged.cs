// The kinds of portfolio change that PortfolioSelectionAdapterHelper.IsUpdateNeeded finds and PortfolioSettings acts on.
namespace Desktop.Axis.PlugIn.Types.Portfolio;

public enum PortfolioChanged
{
    StandardSupplySystem,
    InstallationChanged,
    MotorSolution,
    DriveSystemNeeded,
    GearBox,
    AxisDriveType,
    MotorSeries,
    GearboxSeries
}
