/*
 * Validates the inputs of each safety calculation and then hands the arithmetic to a private
 * CalculationKernelWithoutChecks instance created in the constructor. Each checked method runs its
 * Validate calls in a fixed order and returns Result.FromError with the name of the first rejected
 * parameter, so the calculator is reached only after every listed check passes. On success the
 * calculator's return value is wrapped with Result.FromValue. The array overload of
 * PfhdFromLambdaDIec and the level and progress methods at the end run no checks and only forward.
 * T2 and the two progress methods return plain doubles rather than a Result.
 */
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

/// <summary>
/// The kernel keeps nothing but the calculator reference, and no method reassigns it after
/// construction, so the outcome of a call does not depend on earlier calls made through this class.
/// </summary>
public class CalculationKernel : ICalculationKernel
{
    //only checks that need to return true or false in order to do the calculation should be here, 
    //validation for other reson belong elsewhere
    private readonly CalculationKernelWithoutChecks _calculator;

    public CalculationKernel()
    {
        // Each kernel builds its own calculator here rather than receiving one, so every method
        // below delegates to this one instance.
        _calculator = new();
    }

    /// <summary>
    /// The b10 check runs before the rdf check. If both are invalid, the error carries "b10",
    /// because nameof turns the parameter name into that string at compile time.
    /// </summary>
    public Result<B10D> B10D(double b10, Percent rdf)
    {
        if (!Validate.B10(b10))
            return Result.FromError<B10D>(nameof(b10));
        if (!Validate.RDF(rdf))
            return Result.FromError<B10D>(nameof(rdf));
        
        return Result.FromValue(_calculator.B10D(b10, rdf));
    }
    
    /// <summary>
    /// Only the single Percent is checked. The array form with weights is DcAvgFromDcs below.
    /// </summary>
    public Result<DcAvg> DcAvgFromDc(Percent dc)
    {
        if (!Validate.Dc(dc))
            return Result.FromError<DcAvg>(nameof(dc));
        
        return Result.FromValue(_calculator.DcAvgFromDc(dc));
    }
    
    /// <summary>
    /// Each array goes through its own Validate overload, and dcs is checked first. No check here
    /// relates the two arrays to each other.
    /// </summary>
    public Result<DcAvg> DcAvgFromDcs(Percent[] dcs, double[] mttfds)
    {
        if (!Validate.Dc(dcs))
            return Result.FromError<DcAvg>(nameof(dcs));
        if (!Validate.Mttfd(mttfds))
            return Result.FromError<DcAvg>(nameof(mttfds));
        
        return Result.FromValue(_calculator.DcAvgFromDcs(dcs, mttfds));
    }

    /// <summary>
    /// The total and the detected rate arrays are both judged by the same array LambdaD rule. The
    /// resulting coverage is returned as a plain double.
    /// </summary>
    public Result<double> DcFromLambda(double[] lambdaDs, double[] lambdaDds)
    {
        if (!Validate.LambdaD(lambdaDs))
            return Result.FromError<double>(nameof(lambdaDs));
        if (!Validate.LambdaD(lambdaDds))
            return Result.FromError<double>(nameof(lambdaDds));
        
        return Result.FromValue(_calculator.DcFromLambda(lambdaDs, lambdaDds));
    }
    
    /// <summary>
    /// This ISO overload takes the category first. Only dc and mttfd are checked, while ccfPoints,
    /// subsystem and testingChannelMttfd are passed as given. The PfhdFromMttfdIso overload further
    /// down takes mttfd first and applies the same two checks.
    /// </summary>
    public Result<Pfhd> PfhdFromMttfdIso(ArchitectureIso category, Percent dc, double mttfd, CcfPoints ccfPoints,
        SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        if (!Validate.Dc(dc))
            return Result.FromError<Pfhd>(nameof(dc));
        if (!Validate.Mttfd(mttfd))
            return Result.FromError<Pfhd>(nameof(mttfd));

        return Result.FromValue(_calculator.PfhdFromMttfdIso(category, dc, mttfd, ccfPoints, subsystem, testingChannelMttfd));
    }

