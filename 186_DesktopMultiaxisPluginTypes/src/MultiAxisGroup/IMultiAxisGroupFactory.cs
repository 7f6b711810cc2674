// Creates a multi-axis group in a project; MultiAxisGroupFactory implements it, 191's Project calls it.
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Multiaxis.Plugin.Types.MultiAxisGroup
{
    public interface IMultiAxisGroupFactory
    {
        /// <summary>Creates the group of the given kind under the given group; an empty name gets one generated.</summary>
        IExtensibleGroup CreateGroup(IGroup group, string name, MultiAxisGroupKind axisGroupKind);
    }
}
