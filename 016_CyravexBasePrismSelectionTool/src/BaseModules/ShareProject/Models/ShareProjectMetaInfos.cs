using Cyravex.Base.Prism.SelectionTool.AccessoryModule.Models;
using Cyravex.Base.ValueObjects;
using Cyravex.Core.ValueObjects;
using Cyravex.SelectionTool.ProductDefinition;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.Models
{
    /// <summary>
    /// Holds the visualization mode chosen for a shared project view.
    /// </summary>
    public class ShareProjectMetaInfos
    {
        public ShareProjectMetaInfos(ShareProjectConstants.VisualizationMode visualizationMode)
        {
            VisualizationMode = visualizationMode;
        }

        public ShareProjectConstants.VisualizationMode VisualizationMode { get; set; }
    }
}