    /// <summary>
    /// The check order is lambdaD, then dc. When both are wrong, "lambdaD" is the name reported.
    /// </summary>
    public Result<double> LambdaDD(double lambdaD, Percent dc)
    {
        if (!Validate.LambdaD(lambdaD))
            return Result.FromError<double>(nameof(lambdaD));
        if (!Validate.Dc(dc))
            return Result.FromError<double>(nameof(dc));
        
        return Result.FromValue(_calculator.LambdaDD(lambdaD, dc));
    }
    
    public Result<double> LambdaDFromLambdaDs(double[] lambdaDs)
    {
        // Each element is tested with the scalar LambdaD rule instead of the array overload. The
        // null test must come first, because Any throws ArgumentNullException on a null source. An
        // empty array passes, since Any returns false when there are no elements, and it is handed
        // to the calculator.
        if (lambdaDs == null || lambdaDs.Any(x => !Validate.LambdaD(x)))
            return Result.FromError<double>(nameof(lambdaDs));
        
        return Result.FromValue(_calculator.LambdaDFromLambdaDs(lambdaDs));
    }
    
    /// <summary>
    /// t2 is checked last, so an invalid b10 or rdf is reported before any problem with t2.
    /// </summary>
    public Result<double> LambdaDFromB10(double b10, Percent rdf, double t2)
    {
        if (!Validate.B10(b10))
            return Result.FromError<double>(nameof(b10));
        if (!Validate.RDF(rdf))
            return Result.FromError<double>(nameof(rdf));
        if (!Validate.T2(t2))
            return Result.FromError<double>(nameof(t2));
        
        return Result.FromValue(_calculator.LambdaDFromB10(b10, rdf, t2));
    }
    
    /// <summary>
    /// The B10D value is checked as a whole by Validate.B10D instead of checking b10 and rdf
    /// separately as LambdaDFromB10 does.
    /// </summary>
    public Result<double> LambdaDFromB10D(B10D b10d, double t2)
    {
        if (!Validate.B10D(b10d))
            return Result.FromError<double>(nameof(b10d));
        if (!Validate.T2(t2))
            return Result.FromError<double>(nameof(t2));
        
        return Result.FromValue(_calculator.LambdaDFromB10D(b10d, t2));
    }
    
    /// <summary>
    /// mtbf is validated before rdf. For example, a bad mtbf paired with a bad rdf yields an error
    /// named "mtbf".
    /// </summary>
    public Result<double> LambdaDFromMtbf(double mtbf, Percent rdf)
    {
        if (!Validate.Mtbf(mtbf))
            return Result.FromError<double>(nameof(mtbf));
        if (!Validate.RDF(rdf))
            return Result.FromError<double>(nameof(rdf));
        
        return Result.FromValue(_calculator.LambdaDFromMtbf(mtbf, rdf));
    }
    
    /// <summary>
    /// Here rdf is checked before mttf, the reverse of MttfdFromMttf. When both are invalid, this
    /// method reports "rdf" while MttfdFromMttf reports "mttf".
    /// </summary>
    public Result<double> LambdaDFromMttf(double mttf, Percent rdf)
    {
        if (!Validate.RDF(rdf))
            return Result.FromError<double>(nameof(rdf));
        if (!Validate.Mttf(mttf))
            return Result.FromError<double>(nameof(mttf));
        
        return Result.FromValue(_calculator.LambdaDFromMttf(mttf, rdf));
    }
    
    public Result<double> LambdaDFromMttfd(double mttfd)
    {
        if (!Validate.Mttfd(mttfd))
            return Result.FromError<double>(nameof(mttfd));
        
        return Result.FromValue(_calculator.LambdaDFromMttfd(mttfd));
    }
    
    /// <summary>
    /// Only dc is validated. architecture and wellTriedComponents go to the calculator as given.
    /// </summary>
    public Result<SafetyIntegrityLevel> MaxSilStructuralLimitation(ArchitectureIec architecture, Percent dc, bool wellTriedComponents)
    {
        if (!Validate.Dc(dc))
            return Result.FromError<SafetyIntegrityLevel>(nameof(dc));
        
        return Result.FromValue(_calculator.MaxSilStructuralLimitation(architecture, dc, wellTriedComponents));
    }

    
    /// <summary>
    /// nop is a Frequency checked by Validate.Nop, whereas the t2 parameters elsewhere are doubles
    /// checked by Validate.T2.
    /// </summary>
    public Result<double> MttfdFromB10D(B10D b10d, Frequency nop)
    {
        if (!Validate.B10D(b10d))
            return Result.FromError<double>(nameof(b10d));
        if (!Validate.Nop(nop))
            return Result.FromError<double>(nameof(nop));
        
        return Result.FromValue(_calculator.MttfdFromB10D(b10d, nop));
    }
    
