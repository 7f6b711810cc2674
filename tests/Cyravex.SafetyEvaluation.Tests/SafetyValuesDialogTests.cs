using System.Globalization;
using System.Reflection;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;
using Moq;
using Xunit;

namespace Cyravex.SafetyEvaluation.Tests;

/// <summary>
/// The safety-values dialog as SafetyValuesDialogService opens it for a device without a library entry: a B10 entry
/// after ISO 13849-1 is calculated, accepted, and its values (with the wear-related service life) are taken over.
/// </summary>
public class SafetyValuesDialogTests
{
    [Fact]
    public void AB10EntryIsCalculatedAndAccepted()
    {
        var popups = new Mock<IPluginPopupService>();
        var translator = new Mock<ITranslatorFactory> { DefaultValue = DefaultValue.Mock };
        var culture = Mock.Of<ICultureProvider>(c => c.GetCurrentCulture() == CultureInfo.InvariantCulture);
        var dialog = new SafetyValuesDialogViewModel(popups.Object, culture, translator.Object, new VdmaInfo());

        // A contactor entered by hand: B10 1,000,000 cycles, half of them dangerous, switched 10 times an hour, category 1.
        Select(dialog.NormOption, SafetyStandard.Iso138491);
        Select(dialog.SubsystemOption, SubsystemType.Reaction);
        Select(dialog.CalculationFaultRateOption, CalculationFaultrate.B10);
        Select(dialog.IsoArchitectureOption, ArchitectureIso.Cat1);
        dialog.B10Option.Value = 1_000_000;
        dialog.RatioOfDangerousFailuresOption.Value = 50;
        dialog.TestIntervalT2Option.SelectedTimeSpan = dialog.TestIntervalT2Option.AvailableTimeSpanList.First(t => t.Value == FrequencyTimeSpan.Hour);
        dialog.TestIntervalT2Option.Amount = 10;
        var accept = (ICommand)typeof(CustomCommandDefinition).GetProperty("Command", BindingFlags.Instance | BindingFlags.NonPublic)!
            .GetValue(dialog.CreateCommandDefinition)!;

        Assert.True(accept.CanExecute(null));
        accept.Execute(null);

        Assert.True(dialog.Success);
        popups.Verify(p => p.Close(dialog));
        var values = dialog.CalculateSafetyValues("", "");
        Assert.Equal(2_000_000, values.B10D);
        Assert.False(string.IsNullOrEmpty(values.T10d));
        Assert.False(string.IsNullOrEmpty(dialog.MttfdDisplayOption.Value));
    }

    private static void Select<T>(ListOptionViewModel<T> option, T value) where T : struct =>
        option.SelectedValue = option.AvailableValues.First(v => Equals(v.Value, value));
}
