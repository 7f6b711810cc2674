/*
 * Tags the V100 I/O system for V130, and reads of IModelBase.Name return null while writes are
 * ignored.
 */
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.Aml.Apc.V130.Implementation;

[ApcVersion(ApcVersion.V130)]
internal class IoSystem : V100.Implementation.IoSystem, IIoSystem
{
    [XmlIgnore]
    string? IModelBase.Name
    {
        get => null;
        set { }
    }
}
