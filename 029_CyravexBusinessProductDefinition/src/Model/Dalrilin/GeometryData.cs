/*
 * A mutable value type holding a position (X, Y), a size (Height, Width) and a line geometry
 * string. Because it is a struct, changing a property on a copy leaves the original unchanged.
 */
namespace Cyravex.Business.ProductDefinition.Model.Dalrilin
{
    public struct GeometryData
    {
        public GeometryData(int height, int width, int x, int y, string lineGeometry)
        {
            Height = height;
            Width = width;
            X = x;
            Y = y;
            LineGeometry = lineGeometry;
        }

        public int Height { get; set; }
        public string LineGeometry { get; set; }
        public int Width { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }
}
