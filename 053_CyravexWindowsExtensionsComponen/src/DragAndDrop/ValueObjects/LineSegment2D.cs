using System.Windows;
namespace Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.ValueObjects;

/// <summary>
/// A line segment in order to calculate a distance to point
/// </summary>
public class LineSegment2D
{
    private readonly Vector _startEndVector;
    private readonly Vector _startVector;

    /// <summary>
    /// Public Constructor
    /// </summary>
    /// <param name="start">The start point</param>
    /// <param name="end">The end point</param>
    public LineSegment2D(Point start, Point end)
    {
        _startVector = (Vector) start;
        _startEndVector = (Vector) (end - _startVector);
    }

    /// <summary>
    /// Calculates the distance to a target point
    /// </summary>
    /// <param name="target">Target point</param>
    /// <returns>The requested distance to the point</returns>
    public double DistanceTo(Point target)
    {
        var targetVector = (Vector) target - _startVector;
        var factor = targetVector * _startEndVector / _startEndVector.LengthSquared;
        factor = Math.Min(Math.Max(factor, 0), 1);
        return (_startEndVector * factor - targetVector).Length;
    }
}
