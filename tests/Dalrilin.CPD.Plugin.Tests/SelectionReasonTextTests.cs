using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederBase.ViewModels;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Xunit;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The texts that the designer asks for by an enum member: the reason a selection found nothing (090's ReasonNoResult,
/// formatted by SelectionFailureReasons.OneReason.ToTranslatedUIString) and the members of the [TranslatedEnum] enums.
/// </summary>
public class SelectionReasonTextTests
{
    [Fact]
    public void A_selection_that_finds_nothing_for_the_panel_temperature_shows_its_reason()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var feeder = CableDimensioningTests.NewMotorFeeder(host);
        feeder.AirTemperatureInsideCabinet = ValueWithUnit.Create(70, Unit.DegreeCentiGrade);
        // As the direct-on-line page selects classic controls and shows the result (FeederIecMotorDirectOnlineConfigureViewModel
        // .Calculate: the helper, then its results view model made with the plug-in's text provider).
        var helper = new IecDirectOnlineClassicControlsDeviceSelectionHelper(host.Plugin.Services.Backend, new IecBaseDOlFilter(host.Plugin.Services.Backend));
        var page = new FeederCalculationAndResultsViewModel<object>(null, null, null, host.Plugin.CpdService.TextProvider);

        var results = helper.SelectDevices(feeder, feeder.AssociatedLoad, host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single(), out var log);
        page.ShowResults(results, null, feeder, log);

        Assert.Equal(ReasonNoResult.TemperatureNotSupportedByProductGroup, log.FailureReasons.Reasons.First().ReasonNoResult);
        Assert.True(page.ShowNoResultsInfoMessage);
        Assert.Equal("The ambient temperature of 70 °C is not supported by the product group.", page.FailureReason);
    }

    [Fact]
    public void Every_member_of_a_translated_enum_has_its_text()
    {
        // The key of a member: its [Description] where the enum says so, else its name between the enum's prefix and postfix.
        var keys = from type in typeof(TranslatedEnumAttribute).Assembly.GetTypes().Concat(typeof(ReasonNoResult).Assembly.GetTypes())
                   let options = type.GetCustomAttribute<TranslatedEnumAttribute>()
                   where options != null
                   from member in type.GetFields(BindingFlags.Public | BindingFlags.Static)
                   where !member.IsDefined(typeof(NotRequiresTranslationAttribute))
                   select options.UseDescription ? ((Enum)member.GetValue(null)).GetDescription() : options.Prefix + member.Name + options.Postfix;

        Assert.Empty(keys.Where(key => TextProvider.GetText(key, CultureInfo.InvariantCulture) == null));
    }
}
