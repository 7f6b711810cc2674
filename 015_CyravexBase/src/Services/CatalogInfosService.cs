/*
 * Reads catalog information entries from an XML resource and turns them into a tree of
 * CatalogInfoData. GetCatalogInfos loads the resource and builds one entry per top-level Item
 * element through GetItem, which recurses into nested children. Each text field is picked from its
 * per-language variants by GetValueForLanguage, using the current culture's two-letter language
 * code. A missing or unreadable resource yields an empty list rather than an exception.
 */
using Cyravex.Base.ValueObjects.CatalogInfos;
using Cyravex.Base.Locale;
using Cyravex.Base.Services.Resources;
using Cyravex.Logging;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace Cyravex.Base.Services;

public class CatalogInfosService : ICatalogInfosService
{
    /// <summary>
    /// Names of the XML elements and attributes; each text field holds child elements that carry a
    /// Language attribute and a Value attribute.
    /// </summary>
    private struct Xml
    {
        public struct Attribute
        {
            public const string Language = "Language";
            public const string Value = "Value";
        }

        public struct Element
        {
            public const string CatalogInfos = "CatalogInfos";
            public const string Item = "Item";

            public const string Title = "Title";
            public const string Description = "Description";
            public const string Image = "Image";
            public const string Header = "Header";
            public const string Content = "Content";
            public const string Links = "Links";
            public const string Link = "Link";
            public const string Target = "Target";
            public const string Children = "Children";
        }
    }

    private const string CatalogInfosXmlFile = "CatalogInfos.xml";
    private const string CatalogInfosPath = "Other";

    private readonly IXmlResourceService _xmlResourceService;
    private readonly ILocaleAppComponent _localeAppComponent;

    public CatalogInfosService(IXmlResourceService xmlResourceService, ILocaleAppComponent localeAppComponent)
    {
        _xmlResourceService = xmlResourceService;
        _localeAppComponent = localeAppComponent;
    }

    /// <inheritdoc />
    public IEnumerable<CatalogInfoData> GetCatalogInfos()
    {
        // A two-letter code such as "fr" for a French culture is what the Language attributes are
        // compared against.
        var twoLetterLanguage = _localeAppComponent.CurrentCulture.TwoLetterISOLanguageName;
        var result = new List<CatalogInfoData>();
        var rootElement = LoadXml();
        if (rootElement == null)
        {
            return new List<CatalogInfoData>();
        }

        // Only Item elements directly under the root become top-level entries; deeper entries are
        // reached through Children.
        foreach (var itemElement in rootElement.Elements(Xml.Element.Item))
        {
            result.Add(GetItem(itemElement, twoLetterLanguage));
        }

        return result;
    }

    private CatalogInfoData? GetItem(XElement element, string language)
    {
        var cataLogInfo = new CatalogInfoData
        {
            Title = GetValueForLanguage(element.Element(Xml.Element.Title)?.Elements(), language),
            Description = GetValueForLanguage(element.Element(Xml.Element.Description)?.Elements(), language),
            Image = GetValueForLanguage(element.Element(Xml.Element.Image)?.Elements(), language),
            Header = GetValueForLanguage(element.Element(Xml.Element.Header)?.Elements(), language),
            Content = GetValueForLanguage(element.Element(Xml.Element.Content)?.Elements(), language),
        };

        var links = element.Element(Xml.Element.Links)?.Elements();
        if (links != null)
        {
            foreach (var linkElement in links)
            {
                var title = GetValueForLanguage(linkElement.Element(Xml.Element.Title)?.Elements(), language);
                var target = GetValueForLanguage(linkElement.Element(Xml.Element.Target)?.Elements(), language);

                // Links without a resolvable target are dropped, and a link without a title uses
                // its target as the title.
                if (target != null)
                {
                    cataLogInfo.AddLink(title ?? target, target);
                }
            }
        }

        var children = element.Element(Xml.Element.Children)?.Elements();
        if (children == null)
        {
            return cataLogInfo;
        }

        // Every child element under Children is read as an item, whatever its element name, by
        // calling GetItem recursively.
        foreach (var childElement in children)
        {
            cataLogInfo.AddChild(GetItem(childElement, language));
        }

        return cataLogInfo;
    }

    /// <summary>
    /// Returns the first Value whose Language equals the requested code, otherwise the English
    /// value, then the German one. Variants missing either attribute are skipped, and a later
    /// English or German variant overwrites an earlier one. Example: with variants de=Hallo and
    /// en=Hello, a request for fr gives Hello and a request for de gives Hallo; with only de=Hallo,
    /// a request for fr gives Hallo.
    /// </summary>
    private string GetValueForLanguage(IEnumerable<XElement> elements, string language)
    {
        if (elements == null)
        {
            return null;
        }

        string fallbackEn = null;
        string fallbackDe = null;

        foreach (var element in elements)
        {
            var lang = element.Attribute(Xml.Attribute.Language)?.Value;
            if (lang == null)
            {
                continue;
            }

            var value = element.Attribute(Xml.Attribute.Value)?.Value;
            if (value != null)
            {
                if (lang == language)
                {
                    return value;
                }

                if (lang == "en")
                {
                    fallbackEn = value;
                }

                if (lang == "de")
                {
                    fallbackDe = value;
                }
            }
        }

        return fallbackEn ?? fallbackDe;
    }

    private XElement LoadXml()
    {
        try
        {
            var xmlReader = _xmlResourceService.GetXmlReader(CatalogInfosXmlFile, CatalogInfosPath, true);
            if (xmlReader == null)
            {
                return null;
            }

            var document = XElement.Load(xmlReader);
            return document;
        }
        catch (Exception ex)
        {
            GLog.Warning(this, ex);
        }

        return null;
    }
}
