/*
 * Holds a slot's name, rectangle, line geometry string and enabled flag. X, Y, Width and Height
 * are read from the rectangle, so assigning Geometry moves them too. SlotPosition pairs a
 * rectangle with a line string and keeps both at their defaults when built without arguments.
 */
using System.Drawing;

namespace Cyravex.Product.Dalrilin.Configurator
{
    public class SlotInformation
    {
        public SlotInformation(string name, Rectangle position, string lineGeometry)
        {
            Name = name;
            Geometry = position;
            LineGeometry = lineGeometry;
        }

        public string LineGeometry { get; }

        public Rectangle Geometry { get; set; }

        public int Height => Geometry.Height;

        public string Name { get; }

        public int Width => Geometry.Width;

        public int X => Geometry.X;

        public bool Enabled { get; set; }

        public int Y => Geometry.Y;
    }

    public class SlotPosition
    {
        public SlotPosition()
        {
        }

        public SlotPosition(Rectangle slot, string line)
        {
            Slot = slot;
            Line = line;
        }

        public string Line { get; }

        public Rectangle Slot { get; }
    }
}
