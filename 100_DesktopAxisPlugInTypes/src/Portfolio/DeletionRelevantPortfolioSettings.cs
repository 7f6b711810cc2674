/*
 * Holds a set of portfolio choices: installation, drive type, motor solution, mounting and
 * gearbox. Each must be given in an object initializer and is fixed afterwards by init-only
 * setters.
 */
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.PlugIn.Types.Portfolio
{
    public class DeletionRelevantPortfolioSettings
    {
        public required PortfolioInstallation Installation { get; init; }
        public required AxisDriveType AxisDriveType { get; init; }
        public required MotorSolution MotorSolution { get; init; }
        public required PortfolioFcMounting Mounting { get; init; }
        public required GearboxPortfolio Gearbox { get; init; }
    }
}
