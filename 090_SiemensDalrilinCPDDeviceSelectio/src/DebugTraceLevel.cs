/*
 * Trace detail levels, with values rising from None through Compact to Verbose.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection;

public enum DebugTraceLevel
{
    None,
    Compact,
    Verbose,
}
