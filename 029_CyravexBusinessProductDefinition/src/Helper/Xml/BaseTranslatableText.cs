/*
 * Holds one text in several languages as two layers: temporary edits keyed by language code, and
 * persisted TranslatedTextElement objects. Reads prefer the temporary value. Edits are found by
 * comparing the two layers. PersistTemporaryTexts copies changed non-German texts into existing
 * elements or creates new ones. German ("de") is compared and saved through each subclass's
 * HasEditedGermanText and PersistGermanText. Every SetTemporaryText publishes a
 * TranslatableTextUpdatedMessage, so the constructor needs ServiceLocator.Current to provide an
 * IMessenger.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Messages;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.DesignPatterns;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;

namespace Cyravex.Business.ProductDefinition.Helper.Xml;

public abstract class BaseTranslatableText : ITranslatableText
{
    protected BaseTranslatableText(string textProperty, string elementId, string textGerman, IEnumerable<TranslatedTextElement> translatedTextElements)
    {
        this.ElementId = elementId;
        this.TextProperty = textProperty;
        this._translations = new Dictionary<string, string>();
        this._persistentTranslations = new Dictionary<string, TranslatedTextElement>();

        // German is seeded only as a temporary text, so GetText("de") always reads the temporary
        // layer.
        this.SetTemporaryText("de", textGerman);

        // Each given element fills both layers with the same text, so no non-German language
        // counts as edited right after construction; for a repeated language code the last element
        // wins.
        foreach (var element in translatedTextElements)
        {
            string languageCode = element.LanguageCode;
            this.SetTemporaryText(languageCode, element.Translation);
            this._persistentTranslations[languageCode] = element;
        }
    }
    
    public abstract string ElementType { get; }
    public virtual string ElementId { get; set; }
    public IEnumerable<string> Languages =>
        this._translations.Keys.Union(this._persistentTranslations.Keys);

    /// <summary>
    /// Resolved on first use and cached.
    /// </summary>
    protected IMessenger Messenger => this._messenger ??= ServiceLocator.Current.GetInstance<IMessenger>();

    private readonly Dictionary<string, TranslatedTextElement> _persistentTranslations;
    private readonly Dictionary<string, string> _translations;
    private IMessenger _messenger;
    public string TextProperty { get; set; }

    /// <summary>
    /// Replaces any persisted element already held for the language; subclasses override this to
    /// also attach the element elsewhere.
    /// </summary>
    protected virtual TranslatedTextElement CreateTranslatedTextElement(string languageIdentifier, string text)
    {
        this._persistentTranslations[languageIdentifier] = ProductDefinitionFactory.CreateTranslatedTextElement(this.TextProperty, languageIdentifier, text);
        return this._persistentTranslations[languageIdentifier];
    }

    /// <summary>
    /// Looks in the temporary layer, then in the persisted layer, and returns an empty string when
    /// neither has the language.
    /// </summary>
    public string GetText(string languageIdentifier)
    {
        if (!this._translations.ContainsKey(languageIdentifier))
        {
            if (!this._persistentTranslations.ContainsKey(languageIdentifier))
            {
                return string.Empty;
            }

            return this._persistentTranslations[languageIdentifier].Translation;
        }

        return this._translations[languageIdentifier];
    }

    public IEnumerable<TranslatedTextElement> GetTranslationElements()
    {
        return this._persistentTranslations.Values;
    }

    public bool HasEditedText(string languageIdentifier)
    {
        if ("de" == languageIdentifier)
        {
            return this.HasEditedGermanText();
        }

        return this.HasNonPersistedTranslation(languageIdentifier) || this.HasUpdatedTranslation(languageIdentifier);
    }
    
    protected abstract bool HasEditedGermanText();

    public bool HasEditedTexts()
    {
        // Only languages in the temporary layer are checked, since a language that only exists as
        // persisted has nothing edited.
        return this._translations.Keys.Any(this.HasEditedText);
    }

    private bool HasNonPersistedTranslation(string languageIdentifier)
    {
        return !this._persistentTranslations.ContainsKey(languageIdentifier) && this._translations.ContainsKey(languageIdentifier);
    }

    private bool HasUpdatedTranslation(string languageIdentifier)
    {
        // For example, persisted "Bolt" with temporary "Bolt" is not updated, while temporary
        // "Bolt M6" is.
        return this._persistentTranslations.ContainsKey(languageIdentifier) && this._translations.ContainsKey(languageIdentifier) && this._translations[languageIdentifier] != this._persistentTranslations[languageIdentifier].Translation;
    }

    protected abstract void PersistGermanText();

    public virtual void PersistTemporaryTexts()
    {
        if (this.HasEditedGermanText())
        {
            this.PersistGermanText();
        }

        foreach (var translation in this._translations)
        {
            var languageIdentifier = translation.Key;
            // German is skipped here because it was persisted above through the subclass.
            if ("de" == languageIdentifier || !this.HasEditedText(languageIdentifier))
            {
                continue;
            }

            if (this._persistentTranslations.ContainsKey(languageIdentifier))
            {
                this._persistentTranslations[languageIdentifier].Translation = this._translations[languageIdentifier];
            }
            else
            {
                this.CreateTranslatedTextElement(languageIdentifier, this._translations[languageIdentifier]);
            }
        }
    }

    public void SetTemporaryText(string languageIdentifier, string text)
    {
        this._translations[languageIdentifier] = text;
        this.Messenger.Publish<TranslatableTextUpdatedMessage>(new());
    }
}
