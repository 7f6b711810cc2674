/*
 * Writes three technical values for two order numbers with the values handler, using only two
 * distinct keys. It then minifies that XML into a mappings file and a values file and reads both
 * back through the transformer. The test owns a temporary directory that Dispose deletes
 * recursively.
 */
using Cyravex.Shared.Units;
using Cyravex.TechnicalValuesTransformer.Core;
using Cyravex.TechnicalValuesTransformer.Core.Handlers;
using Cyravex.TechnicalValuesTransformer.Core.Model;
using Xunit;

namespace Cyravex.Components.Tests;

public class TechnicalValuesMinifyTests : IDisposable
{
    private sealed record Value(string Mlfb, string PmdKey, ValueWithUnit ValueWithUnit) : ITechnicalValueWithUnit;

    /// <summary>
    /// Each test instance creates its own temporary subdirectory, and xUnit creates a new instance
    /// per test, so tests never share files.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory("tvm").FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    [Fact]
    public async Task A_catalogue_with_fewer_than_six_keys_is_minified_and_read_back()
    {
        var values = new List<ITechnicalValueWithUnit>
        {
            new Value("6ES7 A", "K1", ValueWithUnit.Create(2.5, Unit.MilliAmpere)),
            new Value("6ES7 A", "K2", ValueWithUnit.Create("green", Unit.String)),
            new Value("6ES7 B", "K2", ValueWithUnit.Create("red", Unit.String)),
        };
        var factory = new TechnicalDataFactory();
        var source = Path.Combine(_dir, "TechnicalValues.xml");
        // The source file must be written successfully before minifying, since
        // MinifyTechnicalValues reads it by path.
        Assert.Equal(Result.Success, factory.GetValuesHandler().WriteData(values, source).Status);
        var mappings = Path.Combine(_dir, "mappings.txt");
        var valuesFile = Path.Combine(_dir, "values.xml");
        // The callback passed to the transformer ignores its argument.
        var transformer = factory.GetTechnicalValuesTransformer(_ => { });

        await transformer.MinifyTechnicalValues(source, mappings, valuesFile);

        using var mappingsStream = File.OpenRead(mappings);
        using var valuesStream = File.OpenRead(valuesFile);
        var read = transformer.Read(mappingsStream, valuesStream);
        // Product A had K1 and K2; product B had only K2 with the text "red".
        Assert.Equal(2, read["6ES7 A"].Count);
        Assert.Equal("red", read["6ES7 B"]["K2"].ValueWithUnit.AsString());
    }
}
