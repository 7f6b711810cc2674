/*
 * Declares graphic lookups keyed by GraphicProperties, by a source id with an ImageTypes value, by
 * a template id or by area names. GetGraphicProperties and GetEmptyGraphicInfo produce the
 * GraphicProperties that the full-path and filtered members take.
 */
using Cyravex.Base.Services.Graphics;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Services
{
    public interface IGraphicService
    {
        GraphicProperties GetEmptyGraphicInfo(FallbackImageTypes fallbackImageType);

        object GetFilteredGraphic(GraphicProperties properties);

        string GetFilteredGraphicFullPath(GraphicProperties properties);
        object GetGraphic(string id, ImageTypes imageType);
        System.Collections.Generic.IEnumerable<string> GetGraphicAreaAssignments(string areaName);
        System.Collections.Generic.IEnumerable<string> GetGraphicAreaNames(AreaTypes areaType);
        System.Collections.Generic.IEnumerable<GraphicAreaProperty> GetGraphicAreaProperties(string templateId);

        /// <summary>
        /// The result is nullable, so callers must handle null as well as an AreaTypes value.
        /// </summary>
        AreaTypes? GetGraphicAreaType(string areaName);
        string GetGraphicFullPath(GraphicProperties properties);
        GraphicProperties GetGraphicProperties(string sourceId, ImageTypes imageType);
    }
}