    public Result<double> MttfdFromLambdaD(double lambdaD)
    {
        if (!Validate.LambdaD(lambdaD))
            return Result.FromError<double>(nameof(lambdaD));
        
        return Result.FromValue(_calculator.MttfdFromLambdaD(lambdaD));
    }
    
    public Result<double> MttfdFromMttf(double mttf, Percent rdf)
    {
        if (!Validate.Mttf(mttf))
            return Result.FromError<double>(nameof(mttf));
        if (!Validate.RDF(rdf))
            return Result.FromError<double>(nameof(rdf));
        
        return Result.FromValue(_calculator.MttfdFromMttf(mttf, rdf));
    }

    /// <summary>
    /// Rejects the Pfhd.None value as well as any Value at or below zero. For example, a Pfhd whose
    /// Value is 0 returns an error named "pfhd" before the calculator runs. Positive values pass
    /// with no upper limit here.
    /// </summary>
    public Result<double> MttfdFromPfhd(Pfhd pfhd)
    {
        if (pfhd == Pfhd.None || pfhd.Value <= 0)
            return Result.FromError<double>(nameof(pfhd));
        
        return Result.FromValue(_calculator.MttfdFromPfhd(pfhd));
    }

    public Result<double> MttfFromMtbf(double mtbf)
    {

        // The guard is written the other way round from the methods above: success is the branch
        // inside the if and the error is the fall-through. The outcome for valid and invalid input
        // is the same as in the other methods.
        if (Validate.Mtbf(mtbf))
        {
            return Result.FromValue(_calculator.MttfFromMtbf(mtbf));
        }
        return Result.FromError<double>(nameof(mtbf));
    }

    public Result<double> MttfdForChannel(double[] mttfds)
    {
        // This uses the same array Mttfd check as MttfdForChannelGroup. The two methods differ
        // only in which calculator method they call.
        if (Validate.Mttfd(mttfds))
        {
            return Result.FromValue(_calculator.MttfdForChannel(mttfds));
        }
        return Result.FromError<double>(nameof(mttfds));
    }

    public Result<double> MttfdForChannelGroup(double[] mttfds)
    {
        if (Validate.Mttfd(mttfds))
        {
            return Result.FromValue(_calculator.MttfdForChannelGroup(mttfds));
        }
        return Result.FromError<double>(nameof(mttfds));
    }

    /// <summary>
    /// Like every IEC overload below, this one checks t1 and validates beta with Validate.Ccf. The
    /// ISO overloads skip these checks and take CcfPoints instead. Here t2 is checked right after
    /// b10d and before dc.
    /// </summary>
    public Result<Pfhd> PfhdFromB10DIec(B10D b10d, double t2, ArchitectureIec architecture, Percent dc, double t1, Percent beta)
    {
        if (!Validate.B10D(b10d))
            return Result.FromError<Pfhd>(nameof(b10d));
        if (!Validate.T2(t2))
            return Result.FromError<Pfhd>(nameof(t2));
        if (!Validate.Dc(dc))
            return Result.FromError<Pfhd>(nameof(dc));
        if (!Validate.T1(t1))
            return Result.FromError<Pfhd>(nameof(t1));
        if (!Validate.Ccf(beta))
            return Result.FromError<Pfhd>(nameof(beta));
        
        return Result.FromValue(_calculator.PfhdFromB10DIec(b10d, t2, architecture, dc, t1, beta));
    }
    
    /// <summary>
    /// In this ISO variant, the demand frequency nop takes the place of t2 as the checked time
    /// input. ccfPoints, subsystem and testingChannelMttfd pass through unchecked.
    /// </summary>
    public Result<Pfhd> PfhdFromB10DIso(B10D b10d, ArchitectureIso architecture, Percent dc, Frequency nop,
        CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        if (!Validate.B10D(b10d))
            return Result.FromError<Pfhd>(nameof(b10d));
        if (!Validate.Dc(dc))
            return Result.FromError<Pfhd>(nameof(dc));
        if (!Validate.Nop(nop))
            return Result.FromError<Pfhd>(nameof(nop));
        
        return Result.FromValue(_calculator.PfhdFromB10DIso(b10d, architecture, dc, nop, ccfPoints, subsystem, testingChannelMttfd));
    }
    
