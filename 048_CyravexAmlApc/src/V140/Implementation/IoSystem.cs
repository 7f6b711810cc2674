/*
 * V140 IO system whose Name reads null and ignores writes when accessed through IModelBase. The
 * inherited Name still works on IoSystem references.
 */
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V140.Implementation;

[ApcVersion(ApcVersion.V140)]
internal class IoSystem : Apc.V100.Implementation.IoSystem, Common.Interface.IIoSystem
{
    [XmlIgnore]
    string? IModelBase.Name
    {
        get => null;
        set { }
    }
}
