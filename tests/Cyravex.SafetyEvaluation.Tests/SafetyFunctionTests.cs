using System;
using System.Globalization;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Moq;
using Xunit;

namespace Cyravex.SafetyEvaluation.Tests;

/// <summary>
/// A safety function of two subsystems: each component's values are calculated by the kernel as the
/// safety-values dialog has it calculated (ResultCalculator), stored on its group, and the function
/// evaluates to its SIL (IEC 62061) or PL (ISO 13849-1) through SafetyValuesService and the model.
/// The host's project graph is a stand-in holding the two articles.
/// </summary>
public class SafetyFunctionTests
{
    private static readonly ICultureProvider Culture = Mock.Of<ICultureProvider>(c => c.GetCurrentCulture() == CultureInfo.InvariantCulture);

    [Fact]
    public void FunctionWithTwoSubsystemsIsEvaluatedToItsSilAndPl()
    {
        // IEC 62061: a sensor (one channel, λD 1e-7/h, DC 90 %) and a two-channel actuator (λD 2e-7/h, DC 60 %,
        // β 5 %, T1 20 years, tested once a day).
        var sensor = Calculate(new SafetyValues
        {
            Norm = SafetyStandard.Iec62061, Subsystem = SubsystemType.Detection, Calculation = CalculationFaultrate.LambdaD,
            ArchitectureIec = ArchitectureIec.OneChannel, LambdaD = 1e-7, Dc = 90, T1 = 20,
            ArchitecturalConstraints = ArchitecturalConstraints.No,
        });
        var actuator = Calculate(new SafetyValues
        {
            Norm = SafetyStandard.Iec62061, Subsystem = SubsystemType.Reaction, Calculation = CalculationFaultrate.LambdaD,
            ArchitectureIec = ArchitectureIec.TwoChannel, LambdaD = 2e-7, Dc = 60, T1 = 20, T2 = 1, T2Frequency = FrequencyTimeSpan.Day,
            CcfFactor = CcfFactors.Five, ArchitecturalConstraints = ArchitecturalConstraints.No,
        });

        Assert.Equal(1e-8, sensor.Pfhd.Value, 12);
        Assert.Equal(SafetyIntegrityLevel.Sil2, sensor.Sil); // PFHd allows SIL 3, one channel with DC 90 % only SIL 2
        var lambdaDay = 1.0 / 24;
        var expectedActuator = 0.95 * 0.95 * 2e-7 * 2e-7 * (0.6 * lambdaDay + 0.4 * 20 * 8760) + 0.05 * 2e-7;
        Assert.Equal(expectedActuator, actuator.Pfhd.Value, 14);
        Assert.Equal(SafetyIntegrityLevel.Sil2, actuator.Sil);

        var iec = Evaluate(SafetyStandard.Iec62061, sensor, actuator, f => f.RequiredSafetyIntegrityLevel = SafetyIntegrityLevel.Sil3);
        Assert.Equal(1e-8 + expectedActuator, iec.Pfhd.Value, 14);
        Assert.Equal(SafetyIntegrityLevel.Sil2, iec.SafetyIntegrityLevel); // the sum is SIL 3, the subsystems limit it to SIL 2
        Assert.True(iec.HasViolations); // SIL 3 required

        // ISO 13849-1: a category 3 logic (MTTFd 100 years, DC 95 %) and a category 3 output (MTTFd 30 years),
        // both with at least 65 CCF points: PFHd from the standard's table.
        var logic = Calculate(new SafetyValues
        {
            Norm = SafetyStandard.Iso138491, Subsystem = SubsystemType.Evaluation, Calculation = CalculationFaultrate.Mttfd,
            ArchitectureIso = ArchitectureIso.Cat3, Mttfd = 100, Dc = 95, CcfPoints = CcfPoints.GreaterOrEqual65,
        });
        var output = Calculate(new SafetyValues
        {
            Norm = SafetyStandard.Iso138491, Subsystem = SubsystemType.Reaction, Calculation = CalculationFaultrate.Mttfd,
            ArchitectureIso = ArchitectureIso.Cat3, Mttfd = 30, Dc = 95, CcfPoints = CcfPoints.GreaterOrEqual65,
        });
        Assert.Equal(new Pfhd(4.29e-8), logic.Pfhd);
        Assert.Equal(PerformanceLevel.PlE, logic.Pl);
        Assert.Equal(new Pfhd(2.65e-7), output.Pfhd);
        Assert.Equal(PerformanceLevel.PlD, output.Pl);

        var iso = Evaluate(SafetyStandard.Iso138491, logic, output, f => f.RequiredPerformanceLevel = PerformanceLevel.PlD);
        Assert.Equal(4.29e-8 + 2.65e-7, iso.Pfhd.Value, 14);
        Assert.Equal(PerformanceLevel.PlD, iso.PerformanceLevel);
        Assert.False(iso.HasViolations); // PL d required
    }

