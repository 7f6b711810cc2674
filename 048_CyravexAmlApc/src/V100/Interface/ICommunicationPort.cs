/*
 * A communication port device item with a label and an optional port interface.
 */
using Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.Aml.Apc.V100.Interface;

public interface ICommunicationPort : IDeviceItem, IModelBase
{
    ICommunicationPortInterface? CommunicationPortInterface { get; set; }
    string? Label { get; set; }
}
