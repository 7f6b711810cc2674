/*
 * Brake choice with no DbString texts; implicit values 0, 1 and 2 by position.
 */
namespace Shared.Database.Infrastructure.Enums;

public enum BrakeDb
{
    Optional,
    WithBrake,
    WithoutBrake
}
