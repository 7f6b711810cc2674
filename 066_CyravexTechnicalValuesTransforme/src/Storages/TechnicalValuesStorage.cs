/*
 * Saves and loads technical values as XML through the base storage's SaveDataToXml and
 * LoadDataFromXml. SaveData always writes with the by-Mlfb converter and returns without writing
 * when the data or the target path is empty. LoadData returns an empty sequence for an empty or
 * missing source file. Otherwise it selects a converter by the document's default namespace: the
 * first and the V2 namespace are supported, and any other namespace throws
 * ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.TechnicalValuesTransformer.Core.Converters;
using Cyravex.TechnicalValuesTransformer.Core.Model;

namespace Cyravex.TechnicalValuesTransformer.Core.Storages;

internal class TechnicalValuesStorage : BaseTechnicalStorage, IDataStorage<ITechnicalValueWithUnit>
{
    private IXmlConverter<ITechnicalValueWithUnit> GetXmlConverter(XElement xmlData)
    {
        var xmlNamespace = xmlData.GetDefaultNamespace();

        // The default namespace on the root element is what distinguishes the plain layout from
        // the by-Mlfb layout.
        return xmlNamespace.NamespaceName switch
        {
            "http://www.cyravex.de/XmlData/ts" => new TechnicalValuesXmlConverter(),
            "http://www.cyravex.de/XmlData/tsV2" => new TechnicalValuesByMlfbXmlConverter(),
            _ => throw new ArgumentOutOfRangeException(nameof(xmlNamespace.NamespaceName), xmlNamespace.NamespaceName,
                "Unsupported namespace of technical values")
        };
    }

    public async Task SaveData(IReadOnlyList<ITechnicalValueWithUnit> data, string targetPath)
    {
        if (!data.Any())
        {
            return;
        }

        if (string.IsNullOrEmpty(targetPath))
        {
            return;
        }

        var technicalValueXmlConverter = new TechnicalValuesByMlfbXmlConverter();
        var xmlData = technicalValueXmlConverter.ConvertToXml(data);

        await SaveDataToXml(xmlData, targetPath);
    }

    public async Task<IEnumerable<ITechnicalValueWithUnit>> LoadData(string sourcePath)
    {
        if (string.IsNullOrEmpty(sourcePath) || !File.Exists(sourcePath))
        {
            return Enumerable.Empty<ITechnicalValueWithUnit>();
        }

        var xmlData = await LoadDataFromXml(sourcePath);
        var xmlConverter = GetXmlConverter(xmlData);
        var dataItems = xmlConverter.ConvertFromXml(xmlData);
        return dataItems;
    }
}
