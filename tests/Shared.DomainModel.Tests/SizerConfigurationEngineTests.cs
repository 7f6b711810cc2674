/*
 * Builds the configuration engine the way the program does, each time over a single definition
 * written for the run. It checks cloning, short-option handling and order numbers without digits.
 * Engine writes the schema and the given definition into a fresh temporary folder and constructs
 * the engine over it. Start then opens a configuration for a series, a primary order number and a
 * base type, and the series must match the definition's seriesIds. Drive exercises a short option,
 * and Accessory has no fixed digits at all.
 */
using System.Globalization;
using Shared.Common.Infrastructure.ConfigurationEngine;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;

namespace Shared.DomainModel.Tests;

/// <summary>
/// The configuration engine as the program builds it, over definitions written for the run.
/// </summary>
public class SizerConfigurationEngineTests
{
    /// <summary>
    /// Every message is dropped, so a failure shows only through the asserted result.
    /// </summary>
    private sealed class NoLogging : ISizerLogging, ISizerLogger
    {
        public ISizerLogger GetLogger(string contextName) => this;
        public void Trace(string message) { }
        public void Trace(Exception exception, string message) { }
        public void Debug(string message) { }
        public void Debug(Exception exception, string message) { }
        public void Info(string message) { }
        public void Info(Exception exception, string message) { }
        public void Warning(string message) { }
        public void Warning(Exception exception, string message) { }
        public void Error(string message) { }
        public void Error(Exception exception, string message) { }
        public void Fatal(string message) { }
        public void Fatal(Exception exception, string message) { }
    }

    // A G120 drive "6SL3210-1PE2?-?UL0" (series 63000 keeps its configuration when the base type
    // changes) with a power rating to choose and an optional short option K50.
    private const string Drive = """
        <?xml version="1.0" encoding="utf-8"?>
        <ConfigEngineData id="Drive" text="Drive" seriesIds="63000">
          <PrimaryOrderNumber id="Main" type="MLFB" groupText="Drive">
            <Option id="BaseType" output="Digit" renderType="None" text="Base type">
              <Choice id="default" value="6SL32101PE2" default="true" />
            </Option>
            <Option id="Power" output="Digit" renderType="Combobox" text="Power">
              <Choice id="P15" value="1" text="1.5 kW" default="true" />
              <Choice id="P22" value="2" text="2.2 kW" />
            </Option>
            <Option id="Rest" output="Digit" renderType="None" text="Rest">
              <Choice id="default" value="8UL0" default="true" />
            </Option>
            <Option id="Shield" output="ShortOption" renderType="Combobox" text="Shield plate">
              <Choice id="none" text="Without" default="true" />
              <Choice id="K50" value="K50" text="With" />
            </Option>
          </PrimaryOrderNumber>
        </ConfigEngineData>
        """;

    // An accessory whose order number has no digits until a size is chosen; "none" carries an
    // order-number consequence.
    private const string Accessory = """
        <?xml version="1.0" encoding="utf-8"?>
        <ConfigEngineData id="Accessory" text="Accessory" seriesIds="4712">
          <PrimaryOrderNumber id="Main" type="MLFB" groupText="Accessory">
            <Option id="Size" output="Digit" renderType="Combobox" text="Size">
              <Choice id="none" text="None" default="true">
                <Consequence id="Mounted" value="false" type="Boolean" />
              </Choice>
              <Choice id="S1" value="1" text="Size 1" />
            </Option>
          </PrimaryOrderNumber>
        </ConfigEngineData>
        """;

    /// <summary>
    /// Each call gets its own folder from a new GUID, so the definitions of separate tests never
    /// mix. The schema must be present in the test output under ConfigEngineData/Xsd.
    /// </summary>
    private static SizerConfigurationEngine Engine(string definition)
    {
        var folder = Path.Combine(Path.GetTempPath(), "cfgengine-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "Xsd"));
        File.Copy(Path.Combine(AppContext.BaseDirectory, "ConfigEngineData", "Xsd", "ConfigEngineData.xsd"),
            Path.Combine(folder, "Xsd", "ConfigEngineData.xsd"));
        File.WriteAllText(Path.Combine(folder, "Definition.xml"), definition);
        return new SizerConfigurationEngine(new NoLogging(), folder);
    }

    /// <summary>
    /// Builds the context the engine reads the series from; the id must equal a seriesIds entry of
    /// the definition.
    /// </summary>
    private static IConfigContext Series(int id) => new ConfigContext(new Dictionary<string, object> { { ConfigContextList.SeriesID, id } });

    /// <summary>
    /// Each call starts on a fresh engine, so no configuration state is carried between facts.
    /// </summary>
    private static IConfiguration Start(string definition, int series, string primary, string baseType) =>
        Engine(definition).StartConfiguration(new OrderNumbers(primary, null, baseType), Series(series),
            CultureInfo.InvariantCulture, CancellationToken.None);

    [Fact]
    public void A_configuration_and_its_clone_hash_alike()
    {
        // 6SL32101PE2, 2 and 8UL0 make up the primary, and the dot in the base type marks the
        // Power digit.
        var configuration = Start(Drive, 63000, "6SL32101PE228UL0", "6SL32101PE2.8UL0");
        var copy = configuration.Clone();

        // Equality and hash codes must agree for an option collection and for the whole
        // configuration, so that a clone can be found in hashed collections.
        Assert.Equal(configuration.OptionCollectionList[0], copy.OptionCollectionList[0]);
        Assert.Equal(configuration.OptionCollectionList[0].GetHashCode(), copy.OptionCollectionList[0].GetHashCode());
        Assert.Equal(configuration.GetHashCode(), copy.GetHashCode());
    }

    [Fact]
    public void Keeping_the_configuration_for_a_base_type_without_short_options_keeps_the_chosen_short_option()
    {
        // The short option K50 follows -Z in the primary, while the base type carries none; the
        // engine must still select it.
        var configuration = Start(Drive, 63000, "6SL32101PE228UL0-Z K50", "6SL32101PE2.8UL0");

        Assert.Equal(ResultState.Ok, configuration.ResultStatus.State);
        // The primary comes back unchanged, short option included.
        Assert.Equal("6SL32101PE228UL0-Z K50", configuration.OrderNumbers.PrimaryOrderNumber);
        var shield = configuration.OptionCollectionList.SelectMany(c => c.OptionList).Single(o => o.OptionId == "Shield");
        // Selected holds the choice text, so With means K50 is chosen.
        Assert.Equal("With", shield.Selected.Value);
    }

    [Fact]
    public void A_primary_order_number_without_digits_gives_a_configuration_with_an_empty_primary()
    {
        // Primary and base type are both empty. The only option gives no digit until a size is
        // chosen, and its default choice carries a consequence.
        var configuration = Start(Accessory, 4712, "", "");

        Assert.Equal(ResultState.Ok, configuration.ResultStatus.State);
        // The primary stays empty instead of the call failing, and the default choice None is
        // selected.
        Assert.Equal(string.Empty, configuration.OrderNumbers.PrimaryOrderNumber);
        Assert.Equal("None", configuration.OptionCollectionList[0].OptionList.Single().Selected.Value);
    }
}
