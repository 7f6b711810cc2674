// Stand-in for the Stimulsoft report engine (Stimulsoft.Base.Drawing), written from its callers: the drawing values
// that generated report code assigns to components. They hold the values; nothing is drawn.
using System.Drawing;
using System.Drawing.Text;

namespace Stimulsoft.Base.Drawing
{
    public struct RectangleD
    {
        public RectangleD(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct SizeD
    {
        public SizeD(double width, double height) { Width = width; Height = height; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public abstract class StiBrush { }

    public class StiSolidBrush : StiBrush
    {
        public StiSolidBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    [Flags]
    public enum StiBorderSides { None = 0, Top = 1, Left = 2, Right = 4, Bottom = 8, All = 15 }

    public enum StiPenStyle { Solid, Dash, DashDot, DashDotDot, Dot, Double, None }

    public class StiBorder : ICloneable
    {
        public object Clone() => MemberwiseClone();
        public StiBorder() : this(StiBorderSides.None, Color.Black, 1, StiPenStyle.Solid) { }
        public StiBorder(StiBorderSides side, Color color, double size, StiPenStyle style)
            : this(side, color, size, style, false, 4, new StiSolidBrush(Color.Black)) { }
        public StiBorder(StiBorderSides side, Color color, double size, StiPenStyle style, bool dropShadow, double shadowSize, StiBrush shadowBrush)
            : this(side, color, size, style, dropShadow, shadowSize, shadowBrush, false) { }
        public StiBorder(StiBorderSides side, Color color, double size, StiPenStyle style, bool dropShadow, double shadowSize, StiBrush shadowBrush, bool topmost)
        {
            Side = side; Color = color; Size = size; Style = style; DropShadow = dropShadow; ShadowSize = shadowSize; ShadowBrush = shadowBrush; Topmost = topmost;
        }
        public StiBorderSides Side { get; set; }
        public Color Color { get; set; }
        public double Size { get; set; }
        public StiPenStyle Style { get; set; }
        public bool DropShadow { get; set; }
        public double ShadowSize { get; set; }
        public StiBrush ShadowBrush { get; set; }
        public bool Topmost { get; set; }
    }

    public class StiTextOptions
    {
        public StiTextOptions(bool rightToLeft, bool lineLimit, bool wordWrap, float angle, HotkeyPrefix hotkeyPrefix, StringTrimming trimming)
        {
            RightToLeft = rightToLeft; LineLimit = lineLimit; WordWrap = wordWrap; Angle = angle; HotkeyPrefix = hotkeyPrefix; Trimming = trimming;
        }
        public bool RightToLeft { get; set; }
        public bool LineLimit { get; set; }
        public bool WordWrap { get; set; }
        public float Angle { get; set; }
        public HotkeyPrefix HotkeyPrefix { get; set; }
        public StringTrimming Trimming { get; set; }
    }

    public enum StiVertAlignment { Top, Center, Bottom }
    public enum StiTextHorAlignment { Left, Center, Right, Width }
    public enum StiHorAlignment { Left, Center, Right }
    public enum StiCapStyle { None, Arrow, Open, Stealth, Diamond, Square, Oval }

    public class StiCap
    {
        public StiCap(float width, StiCapStyle style, float height, bool fill, Color color)
        {
            Width = width; Style = style; Height = height; Fill = fill; Color = color;
        }
        public float Width { get; set; }
        public StiCapStyle Style { get; set; }
        public float Height { get; set; }
        public bool Fill { get; set; }
        public Color Color { get; set; }
    }
}
