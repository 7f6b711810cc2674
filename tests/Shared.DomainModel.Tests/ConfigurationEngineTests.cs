/*
 * Runs the configuration engine over a definition file written for the test. It checks that the
 * engine loads without logged errors and turns a primary order number into selected options.
 * MakeDataFolder puts the schema, copied from the test output, and the definition into a fresh
 * temporary folder, and the engine reads that folder when constructed. StartConfiguration is then
 * called with a series context that matches the definition's seriesIds. ListLogging serves as the
 * engine's logging and keeps only error and fatal messages.
 */
using System.Globalization;
using Shared.Common.Infrastructure.ConfigurationEngine;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;

namespace Shared.DomainModel.Tests;

public class ConfigurationEngineTests
{
    /// <summary>
    /// Every logger request returns this same object, so messages from all contexts end up in one
    /// Errors list; the exception overloads append the exception message.
    /// </summary>
    private sealed class ListLogging : ISizerLogging, ISizerLogger
    {
        public List<string> Errors { get; } = new();
        public ISizerLogger GetLogger(string contextName) => this;
        public void Trace(string message) { }
        public void Trace(Exception exception, string message) { }
        public void Debug(string message) { }
        public void Debug(Exception exception, string message) { }
        public void Info(string message) { }
        public void Info(Exception exception, string message) { }
        public void Warning(string message) { }
        public void Warning(Exception exception, string message) { }
        public void Error(string message) => Errors.Add(message);
        public void Error(Exception exception, string message) => Errors.Add(message + ": " + exception.Message);
        public void Fatal(string message) => Errors.Add(message);
        public void Fatal(Exception exception, string message) => Errors.Add(message + ": " + exception.Message);
    }

    // A drive family "6SL3210-1PE2?-?UL0": base type, a power rating to choose and a fixed rest.
    private const string Definition = """
        <?xml version="1.0" encoding="utf-8"?>
        <ConfigEngineData id="Demo" text="Demo drive" seriesIds="4711">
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
          </PrimaryOrderNumber>
        </ConfigEngineData>
        """;

    private static string MakeDataFolder()
    {
        // A new GUID for each call gives every engine its own folder, so runs never read each
        // other's definitions.
        var folder = Path.Combine(Path.GetTempPath(), "cfgengine-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "Xsd"));
        // The schema is taken from the test output folder, so
        // ConfigEngineData/Xsd/ConfigEngineData.xsd must be there, or File.Copy throws.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "ConfigEngineData", "Xsd", "ConfigEngineData.xsd"),
            Path.Combine(folder, "Xsd", "ConfigEngineData.xsd"));
        File.WriteAllText(Path.Combine(folder, "Demo.xml"), Definition);
        return folder;
    }

    /// <summary>
    /// The series id is passed as object; 4711 matches the definition's seriesIds.
    /// </summary>
    private static IConfigContext Series(object id) => new ConfigContext(new Dictionary<string, object> { { ConfigContextList.SeriesID, id } });

    [Fact]
    public void Engine_loads_its_data_and_answers_a_configuration_request()
    {
        var logging = new ListLogging();
        var engine = new SizerConfigurationEngine(logging, MakeDataFolder());

        // The base type has a dot where the Power digit goes. The primary is 6SL32101PE2, then 2,
        // then 8UL0, so the engine must pick the choice with value 2.
        var configuration = engine.StartConfiguration(new OrderNumbers("6SL32101PE228UL0", null, "6SL32101PE2.8UL0"),
            Series(4711), CultureInfo.InvariantCulture, CancellationToken.None);

        Assert.Empty(logging.Errors);
        Assert.Equal(ResultState.Ok, configuration.ResultStatus.State);
        var power = configuration.OptionCollectionList.SelectMany(c => c.OptionList).Single(o => o.OptionId == "Power");
        // The selected value is the choice text, 2.2 kW, and the offered values list both choices
        // in definition order.
        Assert.Equal("2.2 kW", power.Selected.Value);
        Assert.Equal(new[] { "1.5 kW", "2.2 kW" }, power.OptionValueList.Select(v => v.Value));
    }
}
