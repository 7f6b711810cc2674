/*
 * Stores a 2D curve as a single string column through an EF Core value converter. Both conversion
 * directions go through one shared InternalConverter. The base class joins points with '|', and
 * this class writes each point as X#Y. For example, the points (1.5, 2) and (3, 4) are stored as
 * "1.5#2|3#4".
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Shared.Database.Infrastructure.Entities.Common;
using System.Text;

namespace Shared.Database.Infrastructure.DbContext.Converters;

/// <summary>
/// Konvertierung von 2D-Kurvendaten
/// </summary>
public class Curve2DConverter : ValueConverter<CurveDataDb<CurvePoint2DDb>, string>
{
    /// <inheritdoc/>
    public Curve2DConverter(ConverterMappingHints? mappingHints = null)
        : base(v => Instance.ConvertCurveToString(v), v => Instance.ConvertStringToCurve(v), mappingHints)
    {
    }

    /// <summary>
    /// The instance is stateless and static, so the converter lambdas can call it without creating
    /// a new object on each conversion.
    /// </summary>
    private static readonly InternalConverter Instance = new();

    private class InternalConverter : CurveConverterBase<CurvePoint2DDb>
    {
        /// <inheritdoc/>
        protected override void ConvertPointToString(CurvePoint2DDb curvePoint, StringBuilder sb)
        {
            // Invariant formatting keeps '.' as the decimal mark whatever the current culture is,
            // so the text can be parsed back unchanged.
            sb.Append(curvePoint.X.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            sb.Append(ParamSeparator);
            sb.Append(curvePoint.Y.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
        }

        /// <inheritdoc/>
        protected override CurvePoint2DDb ConvertStringToPoint(string point)
        {
            var pointStrings = point.Split(ParamSeparator);

            // Exactly two parts are accepted. For example, "1#2#3" yields three parts and falls
            // through to the exception.
            if (pointStrings.Length == 2)
            {
                // double.Parse throws on non-numeric text, which aborts the conversion of the
                // whole curve.
                var x = double.Parse(pointStrings[0], System.Globalization.NumberFormatInfo.InvariantInfo);
                var y = double.Parse(pointStrings[1], System.Globalization.NumberFormatInfo.InvariantInfo);

                return new CurvePoint2DDb(x, y);
            }

            throw new FormatException("Wrong CurvePoint format: " + point);
        }
    }
}
