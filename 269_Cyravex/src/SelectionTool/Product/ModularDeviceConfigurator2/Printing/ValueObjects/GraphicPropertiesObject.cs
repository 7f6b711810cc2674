/*
 * Image wrapper handed to printing that pairs properties and a slot with a deferred function. Each
 * read of GraphicByteArray calls that function again, so any scaling work repeats on every read.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects;

public class GraphicPropertiesObject
{
    private readonly Func<byte[]> _imageFunc;

    public GraphicPropertiesObject(Func<byte[]> imageFunc, IEnumerable<PropertiesObject> properties)
    {
        this._imageFunc = imageFunc;
        Properties = properties;
    }

    public byte[] GraphicByteArray => _imageFunc.Invoke();

    public IEnumerable<PropertiesObject> Properties { get; set; }

    public string Slot { get; set; }
}
