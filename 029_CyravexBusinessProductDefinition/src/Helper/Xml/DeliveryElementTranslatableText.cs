/*
 * Binds a translatable text to an InputElement. German lives in the element property named by
 * TextProperty, and new translations are also added to the graph under that element. ElementType
 * is the element's Type.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;

namespace Cyravex.Business.ProductDefinition.Helper.Xml;

public class DeliveryElementTranslatableText : BaseTranslatableText
{
    public DeliveryElementTranslatableText(
        IProductDefinitionGraph productDefinitionGraph,
        InputElement inputElement,
        string textProperty,
        string elementId,
        string textGerman,
        IEnumerable<TranslatedTextElement> translatedTextElements)
        : base(textProperty, elementId, textGerman, translatedTextElements)
    {
        this._graph = productDefinitionGraph;
        this.InputElement = inputElement;
    }

    private readonly IProductDefinitionGraph _graph;
    public override string ElementType => this.InputElement.Type;
    public InputElement InputElement { get; }

    protected override TranslatedTextElement CreateTranslatedTextElement(string languageIdentifier, string text)
    {
        // The base call records the element in the persisted layer; it is then linked to the input
        // element in the graph.
        var translatedTextElement = base.CreateTranslatedTextElement(languageIdentifier, text);
        this._graph.AddTranslatedText(this.InputElement, translatedTextElement);
        return translatedTextElement;
    }

    protected override bool HasEditedGermanText()
    {
        // The `as string` cast yields null for a missing or non-string property, so an empty
        // German text then counts as edited.
        return this.GetText("de") != this.InputElement.GetProperty(this.TextProperty) as string;
    }

    protected override void PersistGermanText()
    {
        this.InputElement.SetProperty(this.TextProperty, this.GetText("de"), true);
    }
}
