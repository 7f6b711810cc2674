/*
 * Groups a portfolio result's drive type, installation, mounting, motor, gearbox and line module;
 * init-only properties fix them at creation, and the record compares by value.
 */
namespace Shared.Common.DomainModel.Commons.Portfolio
{
  using Shared.Common.DomainModel.Commons.Enums;

  public sealed record ResultPortfolioState
  {
    public AxisDriveType AxisDriveType { get; init; }
    public PortfolioInstallation Installation { get; init; }
    public PortfolioFcMounting Mounting { get; init; }
    public MotorSolution MotorSolution { get; init; }
    public GearboxPortfolio Gearbox { get; init; }
    public LineModule LineModule { get; init; }
  }
}
