/*
 * Drives a configuration end to end through the sizer adapter, using a settings file and a JSON
 * model written into the engine folder beside the test binaries. The run starts from order number
 * "1LE1001-4" with series 7, reads the derived options, then switches the poles to 2. The settings
 * map series 7 to the object MOTOR and point the configurator at model.json.
 */
using System.Globalization;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Xunit;

namespace ConfigurationEngines.Tests;

public class EcsConfigurationTests
{
    private const string Settings = """
        {
          "SizerAdapterOptions": { "EnableCache": false },
          "ConfiguratorOptions": { "ModelPath": "model.json" },
          "CfgObjectMappings": [ { "SeriesId": 7, "CfgObject": "MOTOR" } ]
        }
        """;

    // Poles come from the last place of the order number until chosen; the order number follows
    // the poles; cooling IC416 exists for 4 poles only.
    private const string Model = """
        {
          "Objects": [ { "Id": "MOTOR", "Attributes": [
            { "Id": "POLES", "Properties": { "Control": "Motor" }, "Default": "right(ECSI_MLFB, 1)",
              "Values": [ { "Value": "2" }, { "Value": "4" } ] },
            { "Id": "COOLING", "Properties": { "Control": "Motor" },
              "Values": [ { "Value": "IC411" }, { "Value": "IC416", "Condition": "POLES == 4" } ] },
            { "Id": "ECSI_MLFB", "Editable": true, "Formula": "\"1LE1001-\" + POLES" }
          ] } ],
          "Translations": { "en": { "Motor": "Motor data", "POLES": "Number of poles" } }
        }
        """;

    [Fact]
    public void Runs_an_ecs_configuration_through_the_sizer_adapter()
    {
        var engineDirectory = Path.Combine(AppContext.BaseDirectory, "BravazaEngine");
        // The engine folder must already exist in the output directory, because File.WriteAllText
        // does not create directories.
        File.WriteAllText(Path.Combine(engineDirectory, "configurator.json"), Settings);
        File.WriteAllText(Path.Combine(engineDirectory, "model.json"), Model);
        using var configurator = new Bravaza.ECS.SizerAdapter.Configurator();
        var orderNumbers = new OrderNumbers("1LE1001-4", new List<IOrderNumberWithQuantity>(), "1LE1001-4");
        // SeriesID 7 matches the SeriesId of the mapping, which selects the MOTOR object of the
        // model.
        var context = new ConfigContext(new Dictionary<string, object> { ["SeriesID"] = 7 });
        var culture = CultureInfo.GetCultureInfo("en-US");

        var started = configurator.StartConfiguration(orderNumbers, context, culture, CancellationToken.None);

        // All attributes with Control "Motor" form one collection, and its name is the "en"
        // translation of "Motor".
        var motor = Assert.Single(started.OptionCollectionList);
        Assert.Equal("Motor data", motor.CollectionName);
        var poles = motor.OptionList.Single(x => x.OptionId == "POLES");
        // POLES has no selection yet, so its default right(ECSI_MLFB, 1) takes the last character
        // of "1LE1001-4", which is "4".
        Assert.Equal("4", poles.Selected.Id);
        // With POLES at 4, the condition of IC416 holds, so the value is visible.
        Assert.True(motor.OptionList.Single(x => x.OptionId == "COOLING").OptionValueList.Single(x => x.Id == "IC416").Visible);

        // Passes the order numbers returned by the start, together with the option being changed
        // and the chosen value "2".
        var changed = configurator.ChangeConfiguration(started.OrderNumbers, context, culture, poles, poles.OptionValueList.Single(x => x.Id == "2"), CancellationToken.None);

        // The formula "1LE1001-" + POLES recomputes the order number from the new pole count.
        Assert.Equal("1LE1001-2", changed.OrderNumbers.PrimaryOrderNumber);
        var cooling = changed.OptionCollectionList.Single().OptionList.Single(x => x.OptionId == "COOLING");
        // At 2 poles the condition of IC416 fails. The value stays in the list but is marked not
        // visible.
        Assert.False(cooling.OptionValueList.Single(x => x.Id == "IC416").Visible);
    }
}
