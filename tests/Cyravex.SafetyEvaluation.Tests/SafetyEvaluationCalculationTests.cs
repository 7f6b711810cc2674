/*
 * Exercises four parts of the safety evaluation. AutoChangesViolationUpdater turns recorded part
 * removals into one warning per part and drops a part's records when its warning is deleted. A
 * two-channel group takes IEC 62061 values from its subgroups and survives
 * DuplicateFunctionVisitor intact. ResultFormatter formats numbers, and the built-in library looks
 * up part numbers. Models are built in memory; Moq supplies the status service, the graph and a
 * culture that is always invariant.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using Moq;
using Xunit;

namespace Cyravex.SafetyEvaluation.Tests;

/// <summary>
/// Safety evaluation: deleting one warning about automatically removed parts, a two-channel group under IEC 62061
/// and the duplicate of its function, the formatting of results, and the built-in library's part-number lookup.
/// </summary>
public class SafetyEvaluationCalculationTests
{
    /// <summary>
    /// GetCurrentCulture always returns the invariant culture, so the expected strings use '.' as
    /// the decimal separator on any machine.
    /// </summary>
    private static readonly ICultureProvider Culture = Mock.Of<ICultureProvider>(c => c.GetCurrentCulture() == CultureInfo.InvariantCulture);

    [Fact]
    public void DeletingOneAutoRemovalWarningClearsItsPartAndKeepsTheOtherWarningsWhole()
    {
        var root = new Root { Id = Guid.NewGuid() };
        var area = new Area { Id = Guid.NewGuid(), Name = "Area", Standard = SafetyStandard.Iso138491 };
        var first = new Function { Id = Guid.NewGuid(), Name = "F1" };
        var second = new Function { Id = Guid.NewGuid(), Name = "F2" };
        area.Functions.AddRange([first, second]);
        root.Areas.Add(area);

        // Holds each result the updater reports, keyed by id; a later report under the same id
        // replaces the earlier one.
        var results = new Dictionary<Guid, CalculationResult>();
        var status = new Mock<IStatusCalculationService>();
        status.Setup(s => s.UpdateResult(It.IsAny<string>(), It.IsAny<ProgramModule>(), It.IsAny<Guid>(), It.IsAny<CalculationResult>()))
            .Callback<string, ProgramModule, Guid, CalculationResult>((_, _, id, result) => results[id] = result);
        var updater = new AutoChangesViolationUpdater(status.Object, Mock.Of<IPluginSaver>());
        // The root and a plain Moq plugin module are both registered before any change is
        // reported.
        updater.Register(root);
        updater.Register(new Mock<PluginModule>().Object);

        // Two removed parts, each listed under both functions: one warning per part.
        updater.Report([Change("A", "Sensor", first), Change("A", "Sensor", second), Change("B", "Relay", first), Change("B", "Relay", second)]);
        updater.Update();
        // Two distinct ids, A and B, give two warnings although four changes were reported.
        var warnings = results.Values.OfType<AutoRemovedGroupResult>().ToList();
        Assert.Equal(2, warnings.Count);

        // The warning is picked by its first name parameter, the article name Sensor.
        warnings.Single(w => Equals(w.NameFormatStringParameters[0], "Sensor")).Delete();

        // Deleting it removes both A records from the root and keeps both B records, one for each
        // function.
        Assert.Equal(["B", "B"], root.AutoRemoveChanges.Select(c => c.Id));
        // Clearing the dictionary ensures the remaining warning must come from the second Update
        // alone.
        results.Clear();
        updater.Update();
        var relay = Assert.IsType<AutoRemovedGroupResult>(Assert.Single(results.Values));
        // The third description parameter lists the functions as "- name" lines joined by \n, F1
        // before F2.
        Assert.Equal("- F1\n- F2", relay.DescriptionFormatStringParameters[2]);
    }

    [Fact]
    public void TwoChannelGroupIsCalculatedUnderIecAndKeptWholeWhenItsFunctionIsDuplicated()
    {
        var graph = new Mock<IReadOnlyGraph>();
        var root = new Root { Id = Guid.NewGuid() };
        var area = new Area { Id = Guid.NewGuid(), Name = "Area", Standard = SafetyStandard.Iec62061 };
        var function = new Function { Id = Guid.NewGuid(), Name = "Stop", FunctionType = "Emergency stop" };
        // DC 60 for both channels and CCF factor Five are set on the two-channel group itself.
        var twoChannel = new TwoChannelGroup
        {
            Id = Guid.NewGuid(), Name = "Contactors", SubsystemType = SubsystemType.Reaction, Dc1 = 60, Dc2 = 60, CcfFactors = CcfFactors.Five,
        };
        foreach (var channel in new[] { twoChannel.TopChannel, twoChannel.BottomChannel })
        {
            // A contactor (λD 2e-7/h, DC 60 %, T1 20 years), its channel tested once an hour as the dialog sets it.
            var values = new SafetyValues
            {
                Norm = SafetyStandard.Iec62061, Subsystem = SubsystemType.Reaction, Calculation = CalculationFaultrate.LambdaD,
                ArchitectureIec = ArchitectureIec.OneChannel, LambdaD = 2e-7, Dc = 60, T1 = 20, ArchitecturalConstraints = ArchitecturalConstraints.No,
            };
            // Derives the subgroup's result values from λD, DC and T1 before the subgroup is
            // attached to a channel.
            new ResultCalculator(values, Culture).CalculateResultValues();
            // Each subgroup gets its own article id, and the graph mock returns an article for
            // exactly that id.
            var articleId = Guid.NewGuid().ToString();
            graph.Setup(g => g.GetArticle(articleId)).Returns(Mock.Of<IReadOnlyArticle>(a => a.Id == articleId));
            channel.AddToGroups(new Group
            {
                Id = Guid.NewGuid(), Name = "Contactor", SubsystemType = SubsystemType.Reaction, ArticleId = articleId, IsChild = true,
                SafetyValuesForJsonSerialization = values,
            });
            channel.T2 = 1;
            channel.T2Frequency = FrequencyTimeSpan.Hour;
        }

        function.ReactionGroups.Add(twoChannel);
        area.Functions.Add(function);
        root.Areas.Add(area);
        // SetContext gives the model a SafetyValuesService over an empty library and the mocked
        // graph.
        root.SetContext(new SafetyValuesService(new VdmaCollection(new Vdma([], new VdmaTextTranslations(), new VdmaInfo())), graph.Object));

        // A channel takes its groups' norm and PFHd, and so the group gets its IEC figures.
        var top = Assert.IsType<SafetyValues>(twoChannel.TopChannel.GetSafetyValues());
        var group = Assert.IsType<SafetyValues>(twoChannel.TopChannel.Groups[0]!.GetSafetyValues());
        Assert.Equal(SafetyStandard.Iec62061, top.Norm);
        Assert.Equal(group.Pfhd, top.Pfhd);
        var groupValues = Assert.IsType<SafetyValues>(twoChannel.GetSafetyValues());
        Assert.Equal(SafetyStandard.Iec62061, groupValues.Norm);
        // Only the sign of the group's PFHd is checked here, not its value.
        Assert.True(groupValues.Pfhd.Value > 0);

        // The visitor copies the function into the same area, where the copy becomes Functions[1].
        root.Accept(new DuplicateFunctionVisitor(area, function));

        var copy = area.Functions[1];
        Assert.Equal("Emergency stop", copy.FunctionType);
        var copiedChannel = Assert.IsType<TwoChannelGroup>(Assert.Single(copy.ReactionGroups)).TopChannel;
        // The copy keeps the channel's test interval of once per hour.
        Assert.Equal(1, copiedChannel.T2);
        Assert.Equal(FrequencyTimeSpan.Hour, copiedChannel.T2Frequency);
    }

    [Fact]
    public void ResultsAreCutToTheirDigitsAndNegativeOnesAreFormatted()
    {
        var formatter = new ResultFormatter(Culture);

        // Duration cuts to two digits rather than rounding, so 12.349 becomes 12.34, not 12.35.
        Assert.Equal("0.29", formatter.Duration(0.29, 2));
        Assert.Equal("12.34", formatter.Duration(12.349, 2));
        // A negative result comes out in exponential form with two decimals and a two-digit
        // exponent, e.g. -2.5e-8 as -2.50E-08.
        Assert.Equal("-2.50E-08", formatter.FormatResult(-2.5e-8));
    }

    [Fact]
    public void BuiltInUseCaseIsFoundForAPartNumberWrittenWithSpaces()
    {
        // The stored part number has x where the queried one has 1; a query that differs in its
        // last digit must not match.
        var useCase = new UseCase { PartNumber = "3SK1 111-xAB30", IsDetection = true, DeviceType1Parameters = new DeviceType1Parameters() };
        IVdmaCollection collection = new VdmaCollection(new SiemensVdma([useCase], new VdmaTextTranslations(), new VdmaInfo()));

        Assert.True(collection.HasUseCaseFor("3SK1 111-1AB30"));
        Assert.False(collection.HasUseCaseFor("3SK1 111-1AB31"));
    }

    /// <summary>
    /// Every change has order number 3SK1 and Detection as its subsystem type, written as the enum
    /// name; only id, name and function vary.
    /// </summary>
    private static AutoRemoveChange Change(string id, string name, Function function) =>
        new() { Id = id, ArticleName = name, OrderNumber = "3SK1", SubsystemType = nameof(SubsystemType.Detection), FunctionId = function.Id };
}
