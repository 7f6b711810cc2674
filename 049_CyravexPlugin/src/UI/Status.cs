/*
 * Error is 0, so an uninitialized Status equals Error.
 */
namespace Cyravex.Plugin.UI;

public enum Status
{
    Error,
    Info,
    Warning,
    Inconclusive,
    Unknown,
    CalculationError,
    Ok,
    Success,
    Pending
}
