/*
 * Reads catalog XML into Vdma objects: manufacturer info, use cases per device, and text
 * translations per language. Streams are validated against an XSD embedded in the assembly, and
 * any validation error or warning throws; Load and LoadInfo catch this and return null or an empty
 * info. The built-in catalog is read from Data/vdma.xml next to the assembly without schema
 * validation. It is cached in a static field shared by all loader instances.
 */
using System.Reflection;
using System.Xml.Schema;
using System.Xml.Linq;
using System.Globalization;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using System.IO;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;

public class VdmaLoader : IVdmaLoader
{
    /// <summary>
    /// Set after the first successful LoadBuiltIn; while it stays null, each call tries to load
    /// again.
    /// </summary>
    private static SiemensVdma? _siemensVdma;
    private readonly  XmlSchemaSet    _vdmaSchema;

    public VdmaLoader()
    {
        var assembly = Assembly.GetExecutingAssembly();
        // The resource name must match the embedded schema exactly, or the stream is null and
        // creating the reader fails.
        using var schemaStream = assembly.GetManifestResourceStream(
                "Cyravex.Tst.Product.SafetyEvaluation.Business.Data.VDMA66413_2012-07_XML-Schema.xsd");
        using var xmlReader = System.Xml.XmlReader.Create(schemaStream);
        _vdmaSchema = new XmlSchemaSet();
        _vdmaSchema.Add(null, xmlReader);
        _vdmaSchema.Compile();
    }

    private static string BuiltinVdmaFullPath =>
            Path.Combine(
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty,
                    "Data/vdma.xml");


    /// <summary>
    /// Creates an empty table for each LanguageDef that has a LanguageKey, and a repeated key
    /// replaces the earlier table. This must run before AddTranslations, which fills only the
    /// languages declared here.
    /// </summary>
    private static void AddLanguageKeys(XElement languageKeys,
                                        Dictionary<string, Dictionary<string, string>> translations)
    {
        foreach (var element in languageKeys.Elements("LanguageDef"))
        {
            var languageKey = element.Attribute("LanguageKey")?.Value;
            if (languageKey == null) continue;
            var dict = new Dictionary<string, string>();
            translations[languageKey] = dict;
        }
    }

    private static void AddTranslations(XElement languageElement,
                                        Dictionary<string, Dictionary<string, string>> translations)
    {
        // Walks the grandchildren of the Language element, skipping those under Informations and
        // LanguageKeys. The Text children of each keyed element are stored per declared language,
        // and a later text with the same key overwrites the earlier one.
        foreach (var element in languageElement.Elements()
                                               .Where(e =>
                                                              e.Name.LocalName is not "Informations"
                                                              and not "LanguageKeys")
                                               .SelectMany(x => x.Elements()))
        {
            var key = element.Attribute("Key")?.Value;
            if (key == null) continue;
            foreach (var text in element.Elements("Text"))
            {
                var lk = text.Attribute("LanguageKey")?.Value;
                if (lk != null && translations.TryGetValue(lk, out var trans))
                    trans[key] = text.Value;
            }
        }
    }

    private static bool HasAllowedDeviceType(UseCase item)
    {
        return item.DeviceType1Parameters != null || item.DeviceType2Parameters != null ||
               item.DeviceType3Parameters != null;
    }

    private static VdmaTextTranslations LoadLanguage(XElement root)
    {
        var language  = root.Descendants("Language").FirstOrDefault();
        var languages = language?.Element("LanguageKeys");
        // Without a LanguageKeys element no texts are read at all.
        if (languages == null) return new VdmaTextTranslations();

        var translations = new Dictionary<string, Dictionary<string, string>>();
        AddLanguageKeys(languages, translations);
        // The null-forgiving operator holds because languages can be non-null only if language is.
        AddTranslations(language!, translations);
        return ToTextTranslations(translations);
    }

