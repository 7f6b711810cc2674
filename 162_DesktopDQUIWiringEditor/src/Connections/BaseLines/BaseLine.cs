/*
 * A horizontal line at height Y that collects segments. It creates them with ordered endpoints and
 * answers whether a candidate range at the same Y overlaps any existing segment, according to
 * BaseLineSegment.AreOverlapping.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Desktop.DQ.UI.WiringEditor.Connections.BaseLines
{
    [DebuggerDisplay("Y: {Y} SegmentCount: {Segments.Count}")]
    public sealed class BaseLine
    {
        public double Y { get; set; }

        public List<BaseLineSegment> Segments { get; }

        public BaseLine()
        {
            Segments = new List<BaseLineSegment>();
        }

        public BaseLineSegment CreateSegment(double x1, double x2)
        {
            // Endpoints are ordered so that (5, 2) and (2, 5) both produce a segment from 2 to 5.
            var startX = System.Math.Min(x1, x2);
            var endX = System.Math.Max(x1, x2);
            var segment = new BaseLineSegment(startX, endX, Y);
            Segments.Add(segment);
            return segment;
        }

        public bool ContainsOverlappingSegment(double x1, double x2)
        {
            var startX = System.Math.Min(x1, x2);
            var endX = System.Math.Max(x1, x2);
            // A temporary segment is built only for the overlap test and is not added to Segments.
            var segmentToCheck = new BaseLineSegment(startX, endX, Y);
            return Segments.Any(segment => BaseLineSegment.AreOverlapping(segment, segmentToCheck));
        }
    }
}
