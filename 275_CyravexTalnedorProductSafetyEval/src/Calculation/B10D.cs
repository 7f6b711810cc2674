/*
 * Immutable wrapper around one double; the shared None instance holds NaN, which compares unequal
 * even to itself.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation
{
    public class B10D
    {
        public B10D(double value)
        {
            Value = value;
        }

        public double Value { get; }

        public static B10D None { get; } = new(double.NaN);
    }
}
