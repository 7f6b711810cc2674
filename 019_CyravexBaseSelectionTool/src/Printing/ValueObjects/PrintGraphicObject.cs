/*
 * Holds a graphic's raw bytes for printing; the array is stored as given, not copied.
 */
namespace Cyravex.Base.SelectionTool.Printing.ValueObjects
{
    public class PrintGraphicObject
    {
        public PrintGraphicObject(byte[] graphicByteArray)
        {
            GraphicByteArray = graphicByteArray;
        }

        public byte[] GraphicByteArray { get; set; }
    }
}
