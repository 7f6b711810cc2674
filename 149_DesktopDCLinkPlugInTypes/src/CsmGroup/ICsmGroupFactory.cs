/*
 * Creates an extensible CSM group from a group and a name id.
 */
using Cyravex.Plugin;

namespace Desktop.DCLink.PlugIn.Types.CsmGroup;

public interface ICsmGroupFactory
{
    IExtensibleGroup CreateGroup(IGroup group, string nameId);
}
