/*
 * Contactor constants: one PMD key for closers, one for openers, and a limit of four accessory
 * poles.
 */
namespace Cyravex.Business.SelectionTool.Specific.Dalrilin;

public struct Constants
{
    public const string ContactorClosersPmdKey = "PMD_ABP095_001_000";

    public const string ContactorOpenersPmdKey = "PMD_ABP094_001_000";
    public const int ContactorMaxAccessoryPoles = 4;
}
