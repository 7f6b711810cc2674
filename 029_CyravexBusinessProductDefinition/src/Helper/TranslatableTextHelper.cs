/*
 * Collects the non-empty text properties of the input elements in product definition graphs,
 * attaches their translations, and writes them to an XML file as Text elements with one
 * Translation child per language. Export runs from ExportProductTextDeliveryXml through
 * TextElementsToXmlElements and both ExtractProductTexts overloads to GetTextElement. Translations
 * are found as composition children of each element. ExtractApplicationTexts reads XML with the
 * same attribute names into application texts.
 */
using System.Xml.Linq;
using Cyravex.Business.ProductDefinition.Helper.Xml;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Ipc;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Graph;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Helper;

public static class TranslatableTextHelper
{
    private const string InfoText = "InfoText";
    public const string Id = "TextId";
    public const string Language = "Language";
    public const string TextValue = "TextValue";

    /// <summary>
    /// Builds a dotted id from at most two ancestor names plus the element name and property. For
    /// example, Speed under Motor under Drive with property Text gives Drive.Motor.Speed.Text, and
    /// with no parent it gives Speed.Text.
    /// </summary>
    private static string CreateId(IProductDefinitionGraph productDefinitionGraph, InputElement inputElement,
        string textProperty)
    {
        var parent = productDefinitionGraph.GetParent(inputElement);
        // This is an exact type check, so subclasses of InformationOption take the general path.
        // In the Ipc family the InfoText segment replaces the element's name, and the grandparent
        // is not used.
        if (inputElement.GetType() == typeof(InformationOption) &&
            productDefinitionGraph.GetProductDefinition().ProductFamily == ProductFamilies.Ipc)
        {
            return parent != null ? $"{parent.Name}.{InfoText}.{textProperty}" : "InfoText." + textProperty;
        }

        if (parent != null)
        {
            var ancestor = productDefinitionGraph.GetParent(parent);
            if (ancestor != null)
            {
                return $"{ancestor.Name}.{parent.Name}.{inputElement.Name}.{textProperty}";
            }
            return $"{parent.Name}.{inputElement.Name}.{textProperty}";
        }

        return inputElement.Name + "." + textProperty;
    }

    public static void ExportProductTextDeliveryXml(IEnumerable<IProductDefinitionGraph> graphs, string destinationPath)
    {
        // Deferred: texts are only extracted when the XElement consumes them, so nothing is
        // extracted on the early return below.
        var textElements = graphs.SelectMany(TextElementsToXmlElements);

        var selectedProductTypes = graphs.Select(graph => graph.GetSelectedProductType())
            .Where(spt => spt is not null)
            .ToList();

        // If no graph has a selected product type, no file is written, even when texts exist.
        if (!selectedProductTypes.Any())
        {
            return;
        }

        var ptgInformation = string.Join(", ", selectedProductTypes.Select(pt => pt.Name));

        // The header comments hold the local date and time and the selected product type names
        // joined with commas.
        var xDocument = new XDocument(
            new XDeclaration("1.0", "UTF-8", null),
            new XComment("Produkt-Texte generiert am " + DateTime.Now.ToLongDateString() + ", " +
                         DateTime.Now.ToShortTimeString()),
            new XComment("(Quelldateien: " + ptgInformation + ")"),
            new XElement("Texts", textElements)
        );

        xDocument.Save(destinationPath);
    }

    public static IEnumerable<DeliveryElementTranslatableText> ExtractProductTexts(
        IProductDefinitionGraph productDefinitionGraph)
    {
        // Falls back to the first root node when no product type is selected; a selection named
        // Zuordnung yields no texts.
        var selected = productDefinitionGraph.GetSelectedProductType() ?? productDefinitionGraph.RootNodes.FirstOrDefault();
        if (selected?.Name == "Zuordnung")
        {
            return Enumerable.Empty<DeliveryElementTranslatableText>();
        }
        var isInProductTypeMode = productDefinitionGraph.GetSelectedProductType() is not null;

        // Read as (DefinedIn == ProductType) == isInProductTypeMode: with a selected product type
        // only product-type-level elements are kept, otherwise only the others.
        var inputElements = productDefinitionGraph.Nodes.OfType<InputElement>()
            .Where(de => de.DefinedIn == ProductLevels.ProductType == isInProductTypeMode);

        var internalOptions = inputElements.OfType<Option>().Where(option => option.Internal).ToList();

        return inputElements.Except(internalOptions).ToList()
            .SelectMany(inputElement => ExtractProductTexts(inputElement, productDefinitionGraph)).ToList();
    }

