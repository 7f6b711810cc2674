/*
 * Backs a translatable text with an XElement whose child elements carry Language and TextValue
 * attributes. German is compared against, and written to, the child whose Language is "de". After
 * base persistence, every persisted translation is mirrored into its matching child or into a new
 * Translation child. ElementId always carries the "Ipt." prefix.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Business.ProductDefinition.Helper.Xml;

public class IpcApplicationTranslatableText : BaseTranslatableText
{
    private const string IpcAppTextPrefix = "Ipt.";

    public IpcApplicationTranslatableText(XElement xElement, string textProperty, string elementId,
        string textGerman, IEnumerable<TranslatedTextElement> translatedTextElements)
        : base(textProperty, elementId, textGerman, translatedTextElements)
    {
        this._xElement = xElement;
        this.TextProperty = textProperty;
    }

    private readonly XElement _xElement;
    /// <summary>
    /// The base constructor already assigns ElementId through the overriding setter, so the prefix
    /// is applied at construction.
    /// </summary>
    private string _elementId;
    public override string ElementType => this.TextProperty;

    public override string ElementId
    {
        get => this._elementId;
        set
        {
            this._elementId = value;
            // For example, "Motor" becomes "Ipt.Motor" and "Ipt.Motor" is kept, but "Ipt." alone
            // is not longer than the prefix and becomes "Ipt.Ipt.".
            if (this._elementId.Length <= IpcAppTextPrefix.Length ||
                this._elementId.Substring(0, IpcAppTextPrefix.Length) != IpcAppTextPrefix)
            {
                this._elementId = IpcAppTextPrefix + this._elementId;
            }
        }
    }

    protected override bool HasEditedGermanText()
    {
        // Takes the first child of any name whose Language is "de"; a missing child or TextValue
        // is compared as an empty string.
        var translationElement =
            this._xElement.Elements()
                .FirstOrDefault(el => el.Attribute("Language")?.Value == "de");
        var germanText = string.Empty;
        if (translationElement != null)
        {
            germanText = translationElement.Attribute("TextValue")?.Value ?? string.Empty;
        }

        return this.GetText("de") != germanText;
    }

    protected override void PersistGermanText()
    {
        var translationElement =
            this._xElement.Elements()
                .FirstOrDefault(el => el.Attribute("Language")?.Value == "de");
        // A "de" child without a TextValue attribute is left alone, and a second Translation child
        // is added instead.
        if (translationElement?.Attribute("TextValue") != null)
        {
            translationElement.Attribute("TextValue")?.SetValue(this.GetText("de"));
        }
        else
        {
            this._xElement.Add(new XElement("Translation",
                new XAttribute("Language", "de"), new XAttribute("TextValue", this.GetText("de"))));
        }
    }

    public override void PersistTemporaryTexts()
    {
        // The base runs first so that newly created elements are included; every persisted
        // translation is then written, changed or not.
        base.PersistTemporaryTexts();
        foreach (var translatedTextElement in GetTranslationElements())
        {
            var translationElement =
                this._xElement.Elements()
                    .FirstOrDefault(el => el.Attribute("Language")?.Value == translatedTextElement.LanguageCode);
            if (translationElement?.Attribute("TextValue") != null)
            {
                translationElement.Attribute("TextValue")?.SetValue(translatedTextElement.Translation);
            }
            else
            {
                this._xElement.Add(new XElement("Translation",
                    new XAttribute("Language", translatedTextElement.LanguageCode), new XAttribute("TextValue", translatedTextElement.Translation)));
            }
        }
    }
}