    /// <summary>
    /// Six checks run in parameter order. architecture is skipped because it is passed to the
    /// calculator unchecked. For example, a valid b10 with an invalid t2 and an invalid beta
    /// reports "t2".
    /// </summary>
    public Result<Pfhd> PfhdFromB10Iec(double b10, Percent rdf, double t2, ArchitectureIec architecture, Percent dc, double t1, Percent beta)
    {
        if (!Validate.B10(b10))
            return Result.FromError<Pfhd>(nameof(b10));
        if (!Validate.RDF(rdf))
            return Result.FromError<Pfhd>(nameof(rdf));
        if (!Validate.T2(t2))
            return Result.FromError<Pfhd>(nameof(t2));
        if (!Validate.Dc(dc))
            return Result.FromError<Pfhd>(nameof(dc));
        if (!Validate.T1(t1))
            return Result.FromError<Pfhd>(nameof(t1));
        if (!Validate.Ccf(beta))
            return Result.FromError<Pfhd>(nameof(beta));
        
        return Result.FromValue(_calculator.PfhdFromB10Iec(b10, rdf, t2, architecture, dc, t1, beta));
    }
    
    
    /// <summary>
    /// This is the same ISO path as PfhdFromB10DIso, except that b10 and rdf are checked separately
    /// instead of as a B10D.
    /// </summary>
    public Result<Pfhd> PfhdFromB10Iso(double b10, Percent rdf, ArchitectureIso architecture, Percent dc, Frequency nop, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        if (!Validate.B10(b10))
            return Result.FromError<Pfhd>(nameof(b10));
        if (!Validate.RDF(rdf))
            return Result.FromError<Pfhd>(nameof(rdf));
        if (!Validate.Dc(dc))
            return Result.FromError<Pfhd>(nameof(dc));
        if (!Validate.Nop(nop))
            return Result.FromError<Pfhd>(nameof(nop));

        return Result.FromValue(_calculator.PfhdFromB10Iso(b10, rdf, architecture, dc, nop, ccfPoints, subsystem, testingChannelMttfd));
    }

    /// <summary>
    /// In this IEC overload t1 is checked before t2. In PfhdFromB10Iec, t2 comes before dc and t1.
    /// </summary>
    public Result<Pfhd> PfhdFromLambdaDIec(double lambdaD, ArchitectureIec architecture, Percent dc, double t1, double t2, Percent beta)
    {
        if (!Validate.LambdaD(lambdaD))
            return Result.FromError<Pfhd>(nameof(lambdaD));
        if (!Validate.Dc(dc))
            return Result.FromError<Pfhd>(nameof(dc));
        if (!Validate.T1(t1))
            return Result.FromError<Pfhd>(nameof(t1));
        if (!Validate.T2(t2))
            return Result.FromError<Pfhd>(nameof(t2));
        if (!Validate.Ccf(beta))
            return Result.FromError<Pfhd>(nameof(beta));
        
        return Result.FromValue(_calculator.PfhdFromLambdaDIec(lambdaD, architecture, dc, t1, t2, beta));
    }
    
    /// <summary>
    /// Only lambdaD and dc are checked. The ISO-specific arguments are forwarded as given.
    /// </summary>
    public Result<Pfhd> PfhdFromLambdaDIso(double lambdaD, ArchitectureIso architecture, Percent dc, CcfPoints ccfPoints,
        SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        if (!Validate.LambdaD(lambdaD))
            return Result.FromError<Pfhd>(nameof(lambdaD));
        if (!Validate.Dc(dc))
            return Result.FromError<Pfhd>(nameof(dc));
        
        return Result.FromValue(_calculator.PfhdFromLambdaDIso(lambdaD, architecture, dc, ccfPoints, subsystem, testingChannelMttfd));
    }

