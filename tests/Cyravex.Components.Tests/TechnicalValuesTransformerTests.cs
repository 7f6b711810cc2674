/*
 * Checks that technical values survive the write, minify and read round trip with every value and
 * unit intact. It also checks that reading an XML file with a duplicated order-number/key pair
 * fails. Files live in a per-test temporary directory deleted by Dispose.
 */
using System.Xml.Linq;
using Cyravex.Shared.Units;
using Cyravex.TechnicalValuesTransformer.Core;
using Cyravex.TechnicalValuesTransformer.Core.Handlers;
using Cyravex.TechnicalValuesTransformer.Core.Model;
using Xunit;

namespace Cyravex.Components.Tests;

public class TechnicalValuesTransformerTests : IDisposable
{
    private sealed record Value(string Mlfb, string PmdKey, ValueWithUnit ValueWithUnit) : ITechnicalValueWithUnit;

    private readonly string _dir = Directory.CreateTempSubdirectory("tvt").FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    [Fact]
    public async Task Values_written_minified_and_read_back_keep_every_value_and_unit()
    {
        // Product A has all 40 keys (raw bit words; bit 31 makes a negative int), B and C one key
        // each (base-64 key index lists).
        var values = Enumerable.Range(0, 40)
            .Select(i => (ITechnicalValueWithUnit)new Value("6ES7 A", $"K{i:00}", ValueWithUnit.Create(i % 3 * 1.5, Unit.MilliAmpere)))
            .Append(new Value("6ES7 B", "K39", ValueWithUnit.Create("green", Unit.String)))
            .Append(new Value("6ES7 C", "K07", ValueWithUnit.Create(true)))
            .ToList();
        var factory = new TechnicalDataFactory();
        var source = Path.Combine(_dir, "TechnicalValues.xml");
        Assert.Equal(Result.Success, factory.GetValuesHandler().WriteData(values, source).Status);

        var mappings = Path.Combine(_dir, "mappings.txt");
        var valuesFile = Path.Combine(_dir, "values.xml");
        var transformer = factory.GetTechnicalValuesTransformer(_ => { });
        await transformer.MinifyTechnicalValues(source, mappings, valuesFile);

        using var mappingsStream = File.OpenRead(mappings);
        using var valuesStream = File.OpenRead(valuesFile);
        var read = transformer.Read(mappingsStream, valuesStream);

        Assert.Equal(40, read["6ES7 A"].Count);
        Assert.Single(read["6ES7 B"]);
        Assert.Single(read["6ES7 C"]);
        // The test expects at least one mappings line that starts with '('.
        Assert.Contains(File.ReadLines(mappings), line => line.StartsWith('('));
        foreach (var value in values)
        {
            var back = read[value.Mlfb][value.PmdKey].ValueWithUnit;
            // Assert.Same requires the read-back unit to be the very same Unit instance, not
            // merely an equal one.
            Assert.Same(value.ValueWithUnit.Unit, back.Unit);
            // Values are compared by their string form, which also covers the boolean and string
            // entries.
            Assert.Equal(value.ValueWithUnit.AsString(), back.AsString());
        }
    }

    [Fact]
    public void Reading_duplicate_values_fails_with_the_mlfb()
    {
        // XML namespace of the technical values file.
        XNamespace ns = "http://www.cyravex.de/XmlData/ts";
        var item = new XElement(ns + "TechnicalValue", new XAttribute("Mlfb", "6ES7 A"), new XAttribute("PmdKey", "K1"),
            new XAttribute("Value", "2"), new XAttribute("Unit", "Volt"));
        var file = Path.Combine(_dir, "ts.xml");
        // new XElement(item) copies the element, so the file holds two identical entries with the
        // same Mlfb and PmdKey.
        new XElement(ns + "TechnicalValues", item, new XElement(item)).Save(file);

        var result = new TechnicalDataFactory().GetValuesHandler().ReadData(file);

        // On a duplicate, the read fails as a whole: the error names the order number and no data
        // is returned, not even the first entry.
        Assert.Equal(Result.Failed, result.Status);
        Assert.Contains("6ES7 A", result.Error);
        Assert.Empty(result.Data);
    }
}
