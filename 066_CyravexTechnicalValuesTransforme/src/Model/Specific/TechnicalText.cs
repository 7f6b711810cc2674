/*
 * Immutable technical text identified by Id and Language. ToString prints all three fields and
 * writes NULL for any that is null or empty, e.g. "Id=X, Language=NULL, Text=NULL".
 */
namespace Cyravex.TechnicalValuesTransformer.Core.Model.Specific;

internal class TechnicalText : ITechnicalText
{
    public TechnicalText(string id, string language, string text)
    {
        Id = id;
        Language = language;
        Text = text;
    }

    public override string ToString()
    {
        var idText = !string.IsNullOrEmpty(Id) ? Id : "NULL";
        var languageText = !string.IsNullOrEmpty(Language) ? Language : "NULL";
        var textText = !string.IsNullOrEmpty(Text) ? Text : "NULL";

        return $"{nameof(Id)}={idText}, {nameof(Language)}={languageText}, {nameof(Text)}={textText}";
    }

    public string Id { get; }
    public string Language { get; }
    public string Text { get; }
}