    /// <summary>
    /// This IEC path starts from mtbf. mtbf and rdf are checked first, then the common IEC set: dc,
    /// t1, t2 and beta.
    /// </summary>
    public Result<Pfhd> PfhdFromMtbfIec(double mtbf, Percent rdf, ArchitectureIec architecture, Percent dc, double t1, double t2, Percent beta)
    {
        if (!Validate.Mtbf(mtbf))
            return Result.FromError<Pfhd>(nameof(mtbf));
        if (!Validate.RDF(rdf))
            return Result.FromError<Pfhd>(nameof(rdf));
        if (!Validate.Dc(dc))
            return Result.FromError<Pfhd>(nameof(dc));
        if (!Validate.T1(t1))
            return Result.FromError<Pfhd>(nameof(t1));
        if (!Validate.T2(t2))
            return Result.FromError<Pfhd>(nameof(t2));
        if (!Validate.Ccf(beta))
            return Result.FromError<Pfhd>(nameof(beta));
        
        return Result.FromValue(_calculator.PfhdFromMtbfIec(mtbf, rdf, architecture, dc, t1, t2, beta));
    }
    
    /// <summary>
    /// This ISO counterpart of PfhdFromMtbfIec drops the t1, t2 and beta checks.
    /// </summary>
    public Result<Pfhd> PfhdFromMtbfIso(double mtbf, Percent rdf, ArchitectureIso architecture, Percent dc,
        CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        if (!Validate.Mtbf(mtbf))
            return Result.FromError<Pfhd>(nameof(mtbf));
        if (!Validate.RDF(rdf))
            return Result.FromError<Pfhd>(nameof(rdf));
        if (!Validate.Dc(dc))
            return Result.FromError<Pfhd>(nameof(dc));

        return Result.FromValue(_calculator.PfhdFromMtbfIso(mtbf, rdf, architecture, dc, ccfPoints, subsystem, testingChannelMttfd));
    }
    
    /// <summary>
    /// With mttfd as the input there is no rdf to validate, so the checks begin with mttfd and
    /// continue with the IEC set.
    /// </summary>
    public Result<Pfhd> PfhdFromMttfdIec(double mttfd, ArchitectureIec architecture, Percent dc, double t1, double t2, Percent beta)
    {
        if (!Validate.Mttfd(mttfd))
            return Result.FromError<Pfhd>(nameof(mttfd));
        if (!Validate.Dc(dc))
            return Result.FromError<Pfhd>(nameof(dc));
        if (!Validate.T1(t1))
            return Result.FromError<Pfhd>(nameof(t1));
        if (!Validate.T2(t2))
            return Result.FromError<Pfhd>(nameof(t2));
        if (!Validate.Ccf(beta))
            return Result.FromError<Pfhd>(nameof(beta));
        
        return Result.FromValue(_calculator.PfhdFromMttfdIec(mttfd, architecture, dc, t1, t2, beta));
    }

    /// <summary>
    /// This mirrors PfhdFromMtbfIec with mttf in place of mtbf. It uses the same check order.
    /// </summary>
    public Result<Pfhd> PfhdFromMttfIec(double mttf, Percent rdf, ArchitectureIec architecture, Percent dc, double t1, double t2, Percent beta)
    {
        if (!Validate.Mttf(mttf))
            return Result.FromError<Pfhd>(nameof(mttf));
        if (!Validate.RDF(rdf))
            return Result.FromError<Pfhd>(nameof(rdf));
        if (!Validate.Dc(dc))
            return Result.FromError<Pfhd>(nameof(dc));
        if (!Validate.T1(t1))
            return Result.FromError<Pfhd>(nameof(t1));
        if (!Validate.T2(t2))
            return Result.FromError<Pfhd>(nameof(t2));
        if (!Validate.Ccf(beta))
            return Result.FromError<Pfhd>(nameof(beta));
        
        return Result.FromValue(_calculator.PfhdFromMttfIec(mttf, rdf, architecture, dc, t1, t2, beta));
    }

    public Result<Pfhd> PfhdFromMttfIso(double mttf, Percent rdf, ArchitectureIso architecture, Percent dc,
        CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        if (!Validate.Mttf(mttf))
            return Result.FromError<Pfhd>(nameof(mttf));
        if (!Validate.RDF(rdf))
            return Result.FromError<Pfhd>(nameof(rdf));
        if (!Validate.Dc(dc))
            return Result.FromError<Pfhd>(nameof(dc));

        return Result.FromValue(_calculator.PfhdFromMttfIso(mttf, rdf, architecture, dc, ccfPoints, subsystem, testingChannelMttfd));
    }
    
