/*
 * Holds one piece of print text; pin-assignment cells inherit from it.
 */
namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Printing.ValueObjects;

public class BasicPrintObject
{
    public BasicPrintObject(string text)
    {
        this.Text = text;
    }

    public string Text { get; set; }
}
