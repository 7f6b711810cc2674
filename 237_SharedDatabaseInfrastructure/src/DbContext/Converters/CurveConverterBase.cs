using Shared.Database.Infrastructure.Entities.Common;
using System.Text;

namespace Shared.Database.Infrastructure.DbContext.Converters;

/// <summary>
/// Dies ist der Basisklasse für das Konvertierung von Kurvendaten in EF-Core.
/// </summary>
/// <typeparam name="T">Der Typ der Kurvepunkte</typeparam>
public abstract class CurveConverterBase<T>
{
    /// <summary>
    /// Points are separated by '|' and coordinates by '#'. Point text must never contain either
    /// character.
    /// </summary>
    private const char ListItemSeparator = '|';
    protected const char ParamSeparator = '#';

    /// <summary>
    /// Konvertiert ein Kurvenpunkt in einen String
    /// </summary>
    protected abstract void ConvertPointToString(T curvePoint, StringBuilder sb);

    /// <summary>
    /// Konvertiert einen String zu einem Kurvenpunkt
    /// </summary>
    protected abstract T ConvertStringToPoint(string point);

    /// <summary>
    /// Konvertiert die Kurvendaten in einen String
    /// </summary>
    /// <param name="curveData">Das zu konvertierende Kurvendaten</param>
    public string ConvertCurveToString(CurveDataDb<T> curveData)
    {
        StringBuilder builder = new();

        // The separator is added only between points, so two points give "1#2|3#4". A curve
        // without points gives an empty string.
        foreach (T point in curveData.CurvePoints)
        {
            if (builder.Length > 0)
            {
                builder.Append(ListItemSeparator);
            }

            ConvertPointToString(point, builder);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Konvertiert einen String in Kurvenpunkte
    /// </summary>
    /// <param name="dbString">Der zu konvertierende String</param>
    public CurveDataDb<T> ConvertStringToCurve(string dbString)
    {
        // A null string always throws FormatException, while an empty string gives a curve without
        // points. A single malformed point also aborts the whole curve.
        if (dbString == string.Empty)
        {
            return new CurveDataDb<T>() { CurvePoints = new List<T>() };
        }

        if (!string.IsNullOrEmpty(dbString))
        {
            List<T> points = new();

            var pointStrings = dbString.Split(ListItemSeparator);

            if (pointStrings.Length != 0)
            {
                foreach (var point in pointStrings)
                {
                    points.Add(ConvertStringToPoint(point));
                }

                return new CurveDataDb<T>() { CurvePoints = points };
            }
        }

        throw new FormatException("Wrong CurveData format: " + dbString);
    }
}
