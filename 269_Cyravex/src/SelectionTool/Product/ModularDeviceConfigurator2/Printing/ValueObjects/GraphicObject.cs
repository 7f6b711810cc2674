/*
 * Describes one device graphic for printing: its width and height, slot and properties, plus a
 * function that exports the image bytes. That function runs again on every read of ExportedImage,
 * with no caching.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects;

public class GraphicObject
{
    private readonly Func<byte[]> _exportImageFunc;

    public GraphicObject(double width, double height, Func<byte[]> exportImageFunc)
    {
        this.Width = width;
        this.Height = height;

        this._exportImageFunc = exportImageFunc;
    }

    public byte[] ExportedImage => _exportImageFunc.Invoke();

    public double Height { get; set; }
    public IEnumerable<PropertiesObject> Properties { get; set; }
    public string Slot { get; set; }

    public double Width { get; set; }
}
