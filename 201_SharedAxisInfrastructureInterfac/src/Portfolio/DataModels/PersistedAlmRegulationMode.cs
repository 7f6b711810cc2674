/*
 * Stored regulation modes, implicitly numbered 0 (Active) to 2 (Maximum).
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedAlmRegulationMode
{
    Active,
    Smart,
    Maximum
}
