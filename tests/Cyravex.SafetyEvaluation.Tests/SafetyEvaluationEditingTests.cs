using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.Visitors;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Moq;
using Xunit;

namespace Cyravex.SafetyEvaluation.Tests;

/// <summary>
/// The evaluation's editing steps: a SAFEXPERT import of a new area that takes over a function of another area, the
/// delete of a group while another group of the same device has no use case yet, and a changed test interval in the
/// two-channel safety-values dialog.
/// </summary>
public class SafetyEvaluationEditingTests
{
    private static readonly ICultureProvider Culture = Mock.Of<ICultureProvider>(c => c.GetCurrentCulture() == CultureInfo.InvariantCulture);

    [Fact]
    public async Task AnImportedNewAreaTakesOverTheLocalFunctionWithItsId()
    {
        var local = new Root { Id = Guid.NewGuid() };
        var press = new Area { Id = Guid.NewGuid(), Name = "Press" };
        var stop = new Function { Id = Guid.NewGuid(), Name = "Stop" };
        press.Functions.Add(stop);
        local.Areas.Add(press);

        // The SAFEXPERT file moves the function (same Id, new name) into an area the project does not have yet.
        var imported = new Root { Id = local.Id, FileId = Guid.NewGuid() };
        var cell = new Area { Id = Guid.NewGuid(), Name = "Cell", Standard = SafetyStandard.Iec62061 };
        var moved = new Function { Id = stop.Id, Name = "Emergency stop", RequiredSafetyIntegrityLevel = SafetyIntegrityLevel.Sil2 };
        // Import.FromJson joins each function to the imported root.
        moved.SetContext(imported, null);
        cell.Functions.Add(moved);
        imported.Areas.Add(cell);

        var explorer = new Mock<ISafetyEvaluationExplorer>();
        explorer.SetupGet(e => e.Root).Returns(local);
        var dialog = new SafexpertImportDialogViewModel(explorer.Object, Mock.Of<IPluginPopupService>(),
            new Mock<ITranslatorFactory> { DefaultValue = DefaultValue.Mock }.Object, imported) { IsDisclaimerAccepted = true };

        // The dialog's import button (awaited, so that a failure of the import reaches the test).
        await ((DelegateCommand)dialog.ImportCommand).Execute();

        Assert.True(dialog.Result);
        Assert.Equal(new[] { "Press", "Cell" }, local.Areas.Select(a => a.Name));
        Assert.Empty(press.Functions);
        Assert.Same(stop, Assert.Single(local.Areas[1].Functions));
        Assert.Equal("Emergency stop", stop.Name);
        Assert.Equal(SafetyIntegrityLevel.Sil2, stop.RequiredSafetyIntegrityLevel);
    }

    [Fact]
    public void AGroupIsDeletedWhileAnotherGroupOfItsDeviceHasNoUseCase()
    {
        var useCase = new UseCase { Identifier = "contactor", DeviceType1Parameters = new DeviceType1Parameters() };
        var removed = new Group { Id = Guid.NewGuid(), Name = "K1", ArticleId = "a1", SubsystemType = SubsystemType.Reaction, UseCase = useCase };
        var first = new Function { Id = Guid.NewGuid(), Name = "Stop" };
        first.ReactionGroups.Add(removed);
        // The same device in another function: once still without a use case, once with the same one.
        var second = new Function { Id = Guid.NewGuid(), Name = "Guard" };
        second.DetectionGroups.Add(new Group { Id = Guid.NewGuid(), Name = "K1", ArticleId = "a1", SubsystemType = SubsystemType.Detection });
        second.ReactionGroups.Add(new Group { Id = Guid.NewGuid(), Name = "K1", ArticleId = "a1", SubsystemType = SubsystemType.Reaction, UseCase = useCase });
        var area = new Area { Id = Guid.NewGuid(), Name = "Press" };
        area.Functions.Add(first);
        area.Functions.Add(second);
        var root = new Root { Id = Guid.NewGuid() };
        root.Areas.Add(area);

        var explorer = new Mock<ISafetyEvaluationExplorer>();
        explorer.SetupGet(e => e.Root).Returns(root);
        var graph = new Mock<IReadOnlyGraph>();
        graph.Setup(g => g.GetArticle("a1")).Returns(Mock.Of<IReadOnlyArticle>(a => a.Id == "a1"));

        // NavigationViewModel's delete of the selected group.
        root.Accept(new DeleteVisitor(explorer.Object, graph.Object, new GroupViewModel(removed, explorer.Object)));

        Assert.Empty(first.ReactionGroups);
        explorer.Verify(e => e.Select(first));
    }

