/*
 * Tags the V100 I/O system for V120 and explicitly implements IModelBase.Name, so reads through
 * that interface return null and writes are ignored.
 */
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.Aml.Apc.V120.Implementation;

[ApcVersion(ApcVersion.V120)]
internal class IoSystem : V100.Implementation.IoSystem, IIoSystem
{
    [XmlIgnore]
    string? IModelBase.Name
    {
        get => null;
        set { }
    }
}