    private static IEnumerable<UseCase> LoadUseCases(XElement root, VdmaInfo vdmaInfo)
    {
        var vdmaIdentifier  = vdmaInfo.Name;
        var devices         = root.Descendants("Device");
        // A fixed German culture goes to every parameter constructor, whatever the user's culture.
        var fileNumberCulture = CultureInfo.CreateSpecificCulture("de");
        foreach (var device in devices)
        {
            var deviceIdentifier = device.Element("Identifier")?.Value;
            // Devices without an identifier, a part number or a name key are skipped, and a
            // missing group key becomes NoGroupKey.
            if (deviceIdentifier == null) continue;
            var partNumber = device.Element("PartNumber")?.Value;
            if (partNumber == null) continue;
            var group= device.Element("Group")?.Attribute("Key")?.Value ?? UseCase.NoGroupKey;
            var name = device.Element("Name")?.Attribute("Key")?.Value;
            if (name == null) continue;

            var useCases = device.Descendants("UseCase");
            foreach (var useCase in useCases)
            {
                var uc = new UseCase(vdmaIdentifier, deviceIdentifier, useCase, group, name, partNumber,fileNumberCulture);
                // Use cases with none of the three device-type parameter blocks are dropped. The
                // method is lazy, so this work runs only when the result is enumerated, such as by
                // the ToList in the Vdma constructor inside Load's try block.
                if (HasAllowedDeviceType(uc)) yield return uc;
            }

        }
    }

    private static VdmaInfo LoadVdmaInfo(XElement root)
    {
        var manufacturer = root.Descendants("Manufacturer").FirstOrDefault();
        // A document without Manufacturer gives an empty info; missing child elements reach the
        // constructor as null.
        if (manufacturer is null) return new VdmaInfo();

        var version      = manufacturer.Attribute("Version")?.Value;
        var name         = manufacturer.Descendants("Name").FirstOrDefault()?.Value;
        var dbFileName   = manufacturer.Descendants("DBFileName").FirstOrDefault()?.Value;
        var iconFileName = manufacturer.Descendants("IconFileName").FirstOrDefault()?.Value;
        var url          = manufacturer.Descendants("URL").FirstOrDefault()?.Value;
        return new VdmaInfo(version, name, dbFileName, iconFileName, url);
    }

    private static VdmaTextTranslations ToTextTranslations(
            Dictionary<string, Dictionary<string, string>> translations)
    {
        // Language codes are matched case-insensitively, so "EN" finds the "en" table.
        return new VdmaTextTranslations(translations.ToDictionary(
                d => d.Key, d => new TextTranslations(d.Value),
                StringComparer.InvariantCultureIgnoreCase));
    }

    private System.Xml.XmlReader VdmaReader(Stream stream)
    {
        var settings = new System.Xml.XmlReaderSettings();
        settings.Schemas.Add(_vdmaSchema);
        settings.ValidationType = System.Xml.ValidationType.Schema;
        // Warnings are reported and the handler rethrows them, so even a warning stops the read.
        settings.ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings;
        settings.ValidationEventHandler += (_, e) => throw e.Exception;
        return System.Xml.XmlReader.Create(stream, settings);
    }

    public VdmaInfo LoadInfo(Stream stream)
    {
        try
        {
            // The whole document is still validated, although only the manufacturer data is used.
            using var xmlReader = VdmaReader(stream);
            var       doc       = XDocument.Load(xmlReader);
            var       root      = doc.Root;
            return LoadVdmaInfo(root);
        }
        catch
        {
            return new VdmaInfo();
        }
    }

    public IVdma? Load(Stream stream)
    {
        try
        {
            using var xmlReader = VdmaReader(stream);
            var       doc       = XDocument.Load(xmlReader);
            var       root      = doc.Root;
            var       info      = LoadVdmaInfo(root);
            var       caseList  = LoadUseCases(root, info);
            var       texts     = LoadLanguage(root);
            return new Vdma(caseList, texts, info);
        }
        catch
        {
            return null;
        }
    }

    public IVdma? LoadBuiltIn()
    {
        try
        {
            // If loaded once, don't load again 
            if (_siemensVdma is null)
            {
                var xml     = XElement.Load(BuiltinVdmaFullPath);
                var info    = LoadVdmaInfo(xml);
                var caseList   = LoadUseCases(xml, info);
                var texts      = LoadLanguage(xml);
                // Rebuilds the info with an empty URL, which EnsureUrlProtocol keeps empty, so the
                // built-in catalog carries no link.
                info =  new VdmaInfo(info.Version, info.Name, info.DbFileName, info.IconFileName, "");
                _siemensVdma = new SiemensVdma(caseList, texts, info);
            }

            return _siemensVdma;
        }
        catch
        {
            // Any failure, such as a missing file, returns null and leaves the cache empty, so the
            // next call retries.
            return null;
        }
    }
}
