using Siemens.Dalrilin.CPD.Common.Attributes;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// IEC infeed; its net properties take part in device selection.
    /// </summary>
    public interface IInfeedIec : ICpdInfeed
    {
        /// <summary>
        /// Gets the electrical net, across which to supply the loads from the infeed.
        /// </summary>
        [DeviceSelectionRelevant]
        IIecElectricalNetProperties ElectricalNet { get; }
    }
}
