/*
 * Main-circuit connection types for 3LD: None (zero) or box terminal.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum ConnectionTypeMainCircuit3LD
    {
        None,
        BoxTerminal
    }
}
