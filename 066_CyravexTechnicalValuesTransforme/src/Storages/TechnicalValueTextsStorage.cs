/*
 * Saves and loads technical value texts as one XML file per language, where the language takes the
 * place of an asterisk in the path. SaveData groups texts by Language and writes each group with
 * the V2 short-naming converter to its own path. LoadData expands the pattern through
 * GetFilesWithLanguage, reads each matching file, and picks a converter from that file's default
 * namespace. It hands the converter the language cut from the file name and then concatenates the
 * results of all files.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.TechnicalValuesTransformer.Core.Converters;
using Cyravex.TechnicalValuesTransformer.Core.Helpers;
using Cyravex.TechnicalValuesTransformer.Core.Model;

namespace Cyravex.TechnicalValuesTransformer.Core.Storages;

internal class TechnicalValueTextsStorage : BaseTechnicalStorage, IDataStorage<ITechnicalText>
{
    private const string LanguageFileNamePlaceholder = "*";

    private string CreateTargetPath(string source, string language)
    {
        // Every asterisk is replaced, so Texte_*.xml with language de becomes Texte_de.xml. A path
        // without an asterisk sends every language group to the same file.
        return source.Replace(LanguageFileNamePlaceholder, language);
    }

    private IXmlConverter<ITechnicalText> GetXmlConverter(XElement xmlData, string language)
    {
        var xmlNamespace = xmlData.GetDefaultNamespace();

        return xmlNamespace.NamespaceName switch
        {
            "http://www.cyravex.de/XmlData/TechnicalValueTexts" => new TechnicalValueTextsXmlConverter(language),
            "http://www.cyravex.de/XmlData/TechnicalValueTextsV2"
                => new TechnicalValueTextsShortNamingXmlConverter(language),
            _ => throw new ArgumentOutOfRangeException(nameof(xmlNamespace.NamespaceName), xmlNamespace.NamespaceName,
                "Unsupported namespace of technical value texts")
        };
    }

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

        // Each distinct Language value, including an empty one, becomes its own group and its own
        // file.
        var textsByLanguage = data.GroupBy(item => item.Language);

        foreach (var languageItems in textsByLanguage)
        {
            var technicalValueTextsXmlConverter = new TechnicalValueTextsShortNamingXmlConverter(languageItems.Key);

            var xmlData = technicalValueTextsXmlConverter.ConvertToXml(languageItems);

            var languageTargetPath = CreateTargetPath(targetPath, languageItems.Key);

            await SaveDataToXml(xmlData, languageTargetPath);
        }
    }

    public async Task<IEnumerable<ITechnicalText>> LoadData(string sourcePath)
    {
        // There is no File.Exists check here because sourcePath is a pattern, not a single file. A
        // pattern without a directory part, or one matching nothing, returns an empty list.
        if (string.IsNullOrEmpty(sourcePath))
        {
            return Enumerable.Empty<ITechnicalText>();
        }

        var technicalValueTexts = new List<ITechnicalText>();

        // E.g. Texte_*.xml matched against Texte_de.xml differs from index 6 at the front and by 4
        // characters at the back, so 12 − 6 − 4 = 2 characters give the key de.
        var filesWithLanguage = sourcePath.GetFilesWithLanguage();

        foreach (var languageFileMap in filesWithLanguage)
        {
            var (language, filePath) = languageFileMap;

            var xmlData = await LoadDataFromXml(filePath);
            // The converter is chosen per file, so files for different languages may use different
            // format versions.
            var xmlConverter = GetXmlConverter(xmlData, language);
            var dataItems = xmlConverter.ConvertFromXml(xmlData);

            technicalValueTexts.AddRange(dataItems);
        }

        return technicalValueTexts;
    }
}
