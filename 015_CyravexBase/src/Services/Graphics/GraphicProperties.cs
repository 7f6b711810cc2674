/*
 * Plain data holder describing a graphic: its source id, path and template id, its image type, a
 * scale factor, an optional stream and whether it comes from an edition.
 */
using System.Diagnostics;
using System.IO;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Services.Graphics
{
    [DebuggerDisplay("SourceId={SourceId}, Path={Path}, TemplateId={TemplateId}, ScaleFactor={ScaleFactor}")]
    public class GraphicProperties
    {
        public bool FromEdition { get; set; }
        public Stream GraphicStream { get; set; }
        public ImageTypes ImageType { get; set; }
        public string Path { get; set; }
        public double ScaleFactor { get; set; }
        public string SourceId { get; set; }
        public string TemplateId { get; set; }
    }
}
