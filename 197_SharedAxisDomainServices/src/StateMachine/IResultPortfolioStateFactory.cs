/*
 * Contract that builds a ResultPortfolioState from a ResultState and the selected LineModule, and
 * a GearboxPortfolio from a SelectedGearbox.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Portfolio;

namespace Shared.Axis.DomainServices.StateMachine;

public interface IResultPortfolioStateFactory
{
    ResultPortfolioState Create(ResultState resultState, LineModule selectedLineModule);
    GearboxPortfolio CreateGearboxPortfolio(SelectedGearbox selectedGearbox);
}
