using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Service providing methods used for naming the different objects. Especially Identifiable object names must be unique among every Identifiable
    /// in the same graph. These methods help enforce this.
    /// </summary>
    public interface INamingService
    {
        /// <summary>
        /// Returns a unique name for a new device and based on the given value. If the new name would not be unique among identifiables a unique number
        /// is appended.
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="project"></param>
        /// <param name="baseName"></param>
        /// <returns>A unique name for a device with a similar naming pattern like {Factory|Line|SubSystem|Device}</returns>
        string CreateDeviceName(ISolutionGraph graph, Project project, string baseName);
    }
}
