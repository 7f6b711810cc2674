/*
 * Prepares device graphics and pin-assignment tables for printing. Both scaling methods wrap each
 * GraphicObject in a GraphicPropertiesObject and compute the target size right away. Decoding,
 * resizing and PNG encoding in GetImage happen only when the wrapper's bytes are read. The 1D
 * variant scales every graphic by one common factor taken from the tallest. The 2D variant fits
 * each graphic into the box on its own and leaves graphics that already fit untouched. GetHeight
 * measures a presenter area together with its sub-areas, and CreatePinAssignment turns a DataTable
 * into a header row and data rows.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Collections;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects;
using System.Data;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing;

public static class ProviderHelper
{
    /// <summary>
    /// Every graphic shares one factor, so relative heights are kept, and graphics can be scaled up
    /// as well as down. For example, with a tallest height of 200 and scaleMaxHeight 100 the factor
    /// is 0.5, so a 300x150 graphic becomes 150x75. An empty list makes Max throw.
    /// </summary>
    public static List<GraphicPropertiesObject> GetScaledGraphics1D(List<GraphicObject> graphics, int scaleMaxHeight)
    {
        var maxHeight = graphics.Max(item => item.Height);
        var scaleFactor = scaleMaxHeight / maxHeight;
        var graphicsWithProperties = new List<GraphicPropertiesObject>();

        foreach (var graphicObject in graphics)
        {
            var size = GetDesiredSize(scaleFactor, graphicObject);
            // The lambda captures this iteration's graphicObject and size, so resizing runs only
            // when GraphicByteArray is read, and it runs again on every read.
            var wrap = new GraphicPropertiesObject(() => GetImage(graphicObject, size), graphicObject.Properties) { Slot = graphicObject.Slot };
            graphicsWithProperties.Add(wrap);
        }

        return graphicsWithProperties;
    }

    /// <summary>
    /// Reads ExportedImage, which calls the graphic's export function, then decodes the bytes,
    /// redraws the image at the given size and re-encodes it as PNG. Every stream and bitmap is
    /// disposed before the bytes are returned.
    /// </summary>
    private static byte[] GetImage(GraphicObject graphicObject, Size size)
    {
        using (var ms1 = new MemoryStream(graphicObject.ExportedImage))
        using (var image = System.Drawing.Image.FromStream(ms1))
        using (var targetImage = new Bitmap(image, size))
        using (var ms2 = new MemoryStream())
        {
            targetImage.Save(ms2, ImageFormat.Png);

            return ms2.ToArray();
        }
    }

    public static List<GraphicPropertiesObject> GetScaledGraphics2D(List<GraphicObject> graphics, int scaleMaxWidth, int scaleMaxHeight)
    {
        var graphicsWithProperties = new List<GraphicPropertiesObject>();

        foreach (var graphicObject in graphics)
        {
            var desiredSize = GetDesiredSize(graphicObject, scaleMaxWidth, scaleMaxHeight);

            // Null means the graphic already fits both bounds, so its exported bytes are passed on
            // unscaled and without re-encoding.
            if (desiredSize == null)
            {
                graphicsWithProperties.Add(new GraphicPropertiesObject(() => graphicObject.ExportedImage, graphicObject.Properties) { Slot = graphicObject.Slot });
                continue;
            }

            var size = new Size(desiredSize.Item1, desiredSize.Item2);

            var wrap = new GraphicPropertiesObject(() => GetImage(graphicObject, size), graphicObject.Properties) { Slot = graphicObject.Slot };

            graphicsWithProperties.Add(wrap);
        }

        return graphicsWithProperties;
    }

    /// <summary>
    /// Returns a width and height that fit inside the bounds with the aspect ratio kept, or null
    /// when no scaling is needed. The int casts truncate both dimensions.
    /// </summary>
    private static Tuple<int, int> GetDesiredSize(GraphicObject graphicObject, int scaleMaxWidth, int scaleMaxHeight)
    {
        // These are overhangs beyond the bounds, not ratios, and only tell whether the graphic
        // fits; the smaller bound ratio chooses the side the graphic is scaled by.
        var heightScaleFactor = graphicObject.Height - scaleMaxHeight;
        var widthScaleFactor = graphicObject.Width - scaleMaxWidth;

        if (heightScaleFactor <= 0 && widthScaleFactor <= 0)
        {
            return null;
        }

        // E.g. 300x500 with bounds 200x400: ratios 0.667 and 0.8, so width is chosen and the
        // factor 0.667 gives 200x333.
        if (scaleMaxHeight / graphicObject.Height <= scaleMaxWidth / graphicObject.Width)
        {
            var scaleFactorByHeight = scaleMaxHeight / graphicObject.Height;
            return Tuple.Create((int)(scaleFactorByHeight * graphicObject.Width), (int)(scaleFactorByHeight * graphicObject.Height));
        }

        var scaleFactorByWidth = scaleMaxWidth / graphicObject.Width;
        return Tuple.Create((int)(scaleFactorByWidth * graphicObject.Width), (int)(scaleFactorByWidth * graphicObject.Height));
    }

    /// <summary>
    /// Returns the larger of the area's own height and the lowest bottom edge among its sub-areas.
    /// For example, an area 100 high with a sub-area 40 high at y 80 gives 120.
    /// </summary>
    public static double GetHeight(IGraphicPresenterArea graphicPresenter)
    {
        var originImage = graphicPresenter.AreaSize.Item2;

        var subItems = graphicPresenter.SubImageAreas;

        if (!subItems.Any())
        {
            return originImage;
        }

        var maxSubItemHeight = subItems.Max(item => item.AreaSize.Item2 + item.AreaPosition.Item2);

        if (maxSubItemHeight > originImage)
        {
            return maxSubItemHeight;
        }

        return originImage;
    }

    private static Size GetDesiredSize(double scaleFactor, GraphicObject graphicObject)
    {
        var resultWidth = Convert.ToInt32((scaleFactor * graphicObject.Width));
        var resultHeight = Convert.ToInt32((scaleFactor * graphicObject.Height));

        var size = new Size(resultWidth, resultHeight);

        return size;
    }

    /// <summary>
    /// The first row holds the column names, followed by one row per data row with each value
    /// turned into text. DBNull values become empty strings.
    /// </summary>
    public static IEnumerable<PinAssignmentRowObject> CreatePinAssignment(DataTable pinAssignmentTable)
    {
        var pinAssignmentRows = new List<PinAssignmentRowObject>();

        var title = pinAssignmentTable.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToList();

        pinAssignmentRows.Add(new PinAssignmentRowObject(title));

        pinAssignmentRows.AddRange(pinAssignmentTable.Rows.Cast<DataRow>().Select(dataRow => new PinAssignmentRowObject(dataRow.ItemArray.Select(item => item.ToString()).ToList())));

        return pinAssignmentRows;
    }
}
