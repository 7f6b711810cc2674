/*
 * Declares a parameterless lookup of the project's global warming potential.
 */
namespace Cyravex.Base.SelectionTool.Services.Sustainability;

public interface IProjectGlobalWarmingPotentialValuesProvider
{
    ProjectGlobalWarmingPotential GetProjectGlobalWarmingPotential();
}
