/*
 * Tags the V100 I/O system as V110 and hides its name behind IModelBase. Reads through that
 * interface return null, and writes through it are discarded.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Implementation;
using System.Xml.Serialization;

namespace Cyravex.Aml.Apc.V110.Implementation
{
    [ApcVersion(Common.ApcVersion.V110)]
    internal class IoSystem : V100.Implementation.IoSystem, IIoSystem
    {
        [XmlIgnore]
        string IModelBase.Name { get => null; set { } }

        public IoSystem()
        {
        }
    }
}
