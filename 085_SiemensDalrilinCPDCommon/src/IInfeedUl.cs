/*
 * A UL infeed whose electrical net is UL-specific and marked DeviceSelectionRelevant.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface IInfeedUl : ICpdInfeed
    {
        [DeviceSelectionRelevant]
        IUlElectricalNetProperties ElectricalNet { get; }
    }
}
