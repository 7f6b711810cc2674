/*
 * Saves and loads technical units as XML through the base storage's SaveDataToXml and
 * LoadDataFromXml. SaveData always writes the V2 short-naming format and does nothing when the
 * data or the target path is empty. LoadData returns an empty sequence for an empty or nonexistent
 * source path. Otherwise it chooses a converter by the document's default namespace, reads either
 * the first or the V2 layout, and throws ArgumentOutOfRangeException for any other namespace.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.TechnicalValuesTransformer.Core.Converters;
using Cyravex.TechnicalValuesTransformer.Core.Model;

namespace Cyravex.TechnicalValuesTransformer.Core.Storages;

internal class TechnicalUnitsStorage : BaseTechnicalStorage, IDataStorage<ITechnicalUnit>
{
    private IXmlConverter<ITechnicalUnit> GetXmlConverter(XElement xmlData)
    {
        var xmlNamespace = xmlData.GetDefaultNamespace();

        // The root's default namespace is the only thing that decides which converter parses the
        // file.
        return xmlNamespace.NamespaceName switch
        {
            "http://www.cyravex.de/XmlData/TechnicalValueUnits" => new TechnicalUnitsXmlConverter(),
            "http://www.cyravex.de/XmlData/TechnicalValueUnitsV2" => new TechnicalUnitsShortNamingXmlConverter(),
            _ => throw new ArgumentOutOfRangeException(nameof(xmlNamespace.NamespaceName), xmlNamespace.NamespaceName,
                "Unsupported namespace of technical units")
        };
    }

    public async Task SaveData(IReadOnlyList<ITechnicalUnit> data, string targetPath)
    {
        if (!data.Any())
        {
            return;
        }

        if (string.IsNullOrEmpty(targetPath))
        {
            return;
        }

        var xmlConverter = new TechnicalUnitsShortNamingXmlConverter();

        var xmlData = xmlConverter.ConvertToXml(data);

        await SaveDataToXml(xmlData, targetPath);
    }

    public async Task<IEnumerable<ITechnicalUnit>> LoadData(string sourcePath)
    {
        if (string.IsNullOrEmpty(sourcePath) || !File.Exists(sourcePath))
        {
            return Enumerable.Empty<ITechnicalUnit>();
        }

        var xmlData = await LoadDataFromXml(sourcePath);
        var xmlConverter = GetXmlConverter(xmlData);
        var dataItems = xmlConverter.ConvertFromXml(xmlData);
        return dataItems;
    }
}
