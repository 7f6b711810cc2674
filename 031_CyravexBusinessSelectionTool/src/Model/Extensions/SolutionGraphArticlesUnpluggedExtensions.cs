using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
    /// <summary>
    /// Graph-first form of <see cref="DeviceExtensions.GetArticlesUnplugged{T}(Device, ISolutionGraph)"/>:
    /// the articles of the device that are not plugged into a slot (racks, unplugged modules).
    /// </summary>
    public static class SolutionGraphArticlesUnpluggedExtensions
    {
        public static IEnumerable<T> GetArticlesUnplugged<T>(this ISolutionGraph graph, Device device)
            where T : Article
        {
            return device.GetArticlesUnplugged<T>(graph);
        }
    }
}
