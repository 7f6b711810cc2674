/*
 * Contract that combines six portfolio selections, from installation through line module, into one
 * State value for the state machine.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainServices.StateMachine;

public interface IStateFactory
{
    State CreateState(PortfolioInstallation installation, PortfolioFcMounting mounting, 
        AxisDriveType axisDriveType, MotorSolution motorSolution, GearboxPortfolio gearbox, LineModule lineModule);
}
