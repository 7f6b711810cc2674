/*
 * A communication interface device item with a settable label text.
 */
using Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.Aml.Apc.V100.Interface;

public interface ICommunicationInterface : IDeviceItem, IModelBase
{
    string? Label { get; set; }
}
