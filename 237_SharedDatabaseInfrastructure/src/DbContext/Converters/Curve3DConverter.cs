/*
 * Stores a 3D curve as a single string column through an EF Core value converter. A static
 * InternalConverter serves both directions. The base class joins points with '|', and each point
 * is written as X#Y#Z. For example, the points (1, 2.5, -3) and (0, 0, 1) become "1#2.5#-3|0#0#1",
 * and reading that string back yields the same two points.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Shared.Database.Infrastructure.Entities.Common;
using System.Text;

namespace Shared.Database.Infrastructure.DbContext.Converters;

/// <summary>
/// Konvertierung von 3D-Kurvendaten
/// </summary>
public class Curve3DConverter : ValueConverter<CurveDataDb<CurvePoint3DDb>, string>
{
    /// <inheritdoc />
    public Curve3DConverter(ConverterMappingHints? mappingHints = null)
        : base(v => Instance.ConvertCurveToString(v), v => Instance.ConvertStringToCurve(v), mappingHints)
    {
    }

    /// <summary>
    /// This is one stateless shared instance, used by both conversion lambdas.
    /// </summary>
    private static readonly InternalConverter Instance = new();

    private class InternalConverter : CurveConverterBase<CurvePoint3DDb>
    {
        /// <inheritdoc />
        protected override void ConvertPointToString(CurvePoint3DDb curvePoint, StringBuilder sb)
        {
            // All three coordinates use invariant formatting, so '.' is the decimal mark
            // regardless of the machine culture.
            sb.Append(curvePoint.X.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            sb.Append(ParamSeparator);
            sb.Append(curvePoint.Y.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
            sb.Append(ParamSeparator);
            sb.Append(curvePoint.Z.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
        }

        /// <inheritdoc />
        protected override CurvePoint3DDb ConvertStringToPoint(string point)
        {
            var pointStrings = point.Split(ParamSeparator);

            // Anything other than three '#'-separated parts, such as a 2D string "1#2", is
            // rejected below.
            if (pointStrings.Length == 3)
            {
                var x = double.Parse(pointStrings[0], System.Globalization.NumberFormatInfo.InvariantInfo);
                var y = double.Parse(pointStrings[1], System.Globalization.NumberFormatInfo.InvariantInfo);
                // A non-numeric part makes double.Parse throw, so the whole curve fails to load.
                var z = double.Parse(pointStrings[2], System.Globalization.NumberFormatInfo.InvariantInfo);

                return new CurvePoint3DDb(x, y, z);
            }

            throw new FormatException("Wrong CurvePoint format: " + point);
        }
    }

}
