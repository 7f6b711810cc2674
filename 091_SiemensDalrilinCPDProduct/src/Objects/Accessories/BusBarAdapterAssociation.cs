/*
 * One row of bus bar adapter data: a start type plus text values for the circuit breaker, the
 * contactor and each matching part. MaxCurrent stays a string, unlike the numeric limits in
 * TerminalBlockAssociation.
 */
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public class BusBarAdapterAssociation {
    public StartType StartType { get; set; }

    public string CircuitBreaker { get; set; }

    public string Contactor { get; set; }

    public string BusBarAdapter { get; set; }

    public string DeviceHolder { get; set; }

    public string CompleteKit { get; set; }

    public string MountingKit { get; set; }

    public string MechanicalInterlocking { get; set; }

    public string LinkModule { get; set; }

    public string SpacerDisc { get; set; }

    public string SideModule { get; set; }

    public string MaxCurrent { get; set; }
}
}
