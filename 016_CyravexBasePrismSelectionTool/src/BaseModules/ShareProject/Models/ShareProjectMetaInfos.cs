/*
 * Holds the visualization mode for the share-project module, set at construction and changeable
 * afterwards through its public setter.
 */
using Cyravex.Base.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.Models
{
    public class ShareProjectMetaInfos
    {
        public ShareProjectMetaInfos(ShareProjectConstants.VisualizationMode visualizationMode)
        {
            VisualizationMode = visualizationMode;
        }

        public ShareProjectConstants.VisualizationMode VisualizationMode { get; set; }
    }
}
