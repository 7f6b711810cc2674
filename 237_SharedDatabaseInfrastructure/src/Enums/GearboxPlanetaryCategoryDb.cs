/*
 * Planetary categories 0 to 2; the text for BalancedLine keeps a space, Balanced line.
 */
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Enums;
public enum GearboxPlanetaryCategoryDb
{
    [DbString("ECO")] Eco = 0,
    [DbString("Precision")] Precision = 1,
    [DbString("Balanced line")] BalancedLine = 2
}
