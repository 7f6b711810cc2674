/*
 * Declares one method returning PmdDescr descriptors keyed by PmdName.
 */
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.PmdDataLib.Pmds;

public interface IPmdDescrCollectionFactory
{
    Dictionary<PmdName, PmdDescr> GetDescriptors();
}
