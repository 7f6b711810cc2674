/*
 * Print item that carries a set of prepared device graphics. It gets its header behavior from its
 * base type and has an IdentifiableText that callers can set.
 */
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects;
public class DeviceGraphicPrintObject : PrintObjectWithSiemensHeader
{
    public DeviceGraphicPrintObject(IEnumerable<GraphicPropertiesObject> graphicsWithProperties)
    {
        Graphics = graphicsWithProperties;
    }

    public IEnumerable<GraphicPropertiesObject> Graphics { get; }
    public string IdentifiableText { get; set; }
}
