using Cyravex.Collections;
using Cyravex.Shared.Units;

namespace Cyravex.TechnicalValuesTransformer.Core.Model;

/// <summary>
/// Turns a technical values XML file into the compact mappings and values files and reads those back.
/// </summary>
public interface ITechnicalValuesTransformer
{
    Task MinifyTechnicalValues(string sourceTechnicalValuesFile, string targetMappingFile, string targetValuesFile);

    IReadOnlyDictionary<string, IReadOnlyDictionary<string, ITechnicalValueWithUnit>> Read(Stream mappingsStream, Stream valuesStream);

    CompoundDictionary<string, string, ValueWithUnit> ReadCompound(Stream mappingsStream, Stream valuesStream, out Dictionary<string, Unit> pmdKeyUnits);
}
