/*
 * Factor locates a value between two bounds; Interpolate maps that factor onto another range.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;

internal static class Lerp
{
    public static double Factor(double start, double end, double intermediate)
    {
        var range = end - start;
        var valueInRange = intermediate - start;
        // A zero or negative range gives 0; Factor(2, 4, 3) is 0.5, and Interpolate(10, 20, 0.5)
        // is 15.
        return range < double.Epsilon ? 0.0 : valueInRange / range;
    }

    public static double Interpolate(double start, double end, double factor) => (1.0 - factor) * start + factor * end;
}
