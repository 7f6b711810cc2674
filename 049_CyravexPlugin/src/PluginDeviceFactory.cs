using Cyravex.Plugin;
using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    /// <summary>
    /// A Factory Class to create Devices
    /// </summary>
    [PublicAPI]
    public abstract class PluginDeviceFactory
    {
        /// <summary>
        /// Creates an Article Device using the <see cref="Article.Devices"/> Information in the Article.
        /// </summary>
        /// <param name="project">The parent Project which owns the new device.</param>
        /// <param name="name">The name of the new device.</param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException">Article not found in Catalog or Device not found with given <see cref="Article.Devices"/> Info</exception>
        public abstract IDevice CreateDevice(IGroup project, string name);
    }
}
