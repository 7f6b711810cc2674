/*
 * One row linking overload and monitoring relays and a contactor to a standalone adapter, all as
 * strings.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public class StandaloneSupportAssociaton {
    public string ThermalOverloadRelay { get; set; }

    public string ElectronicOverloadRelay { get; set; }

    public string MonitoringRelay { get; set; }

    public string Contactor { get; set; }

    public string StandaloneAdapter { get; set; }
}
}
