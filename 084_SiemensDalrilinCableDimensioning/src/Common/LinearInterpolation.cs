using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Common
{
    /// <summary>
    /// Sampling points of a curve: x values with their y values, ordered by rising x.
    /// </summary>
    public class InterpolationNodes
    {
        public InterpolationNodes(double[] x, double[] y, ICableDimensioningLogger logger)
        {
            var count = Math.Min(x.Length, y.Length);
            var order = Enumerable.Range(0, count).OrderBy(i => x[i]).ToArray();
            X = order.Select(i => x[i]).ToArray();
            Y = order.Select(i => y[i]).ToArray();
            Logger = logger;
        }

        public double[] X { get; }

        public double[] Y { get; }

        public ICableDimensioningLogger Logger { get; }
    }

    /// <summary>
    /// A curve that gives a value for a point, or null when it cannot.
    /// </summary>
    public abstract class Interpolation : IInterpolate
    {
        protected Interpolation(InterpolationNodes nodes)
        {
            Nodes = nodes;
        }

        protected InterpolationNodes Nodes { get; }

        public abstract double? Interpolate(double p);
    }

    /// <summary>
    /// Straight line between the two nodes around p; null when p lies outside the nodes.
    /// </summary>
    public class LinearInterpolation : Interpolation
    {
        public LinearInterpolation(InterpolationNodes nodes) : base(nodes)
        {
        }

        public override double? Interpolate(double p)
        {
            var x = Nodes.X;
            var y = Nodes.Y;
            for (int i = 0; i < x.Length; i++)
            {
                if (p == x[i])
                {
                    return y[i];
                }

                if (i + 1 < x.Length && p > x[i] && p < x[i + 1])
                {
                    return y[i] + (y[i + 1] - y[i]) * (p - x[i]) / (x[i + 1] - x[i]);
                }
            }

            CableDimHelper.CreateLogEntry(Nodes.Logger, new LogMessageArgs(LogMessageType.Error, typeof(LinearInterpolation),
                "value " + p.ToString(System.Globalization.CultureInfo.InvariantCulture) + " is outside the curve"));
            return null;
        }
    }
}
