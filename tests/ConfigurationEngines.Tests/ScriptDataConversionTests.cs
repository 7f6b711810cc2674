/*
 * Checks two conversions: JSON into object-typed dictionaries, and XML into JSON.
 */
using System.Text.Json;
using Bravaza.CSharpV8.Core;
using Bravaza.CSharpV8.Xml.Core;
using Xunit;

namespace ConfigurationEngines.Tests;

public class ScriptDataConversionTests
{
    [Fact]
    public void Object_values_holding_nested_objects_and_arrays_deserialize()
    {
        var data = CSharpV8Json.DeserializeData<Dictionary<string, object>>("""{ "motor": { "poles": 4 }, "codes": ["A", "B"], "power": 7.5 }""")!;

        // A plain number comes back as the double 7.5, while a nested object or array stays a
        // JsonElement that the caller must read further.
        Assert.Equal(7.5, data["power"]);
        Assert.Equal(4, ((JsonElement)data["motor"]).GetProperty("poles").GetInt32());
        Assert.Equal(2, ((JsonElement)data["codes"]).GetArrayLength());
    }

    [Fact]
    public void Processing_instruction_data_reaches_the_json()
    {
        var json = XmlJsonConverter.ToJson("""<?xml-stylesheet href="motor.xsl"?><motor>1LE1</motor>""");

        // The processing instruction becomes a property named by its target with "?" in front, and
        // its data must appear in that property's raw JSON.
        Assert.Contains("motor.xsl", JsonDocument.Parse(json).RootElement.GetProperty("?xml-stylesheet").GetRawText());
    }
}
