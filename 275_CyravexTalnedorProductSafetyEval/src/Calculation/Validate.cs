// Missing class (written from CalculationKernel, which checks each input with it before the unchecked kernel runs): the input rules of the kernel.
using System.Linq;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

/// <summary>
/// Input rules of the calculation kernel: a value passes when the formulas can use it. Counts and
/// times must be positive, rates must not be negative, percentages lie between 0 % and 100 %; an
/// array passes when it exists and each of its values passes. A value that is not given (NaN, as
/// the results and the calculator use it) passes too: the formulas carry it through to a missing
/// result (NaN, Pfhd.None), which is how an input that the architecture does not use, such as the
/// CCF factor of one channel, stays without effect.
/// </summary>
internal static class Validate
{
    /// <summary>
    /// Operations until 10 % of the components have failed: more than zero.
    /// </summary>
    public static bool B10(double b10) => IsPositive(b10);

    public static bool B10D(B10D b10d) => b10d != null && IsPositive(b10d.Value);

    /// <summary>
    /// Ratio of dangerous failures: 0 % up to 100 % (the B10D formula has its own rule for 0 %).
    /// </summary>
    public static bool RDF(Percent rdf) => rdf != null && IsFactor(rdf.AsFactor());

    /// <summary>
    /// Diagnostic coverage: 0 % (no diagnosis) up to 100 %.
    /// </summary>
    public static bool Dc(Percent dc) => dc != null && IsFactor(dc.AsFactor());

    public static bool Dc(Percent[] dcs) => dcs != null && dcs.All(Dc);

    /// <summary>
    /// Common cause factor β: 0 % up to 100 %.
    /// </summary>
    public static bool Ccf(Percent beta) => beta != null && IsFactor(beta.AsFactor());

    /// <summary>
    /// A failure rate per hour may be zero (no failures of that kind) but not negative.
    /// </summary>
    public static bool LambdaD(double lambdaD) => double.IsNaN(lambdaD) || IsFinite(lambdaD) && lambdaD >= 0;

    public static bool LambdaD(double[] lambdaDs) => lambdaDs != null && lambdaDs.All(LambdaD);

    public static bool Mtbf(double mtbf) => IsPositive(mtbf);

    public static bool Mttf(double mttf) => IsPositive(mttf);

    public static bool Mttfd(double mttfd) => IsPositive(mttfd);

    public static bool Mttfd(double[] mttfds) => mttfds != null && mttfds.All(Mttfd);

    /// <summary>
    /// Mission time in years.
    /// </summary>
    public static bool T1(double t1) => IsPositive(t1);

    /// <summary>
    /// Diagnostic test rate.
    /// </summary>
    public static bool T2(double t2) => IsPositive(t2);

    /// <summary>
    /// Number of operations: a positive count per a positive time span.
    /// </summary>
    public static bool Nop(Frequency nop) => nop != null && IsPositive(nop.Amount) && nop.PerTime > TimeSpan.Zero;

    private static bool IsFinite(double value) => !double.IsNaN(value) && !double.IsInfinity(value);

    private static bool IsPositive(double value) => double.IsNaN(value) || IsFinite(value) && value > 0;

    private static bool IsFactor(double factor) => double.IsNaN(factor) || factor >= 0 && factor <= 1;
}