    private static IEnumerable<DeliveryElementTranslatableText> ExtractProductTexts(InputElement inputElement,
        IProductDefinitionGraph productDefinitionGraph)
    {
        // Keeps only properties whose value is a non-empty string; a non-string value becomes null
        // through the as cast and is skipped.
        return GetTextPropertiesForType(inputElement)
            .Where(textProperty => !string.IsNullOrEmpty(inputElement.GetProperty(textProperty) as string))
            .Select(textProperty => new DeliveryElementTranslatableText(productDefinitionGraph, inputElement,
                textProperty, CreateId(productDefinitionGraph, inputElement, textProperty),
                inputElement.GetProperty(textProperty) as string, GetTranslations(inputElement, textProperty))).ToList();
    }

    private static XElement GetTextElement(DeliveryElementTranslatableText translatableText)
    {
        // The exported TextId combines the element's Id with the property name, not the name-based
        // id from CreateId.
        var idAttribute = new XAttribute(Id,
            translatableText.InputElement.Id + "." + translatableText.TextProperty);
        var textElement = new XElement("Text", idAttribute);

        foreach (var language in translatableText.Languages)
        {
            var translationElement = new XElement("Translation",
                new XAttribute(Language, language),
                new XAttribute(TextValue, translatableText.GetText(language))
            );
            textElement.Add(translationElement);
        }

        return textElement;
    }

    /// <summary>
    /// Arms are tested in order, so a type matching an earlier pattern gets that arm's list.
    /// Unlisted types get no properties and so no texts.
    /// </summary>
    private static IEnumerable<string> GetTextPropertiesForType(InputElement inputElement) =>
        inputElement switch
        {
            HeaderOption or Model.Article.Article or InformationOption or ListOptionBase or OptionBool or OptionNumber or OptionStubGraphic =>
                ["Text", "Description"],
            ArticleGroup => ["Description"],
            OptionText => ["Text", "Description", "Value"],
            OptionListValue => ["Value"],
            PreConfiguredIpc => ["Name"],
            Model.Structure.Group => ["Text", "Description"],
            IpcProperties => ["BasicEquipment"],
            _ => []
        };

    public static TranslatedTextElement? GetEnglishTranslation(InputElement inputElement, string textProperty) =>
        GetTranslations(inputElement, textProperty)
            .FirstOrDefault(translation => translation.LanguageCode == "en");

    private static IEnumerable<TranslatedTextElement> GetTranslations(InputElement inputElement, string textProperty) =>
        inputElement.GetOutgoingEdges(AggregationType.Composition).Select(edge => edge.Target)
            .OfType<TranslatedTextElement>().Where(tte => tte.TextProperty == textProperty);

    /// <summary>
    /// Unlike the overload above, ignores the property and returns the first English translation
    /// among all composition children.
    /// </summary>
    public static TranslatedTextElement? GetEnglishTranslation(InputElement inputElement) =>
        inputElement.GetOutgoingEdges(AggregationType.Composition).Select(edge => edge.Target)
            .OfType<TranslatedTextElement>().FirstOrDefault(translation => translation.LanguageCode == "en");

    private static IEnumerable<XElement> TextElementsToXmlElements(IProductDefinitionGraph graph)
    {
        // Texts with an empty German (de) text are dropped.
        return ExtractProductTexts(graph)
            .Where(tte => !string.IsNullOrEmpty(tte.GetText("de"))).Select(GetTextElement);
    }

    /// <summary>
    /// Lazy iterator: each root child that has a TextId becomes one text as the caller enumerates.
    /// A missing root yields nothing.
    /// </summary>
    public static IEnumerable<IpcApplicationTranslatableText> ExtractApplicationTexts(XDocument appTextXml)
    {
        var translatedElements = appTextXml.Root?.Elements() ?? [];
        foreach (var translatedElement in translatedElements)
        {
            var textId = translatedElement.Attribute(Id)?.Value;
            if (textId == null)
                continue;
            var defaultTranslation = string.Empty;
            var translations = new List<TranslatedTextElement>();
            foreach (var translation in translatedElement.Elements())
            {
                var language = translation.Attribute(Language)?.Value;
                var value = translation.Attribute(TextValue)?.Value;
                if (language == null || value == null)
                    continue;
                // A later de entry overwrites an earlier one; every other language is kept as an
                // IctAppText translation.
                if ("de" == language)
                {
                    defaultTranslation = value;
                }
                else
                {
                    translations.Add(new TranslatedTextElement("IctAppText", value, language));
                }
            }

            // Entries without German text are not returned, so their other translations are
            // dropped too.
            if (!string.IsNullOrEmpty(defaultTranslation))
            {
                yield return new IpcApplicationTranslatableText(translatedElement, "IctAppText", textId,
                    defaultTranslation, translations);
            }
        }
    }
}
