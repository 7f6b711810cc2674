using Cyravex.Plugin;
using Cyravex.Business.SelectionTool.Model;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    /// <summary>
    /// Resolves and registers the rendering types of extensible groups.
    /// </summary>
    public interface IExtensibleGroupRepository
    {
        /// <summary>
        /// Tries to find the extensible group type from an extensible group.
        /// First it tries to check if the given <param name="extensibleGroup">extensible group</param> has a <see cref="PluginGraphAccessorFactory"/> instance registered, that is able to convert the extensible group.
        /// If this is not the case, it checks if any of the registered <see cref="IPluginModuleIconProvider"/> is able to convert the <param name="extensibleGroup">RACKTYPE1, SYSTEM_BOX or DSI_COMMUNICATIONSYSTEM</param>
        /// If none satisfies the condition, the ExtensibleGroupType.Default is returned.
        /// </summary>
        /// <param name="extensibleGroup">An representing an extensible group</param>
        ExtensibleGroupType GetGroupType(ExtensibleGroup extensibleGroup);

        /// <summary>
        /// For internal use only!
        ///
        /// Tries to find the ExtensibleGroupType from the given string. If no type can be found, th ExtensibleGroupType.Default is returned.
        /// </summary>
        /// <param name="groupTypeId">One of RACKTYPE1, SYSTEM_BOX or DSI_COMMUNICATIONSYSTEM</param>
        ExtensibleGroupType GetGroupType(string groupTypeId);

        /// <summary>
        /// Registers a <see cref="IPluginModuleIconProvider"/>, that implements the <see cref="ExtensibleGroupType"/>.
        /// </summary>
        /// <param name="groupType">The group type which groups can be rendered with this icon provider</param>
        void RegisterGroupType(ExtensibleGroupType groupType);
    }
}
