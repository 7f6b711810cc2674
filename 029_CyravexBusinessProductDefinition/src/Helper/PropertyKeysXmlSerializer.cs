/*
 * Writes property keys to an XML file and reads them back. The root holds a PropertyKeys element
 * with one PropertyKey child per key, and each child stores Key, Source, Text and the unit symbol
 * as attributes. Save replaces an existing file's content with a "Properties" root, which is the
 * shape Read expects. Read is a lazy iterator that yields a key for each complete child.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Shared.Units;

namespace Cyravex.Business.ProductDefinition.Helper;

public static class PropertyKeysXmlSerializer
{
    #region Methods

    private static void AddPropertyKeys(XElement rootElement, IEnumerable<PropertyKey> propertyKeys)
    {
        var propertyKeysElement = new XElement("PropertyKeys");
        foreach (var propertyKey in propertyKeys)
        {
            var propertyKeyElement = new XElement("PropertyKey");
            propertyKeyElement.SetAttributeValue("Key", propertyKey.Key);
            propertyKeyElement.SetAttributeValue("Source", propertyKey.Source);
            propertyKeyElement.SetAttributeValue("Text", propertyKey.Text);
            // A missing unit is written as an empty symbol, so every written element carries a
            // Unit attribute.
            propertyKeyElement.SetAttributeValue("Unit", propertyKey.Unit?.Symbol ?? string.Empty);
            propertyKeysElement.Add(propertyKeyElement);
        }
        rootElement.Add(propertyKeysElement);
    }

    /// <summary>
    /// Because this is an iterator, none of the checks below run until the result is enumerated, so
    /// a missing or empty file throws then and not at the call.
    /// </summary>
    public static IEnumerable<PropertyKey> Read(string filePath)
    {
        if (!File.Exists(filePath)) throw new FileNotFoundException("file not exist.");

        var rootElement = XElement.Load(filePath);
        if (!rootElement.HasElements) throw new InvalidDataException("file is empty.");

        var elements = rootElement.Elements("PropertyKeys").SelectMany(e => e.Elements());
        foreach (var element in elements)
        {
            var key = element.Attribute("Key");
            if (key == null) continue;
            var source = element.Attribute("Source");
            // Elements that lack Key, Text or Unit, or whose Source is not in
            // PropertyKey.SourceKeys, are skipped without notice.
            if (!(source?.Value is {} sourceValue && PropertyKey.SourceKeys.Contains(sourceValue))) continue;
            var text = element.Attribute("Text");
            if (text == null) continue;
            var unit = element.Attribute("Unit");
            if (unit == null) continue;
            Unit parsedUnit = null;
            try
            {
                parsedUnit = Unit.ParseSymbol(unit.Value);
            }
            catch (Exception)
            {
                Console.WriteLine(unit.Value);
            }
            yield return new PropertyKey(key.Value, text.Value, sourceValue, parsedUnit);
        }
    }

    public static void Save(string filePath, IEnumerable<PropertyKey> propertyKeys)
    {
        // Save only overwrites an existing file and does not create one.
        if (!File.Exists(filePath)) throw new FileNotFoundException("file not exist.");

        var rootElement = new XElement("Properties");
        AddPropertyKeys(rootElement, propertyKeys);
        rootElement.Save(filePath, SaveOptions.DisableFormatting);
    }

    #endregion
}
