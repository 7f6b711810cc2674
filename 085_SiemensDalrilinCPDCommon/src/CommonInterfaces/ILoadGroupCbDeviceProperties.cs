/*
 * Holds the editable ratings of a load-group circuit breaker in the units noted beside them. The
 * order number is read-only.
 */
namespace Siemens.Dalrilin.CPD.Common.CommonInterfaces
{
    public interface ILoadGroupCbDeviceProperties
    {
        double Voltage { get; set; }
        string OrderNumber { get; }
        double RatedCurrent { get; set; } // A
        double ShortCircuitOrBreakingCapacity { get; set; } //kA
        ConnectionTypeMainCircuit3VA ConnectionType3Rv { get; set; }
    }
}
