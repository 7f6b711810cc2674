/*
 * Gathers SVG attribute names, attribute values, element names, a transform prefix and a unit
 * suffix as compile-time string constants. They are grouped in nested structs, so callers write
 * paths such as SvgConstants.Attributes.Fill or SvgConstants.Elements.Path. Values is nested
 * inside Attributes. The class is internal, so only this assembly can reach them. Some entries in
 * Values are regular expression patterns, not literal attribute values.
 */
namespace Cyravex.Windows.Controls.Icons
{

    internal static class SvgConstants
    {

        public struct Attributes
        {

            public const string D = "d";

            public const string Fill = "fill";

            public const string Cx = "cx";

            public const string Cy = "cy";

            public const string R = "r";

            public const string Href = "href";

            public const string Width = "width";

            public const string Height = "height";

            public const string Stroke = "stroke";

            public const string StrokeLinecap = "stroke-linecap";

            public const string StrokeLineJoin = "stroke-linejoin";

            public const string StrokeMiterlimit = "stroke-miterlimit";

            public const string StrokeWidth = "stroke-width";

            public const string FillOpacity = "fill-opacity";

            public const string Points = "points";

            public const string FillRule = "fill-rule";

            public const string X = "x";

            public const string Y = "y";

            public const string X1 = "x1";

            public const string Y1 = "y1";

            public const string X2 = "x2";

            public const string Y2 = "y2";

            public const string Transform = "transform";

            public const string Style = "style";

            public const string Type = "type";

            public const string Class = "class";

            public const string Opacity = "opacity";

            public const string Id = "id";

            public const string Offset = "offset";

            public const string StopColor = "stop-color";

            public struct Values
            {

                public const string Butt = "butt";
                public const string Bevel = "bevel";
                public const string None = "none";
                public const string Round = "round";
                public const string Evenodd = "evenodd";
                public const string Nonzero = "nonzero";
                public const string Miter = "miter";
                /// <summary>
                /// Regex pattern for a data-URI prefix such as data:image/png;base64, whose group 1
                /// captures png. The lazy \w+? stops before the semicolon, and the match ends after
                /// the comma where the payload starts.
                /// </summary>
                public const string Base64DataImage = @"data:image/(\w+?);base64,";
                public const string Square = "square";

                /// <summary>
                /// Regex patterns that capture the text inside matrix(...) or translate(...). For
                /// matrix(1,0,0,1,10,20), group 1 is 1,0,0,1,10,20, and [^)]+ stops at the first
                /// closing parenthesis.
                /// </summary>
                public const string TransformMatrix = @"matrix\(([^)]+)\)";
                public const string TransformTranslate = @"translate\(([^)]+)\)";

                public const string CssStyles = "text/css";

            }


        }

        public struct Elements
        {

            public const string Path = "path";

            public const string Image = "image";

            public const string Circle = "circle";

            public const string G = "g";

            public const string Polygon = "polygon";

            public const string Metadata = "metadata";

            public const string Defs = "defs";

            public const string Namedview = "namedview";

            public const string Rect = "rect";

            public const string Style = "style";


            /// <summary>
            /// The capital G is required because SVG element names are case-sensitive.
            /// </summary>
            public const string LinearGradient = "linearGradient";

            public const string Stop = "stop";

            public const string Title = "title";


        }

        public struct TransformConstants
        {

            /// <summary>
            /// These are the first four matrix components with no scale, rotation or skew. A matrix
            /// such as 1,0,0,1,10,20 that starts this way is a pure translation by 10 and 20.
            /// </summary>
            public const string MatrixToTranslate = "1,0,0,1,";

        }

        public struct Units
        {

            public const string Px = "px";

        }

    }

}
