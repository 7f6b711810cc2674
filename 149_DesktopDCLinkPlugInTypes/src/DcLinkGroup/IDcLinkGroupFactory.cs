/*
 * Creates an extensible DC link group from a group and a name id.
 */
using Desktop.DCLink.PlugIn.Types.CsmGroup;
using Cyravex.Plugin;

namespace Desktop.DCLink.PlugIn.Types.DcLinkGroup;

public interface IDcLinkGroupFactory
{
    IExtensibleGroup CreateGroup(IGroup group, string nameId);
}