    [Fact]
    public void LevelsAreLimitedByArchitectureAndMissingInputsGiveNoResult()
    {
        // Architectural constraints: an emergency stop (contacts with positive drive) caps SIL 3 hardware at SIL 2.
        var twoChannel = new SafetyValues
        {
            Norm = SafetyStandard.Iec62061, Subsystem = SubsystemType.Detection, Calculation = CalculationFaultrate.LambdaD,
            ArchitectureIec = ArchitectureIec.TwoChannel, LambdaD = 1e-8, Dc = 99, T1 = 20, T2 = 1, T2Frequency = FrequencyTimeSpan.Hour,
            CcfFactor = CcfFactors.One, ArchitecturalConstraints = ArchitecturalConstraints.Yes,
        };
        Assert.Equal(SafetyIntegrityLevel.Sil3, Calculate(twoChannel).Sil);
        Assert.Equal(SafetyIntegrityLevel.Sil3, twoChannel.GetSilCl());
        twoChannel.ArchitecturalConstraints = ArchitecturalConstraints.EmergencyStop;
        Assert.Equal(SafetyIntegrityLevel.Sil2, Calculate(twoChannel).Sil);
        Assert.Equal(SafetyIntegrityLevel.Sil2, twoChannel.GetSilCl());

        // Without a CCF factor two channels have no PFHd, and so no SIL.
        twoChannel.CcfFactor = CcfFactors.None;
        var noCcf = Calculate(twoChannel);
        Assert.Equal(Pfhd.None, noCcf.Pfhd);
        Assert.Equal(SafetyIntegrityLevel.None, noCcf.Sil);

        // ISO: a category 3 input below 65 CCF points is not calculated.
        var fewCcfPoints = Calculate(new SafetyValues
        {
            Norm = SafetyStandard.Iso138491, Subsystem = SubsystemType.Detection, Calculation = CalculationFaultrate.Mttfd,
            ArchitectureIso = ArchitectureIso.Cat3, Mttfd = 30, Dc = 95, CcfPoints = CcfPoints.Smaller65,
        });
        Assert.Equal(Pfhd.None, fewCcfPoints.Pfhd);
        Assert.Equal(PerformanceLevel.None, fewCcfPoints.Pl);

        // The kernel's input checks name the first invalid input and calculate nothing.
        var kernel = new CalculationKernel();
        var negative = kernel.PfhdFromLambdaDIec(-1e-7, ArchitectureIec.OneChannel, Percent.FromNumber(90L), 20, 1, Percent.FromFactor(0.05));
        Assert.False(negative.Success);
        var overHundred = kernel.PfhdFromLambdaDIec(1e-7, ArchitectureIec.OneChannel, Percent.FromNumber(120L), 20, 1, Percent.FromFactor(0.05));
        Assert.False(overHundred.Success);
        Assert.False(kernel.MttfdFromPfhd(Pfhd.None).Success);
        Assert.Equal(1 / (1e-6 * 8760), kernel.MttfdFromPfhd(new Pfhd(1e-6)).Value, 6);
    }

    private static SafetyValues Calculate(SafetyValues values)
    {
        new ResultCalculator(values, Culture).CalculateResultValues();
        return values;
    }

    /// <summary>
    /// The function in an area of the given standard, one group per subsystem (on an article of the graph, with the
    /// values as the plug-in keeps them on the group), joined to SafetyValuesService as the explorer joins them.
    /// </summary>
    private static Function Evaluate(SafetyStandard standard, SafetyValues first, SafetyValues second, Action<Function> require)
    {
        var graph = new Mock<IReadOnlyGraph>();
        var root = new Root { Id = Guid.NewGuid() };
        var area = new Area { Id = Guid.NewGuid(), Name = "Area", Standard = standard };
        var function = new Function { Id = Guid.NewGuid(), Name = "Stop" };
        require(function);
        foreach (var values in new[] { first, second })
        {
            var articleId = Guid.NewGuid().ToString();
            graph.Setup(g => g.GetArticle(articleId)).Returns(Mock.Of<IReadOnlyArticle>(a => a.Id == articleId));
            var group = new Group
            {
                Id = Guid.NewGuid(), Name = values.Subsystem.ToString(), SubsystemType = values.Subsystem, ArticleId = articleId,
                SafetyValuesForJsonSerialization = values,
            };
            (values.Subsystem switch
            {
                SubsystemType.Detection => function.DetectionGroups,
                SubsystemType.Evaluation => function.EvaluationGroups,
                _ => function.ReactionGroups,
            }).Add(group);
        }

        area.Functions.Add(function);
        root.Areas.Add(area);
        var builtIn = new Vdma([], new VdmaTextTranslations(), new VdmaInfo());
        root.SetContext(new SafetyValuesService(new VdmaCollection(builtIn), graph.Object));
        return function;
    }
}
