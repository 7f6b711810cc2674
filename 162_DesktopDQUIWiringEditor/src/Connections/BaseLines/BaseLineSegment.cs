using System;
using System.Diagnostics;
using System.Windows;

namespace Desktop.DQ.UI.WiringEditor.Connections.BaseLines
{
    /// <summary>
    /// Represents a horizontal base line segment spanning from <see cref="X1"/> to <see cref="X2"/>
    /// at a fixed vertical position <see cref="Y"/>.
    /// The segment is always normalized so that <c>X1</c> is the lower X value and <c>X2</c> the higher one.
    /// </summary>
    [DebuggerDisplay("X1: {X1} X2: {X2} Y: {Y}")]
    public sealed class BaseLineSegment : IEquatable<BaseLineSegment>
    {
        /// <summary>
        /// The X coordinate of the starting point (smaller of the two endpoints).
        /// </summary>
        public double X1 { get; }

        /// <summary>
        /// The X coordinate of the ending point (larger of the two endpoints).
        /// </summary>
        public double X2 { get; }

        /// <summary>
        /// The fixed Y coordinate of the segment.
        /// </summary>
        public double Y { get; }

        /// <summary>
        /// The horizontal length of the segment.
        /// </summary>
        public double Length => X2 - X1;

        /// <summary>
        /// Creates a new instance of <see cref="BaseLineSegment"/> and ensures that
        /// <c>X1 &lt;= X2</c> (the endpoints are swapped if necessary).
        /// </summary>
        /// <param name="x1">X coordinate of the first endpoint.</param>
        /// <param name="x2">X coordinate of the second endpoint.</param>
        /// <param name="y">Fixed Y coordinate.</param>
        public BaseLineSegment(double x1, double x2, double y)
        {
            // Normalizing here keeps Length non-negative and lets the range checks rely on X1 <=
            // X2; for example (10, 2, y) gives X1 = 2, X2 = 10, Length = 8.
            X1 = Math.Min(x1, x2);
            X2 = Math.Max(x1, x2);
            Y = y;
        }

        /// <summary>
        /// Returns the two endpoints of this segment as <see cref="Point"/> values.
        /// This can be used for rendering operations (e.g. drawing in a Canvas).
        /// </summary>
        /// <returns>An array with exactly two points: <c>[P1, P2]</c>.</returns>
        public Point[] GetPoints() => new[] { new Point(X1, Y), new Point(X2, Y) };

        /// <summary>
        /// Checks whether two segments overlap (including touching endpoints).
        /// </summary>
        /// <param name="segment1">First segment.</param>
        /// <param name="segment2">Second segment.</param>
        /// <returns><c>true</c> if the segments overlap; otherwise <c>false</c>.</returns>
        public static bool AreOverlapping(BaseLineSegment segment1, BaseLineSegment segment2)
        {
            // Testing each segment's endpoints against the other also covers full containment in
            // either direction: [0, 10] and [3, 5] overlap because 3 lies in [0, 10]. Touching
            // ends such as [0, 5] and [5, 8] count as overlapping, and segments at different Y
            // never do.
            return segment1.ContainsPoint(new Point(segment2.X1, segment2.Y))
                   || segment1.ContainsPoint(new Point(segment2.X2, segment2.Y))
                   || segment2.ContainsPoint(new Point(segment1.X1, segment1.Y))
                   || segment2.ContainsPoint(new Point(segment1.X2, segment1.Y));
        }

        /// <summary>
        /// Checks whether a point lies on this segment (including the endpoints).
        /// </summary>
        /// <param name="point">The point to test.</param>
        /// <returns><c>true</c> if the point is on the segment; otherwise <c>false</c>.</returns>
        private bool ContainsPoint(Point point)
        {
            // Y is compared with tolerance, so points only slightly off the line still count as on
            // it.
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Y, point.Y))
            {
                return false;
            }

            // X within [X1, X2]
            return Siemens.Sizer.Significance.Compare.Double.IsGreaterOrEqual(point.X, X1)
                   && Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(point.X, X2);
        }

        /// <inheritdoc />
        public override bool Equals(object? obj) => Equals(obj as BaseLineSegment);

        /// <inheritdoc />
        public bool Equals(BaseLineSegment? other)
        {
            // The same instance is equal without comparing coordinates.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Each coordinate is compared with tolerance, so segments built from slightly
            // different doubles can still be equal.
            return other != null
                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(X1, other.X1)
                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(X2, other.X2)
                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(Y, other.Y);
        }

        /// <inheritdoc />
        public override int GetHashCode() => HashCode.Combine(X1, X2, Y);

    }
}
