/*
 * Builds the data for a title page by looking up a title graphic by the configured image id and
 * exporting it as PNG bytes at 96 DPI. If the lookup yields nothing or an empty area, the default
 * id is used instead. The base constructor runs first and fills in the header logo.
 */
using Cyravex.Base.Prism.SelectionTool.Printing.Constants;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Windows;

namespace Cyravex.Base.Prism.SelectionTool.Printing.PrintObjects
{
    internal class TitlePrintData : PrintObjectWithSiemensHeader
    {
        private const string DefaultTitleId = "PdfTitleImage_Default";

        public byte[] BackgroundImageBytes { get; set; }

        public string TitleText { get; set; }

        public string SubTitleText { get; set; }

        public TitlePrintData(PrintOptions printOptions, IGraphicPresenterService graphicPresenterService)
        {
            // A null TitleImageId selects the default graphic directly.
            var titleImageId = printOptions.TitleImageId ?? DefaultTitleId;
            var exportablePresenter = graphicPresenterService.GetGraphicPresenter(titleImageId, "Direct");
            // A presenter is rejected only when both dimensions are non-positive, so an area of
            // (0, 50) is still kept.
            if (exportablePresenter == null ||
                (exportablePresenter.AreaSize.Item1 <= 0 && exportablePresenter.AreaSize.Item2 <= 0))
            {
                exportablePresenter = graphicPresenterService.GetGraphicPresenter(DefaultTitleId, "Direct");
            }

            // The as cast yields null if the export returns anything other than a byte array.
            BackgroundImageBytes = exportablePresenter.ExportImage(ImageEncoders.Png, ImageExportFormats.Bytes, 96d) as byte[];
        }
    }
}
