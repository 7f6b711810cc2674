namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
    using Siemens.Dalrilin.CPD.Common.Enums;

    /// <summary>
    /// Class that has all properties of load group switch.
    /// </summary>
    public class LoadGroupCbDeviceProperties : ILoadGroupCbDeviceProperties
    {
        /// <inheritdoc />
        public double Voltage { get; set; }

        /// <inheritdoc />
        public string OrderNumber { get; set; }

        /// <inheritdoc />
        public double RatedCurrent { get; set; }

        /// <inheritdoc />
        public double ShortCircuitOrBreakingCapacity { get; set; }

        /// <inheritdoc />
        public ConnectionTypeMainCircuit3VA ConnectionType3Rv { get; set; }
    }
}
