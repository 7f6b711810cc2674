/*
 * Saves and loads technical header texts as XML through the base storage's SaveDataToXml and
 * LoadDataFromXml. SaveData always writes the V2 short-naming format and returns without writing
 * when the data or the target path is empty. LoadData returns an empty sequence for an empty or
 * missing source file. Otherwise it picks a converter from the document's default namespace: both
 * the first and the V2 layout can be read, and any other namespace throws
 * ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.TechnicalValuesTransformer.Core.Converters;
using Cyravex.TechnicalValuesTransformer.Core.Model;

namespace Cyravex.TechnicalValuesTransformer.Core.Storages;

internal class TechnicalHeaderTextsStorage : BaseTechnicalStorage, IDataStorage<ITechnicalText>
{
    public async Task SaveData(IReadOnlyList<ITechnicalText> data, string targetPath)
    {
        if (!data.Any())
        {
            return;
        }

        if (string.IsNullOrEmpty(targetPath))
        {
            return;
        }

        var technicalHeaderTextXmlConverter = new TechnicalHeaderTextsShortNamingXmlConverter();
        var xmlData = technicalHeaderTextXmlConverter.ConvertToXml(data);

        await SaveDataToXml(xmlData, targetPath);
    }

    public async Task<IEnumerable<ITechnicalText>> LoadData(string sourcePath)
    {
        if (string.IsNullOrEmpty(sourcePath) || !File.Exists(sourcePath))
        {
            return Enumerable.Empty<ITechnicalText>();
        }

        var xmlData = await LoadDataFromXml(sourcePath);

        var xmlConverter = GetXmlConverter(xmlData);
        var dataItems = xmlConverter.ConvertFromXml(xmlData);
        return dataItems;
    }

    private IXmlConverter<ITechnicalText> GetXmlConverter(XElement xmlData)
    {
        var xmlNamespace = xmlData.GetDefaultNamespace();

        // The root element's default namespace serves as the format marker that selects the
        // converter.
        return xmlNamespace.NamespaceName switch
        {
            "http://www.cyravex.de/XmlData/TechnicalHeaderTexts" => new TechnicalHeaderTextsXmlConverter(),
            "http://www.cyravex.de/XmlData/TechnicalHeaderTextsV2" => new
                TechnicalHeaderTextsShortNamingXmlConverter(),
            _ => throw new ArgumentOutOfRangeException(nameof(xmlNamespace.NamespaceName), xmlNamespace.NamespaceName,
                "Unsupported namespace of technical header texts")
        };
    }
}