    /// <summary>
    /// This overload takes mttfd first. The one near the top of the class takes the category first,
    /// and both apply the same dc and mttfd checks.
    /// </summary>
    public Result<Pfhd> PfhdFromMttfdIso(double mttfd, ArchitectureIso architecture, Percent dc, CcfPoints ccfPoints,
        SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd)
    {
        if (!Validate.Mttfd(mttfd))
            return Result.FromError<Pfhd>(nameof(mttfd));
        if (!Validate.Dc(dc))
            return Result.FromError<Pfhd>(nameof(dc));

        return Result.FromValue(_calculator.PfhdFromMttfdIso(mttfd, architecture, dc, ccfPoints, subsystem, testingChannelMttfd));
    }
    
    public Result<Pfhd> PfhdFromPfhds(Pfhd[] pfhds)
    {
        // Only a null array is rejected. An empty array, and any element including Pfhd.None, goes
        // to the calculator unchecked.
        if (pfhds == null)
            return Result.FromError<Pfhd>(nameof(pfhds));
        
        return Result.FromValue(_calculator.PfhdFromPfhds(pfhds));
    }

    /// <summary>
    /// The total rate and the safe rate arrays are also judged by the LambdaD rule, so all three
    /// arrays share one rule. architecture is not checked, and the result is an int.
    /// </summary>
    public Result<int> Sff(double[] lambda, double[] lambdaDD, double[] lambdaS, ArchitectureIec architecture)
    {
        if (!Validate.LambdaD(lambda))
            return Result.FromError<int>(nameof(lambda));
        if (!Validate.LambdaD(lambdaDD))
            return Result.FromError<int>(nameof(lambdaDD));
        if (!Validate.LambdaD(lambdaS))
            return Result.FromError<int>(nameof(lambdaS));
        
        return Result.FromValue(_calculator.Sff(lambda, lambdaDD, lambdaS, architecture));
    }

    /// <summary>
    /// This scalar form of Sff applies the same three LambdaD checks to single values.
    /// </summary>
    public Result<int> Sff(double lambda, double lambdaDD, double lambdaS, ArchitectureIec architecture)
    {
        if (!Validate.LambdaD(lambda))
            return Result.FromError<int>(nameof(lambda));
        if (!Validate.LambdaD(lambdaDD))
            return Result.FromError<int>(nameof(lambdaDD));
        if (!Validate.LambdaD(lambdaS))
            return Result.FromError<int>(nameof(lambdaS));
        
        return Result.FromValue(_calculator.Sff(lambda, lambdaDD, lambdaS, architecture));
    }

    /// <summary>
    /// lambdaDs and dcs are validated independently. After them come the usual IEC checks on t1, t2
    /// and beta, and only then is the sum computed.
    /// </summary>
    public Result<double> SumLambdaDes(double[] lambdaDs, Percent[] dcs, double t1, double t2,
        Percent beta, ArchitectureIec architecture)
    {
        if (!Validate.LambdaD(lambdaDs))
            return Result.FromError<double>(nameof(lambdaDs));
        if (!Validate.Dc(dcs))
            return Result.FromError<double>(nameof(dcs));
        if (!Validate.T1(t1))
            return Result.FromError<double>(nameof(t1));
        if (!Validate.T2(t2))
            return Result.FromError<double>(nameof(t2));
        if (!Validate.Ccf(beta))
            return Result.FromError<double>(nameof(beta));
        
        return Result.FromValue(_calculator.SumLambdaDes(lambdaDs, dcs, t1, t2, beta, architecture));
    }

    /// <summary>
    /// Only null is rejected. The individual t1 values are not run through Validate.T1 here.
    /// </summary>
    public Result<double> T1FromT1s(double[] t1s)
    {
        if (t1s == null)
            return Result.FromError<double>(nameof(t1s));
        
        return Result.FromValue(_calculator.T1FromT1s(t1s));
    }

    /// <summary>
    /// This method is neither validated nor wrapped in a Result. It returns the frequency converted
    /// with PerHour directly.
    /// </summary>
    public double T2(Frequency frequency)
    {
        return frequency.PerHour();
    }