    [Fact]
    public void AChangedTestIntervalIsCalculatedAndKeptByTheTwoChannelDialog()
    {
        var group = CreateTwoChannelGroup();
        var popups = new Mock<IPluginPopupService>();
        var translator = new Mock<ITranslatorFactory> { DefaultValue = DefaultValue.Mock };
        var dialog = new TwoChannelSafetyValuesDialogViewModel(popups.Object, Culture, translator.Object);
        dialog.SetSafetyValues(group, SafetyStandard.Iec62061);
        var before = dialog.PfhdDisplayOption.Value;

        // Channel 1 now switches 100 times an hour instead of once.
        dialog.TestIntervalT2Channel1Option.Amount = 100;
        var after = dialog.PfhdDisplayOption.Value;
        var accept = (ICommand)typeof(CustomCommandDefinition).GetProperty("Command", BindingFlags.Instance | BindingFlags.NonPublic)!
            .GetValue(dialog.CreateCommandDefinition)!;
        Assert.True(accept.CanExecute(null));
        accept.Execute(null);

        Assert.NotEqual(before, after);
        var reopened = new TwoChannelSafetyValuesDialogViewModel(popups.Object, Culture, translator.Object);
        reopened.SetSafetyValues(group, SafetyStandard.Iec62061);
        Assert.Equal(after, reopened.PfhdDisplayOption.Value);
    }

    /// <summary>
    /// Two contactors (IEC 62061, λD 1e-5/h, T1 one year) as the two channels of an actuator with DC 99 % and β 1 %,
    /// switched once an hour and once a day, in a function of the project joined to SafetyValuesService as the
    /// explorer joins it.
    /// </summary>
    private static TwoChannelGroup CreateTwoChannelGroup()
    {
        var graph = new Mock<IReadOnlyGraph>();
        var group = new TwoChannelGroup
        {
            Id = Guid.NewGuid(), Name = "Contactors", SubsystemType = SubsystemType.Reaction, CcfFactors = CcfFactors.One,
            Dc1 = 99, Dc2 = 99, ArchitecturalConstraints = ArchitecturalConstraints.No,
        };
        foreach (var (channel, articleId, perTime) in new[] { (group.TopChannel, "k1", FrequencyTimeSpan.Hour), (group.BottomChannel, "k2", FrequencyTimeSpan.Day) })
        {
            var values = new SafetyValues
            {
                Norm = SafetyStandard.Iec62061, Subsystem = SubsystemType.Reaction, Calculation = CalculationFaultrate.LambdaD,
                ArchitectureIec = ArchitectureIec.OneChannel, LambdaD = 1e-5, Dc = 99, T1 = 1, ArchitecturalConstraints = ArchitecturalConstraints.No,
            };
            new ResultCalculator(values, Culture).CalculateResultValues();
            graph.Setup(g => g.GetArticle(articleId)).Returns(Mock.Of<IReadOnlyArticle>(a => a.Id == articleId));
            channel.AddToGroups(new Group
            {
                Id = Guid.NewGuid(), Name = articleId, SubsystemType = SubsystemType.Reaction, ArticleId = articleId,
                SafetyValuesForJsonSerialization = values,
            });
            channel.T2 = 1;
            channel.T2Frequency = perTime;
        }

        var function = new Function { Id = Guid.NewGuid(), Name = "Stop" };
        function.ReactionGroups.Add(group);
        var area = new Area { Id = Guid.NewGuid(), Name = "Press", Standard = SafetyStandard.Iec62061 };
        area.Functions.Add(function);
        var root = new Root { Id = Guid.NewGuid() };
        root.Areas.Add(area);
        var builtIn = new Vdma([], new VdmaTextTranslations(), new VdmaInfo());
        root.SetContext(new SafetyValuesService(new VdmaCollection(builtIn), graph.Object));
        return group;
    }
}
