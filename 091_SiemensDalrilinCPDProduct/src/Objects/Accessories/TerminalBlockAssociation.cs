/*
 * Pairs a circuit breaker with a terminal block, limited by a numeric maximum current and voltage.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public class TerminalBlockAssociation {
    public string CircuitBreaker { get; set; }

    public string TerminalBlock { get; set; }

    public double MaxCurrent { get; set; }

    public double MaxVoltage { get; set; }
}
}