    public Result<double> WearRelatedServiceLifeFromB10d(B10D b10d, Frequency t2)
    {
        if (!Validate.B10D(b10d))
            return Result.FromError<double>(nameof(b10d));
        // The T2 rule is applied to t2 converted with PerYear, while the calculator receives the
        // Frequency itself. The T2 method above converts with PerHour instead.
        if (!Validate.T2(t2.PerYear()))
            return Result.FromError<double>(nameof(t2));

        return Result.FromValue(_calculator.WearRelatedServiceLifeFromB10d(b10d, t2));
    }
    
    /// <summary>
    /// The IEC form of the coverage takes only the dcs array, so a single check is enough.
    /// </summary>
    public Result<Percent> DcFromDcsIec(Percent[] dcs)
    {
        if (!Validate.Dc(dcs))
            return Result.FromError<Percent>(nameof(dcs));
        
        return Result.FromValue(_calculator.DcFromDcsIec(dcs));
    }
    
    /// <summary>
    /// In this ISO form mttfds is checked before dcs, the reverse of DcAvgFromDcs. The name
    /// reported differs when both arrays are invalid.
    /// </summary>
    public Result<Percent> DcFromDcsIso(Percent[] dcs, double[] mttfds)
    {
        if (!Validate.Mttfd(mttfds))
            return Result.FromError<Percent>(nameof(mttfds));
        if (!Validate.Dc(dcs))
            return Result.FromError<Percent>(nameof(dcs));
        
        return Result.FromValue(_calculator.DcFromDcsIso(dcs, mttfds));
    }

    /// <summary>
    /// Unlike the scalar PfhdFromLambdaDIec, this array overload runs no checks and always returns
    /// a value result. FromError is never produced here.
    /// </summary>
    public Result<Pfhd> PfhdFromLambdaDIec(double[] lambdaDs, ArchitectureIec architecture, Percent[] dcs, double t1,
        double t2, Percent beta)
    {
        return Result.FromValue(
            _calculator.PfhdFromLambdaDIec(lambdaDs, architecture, dcs, t1, t2, beta));
    }

    /// <summary>
    /// The level methods from here on take their inputs as given and always wrap the calculator's
    /// answer with FromValue.
    /// </summary>
    public Result<PerformanceLevel> GetPerformanceLevel(Pfhd pfhd)
    {
        return Result.FromValue(_calculator.GetPerformanceLevel(pfhd));
    }

    /// <summary>
    /// safeState may be null and is forwarded unchanged.
    /// </summary>
    public Result<PerformanceLevel> GetPerformanceLevel(Pfhd pfhd, SafeState? safeState)
    {
        return Result.FromValue(_calculator.GetPerformanceLevel(pfhd, safeState));
    }

    /// <summary>
    /// This returns the calculator's double directly, without a Result wrapper.
    /// </summary>
    public double GetPerformanceLevelProgress(Pfhd pfhd)
    {
        return _calculator.GetPerformanceLevelProgress(pfhd);
    }

    public Result<SafetyIntegrityLevel> GetSafetyIntegrityLevel(Pfhd pfhd)
    {
        return Result.FromValue(_calculator.GetSafetyIntegrityLevel(pfhd));
    }

    /// <summary>
    /// silCl is forwarded together with the pfhd, and neither is checked here.
    /// </summary>
    public Result<SafetyIntegrityLevel> GetSafetyIntegrityLevel(Pfhd pfhd, SafetyIntegrityLevel silCl)
    {
        return Result.FromValue(_calculator.GetSafetyIntegrityLevel(pfhd, silCl));
    }

    /// <summary>
    /// Unlike MaxSilStructuralLimitation, dc is not passed through Validate.Dc here. The nullable
    /// architecturalConstraints reaches the calculator as given.
    /// </summary>
    public Result<SafetyIntegrityLevel> GetSafetyIntegrityLevel(ArchitecturalConstraints? architecturalConstraints, Percent dc, bool wellTriedComponents,
        ArchitectureIec architecture)
    {
        return Result.FromValue(_calculator.GetSafetyIntegrityLevel(architecturalConstraints, dc, wellTriedComponents, architecture));
    }

    public double GetSafetyIntegrityLevelProgress(Pfhd pfhd)
    {
        // Like GetPerformanceLevelProgress, this passes the calculator's double through unchanged.
        return _calculator.GetSafetyIntegrityLevelProgress(pfhd);
    }
}
