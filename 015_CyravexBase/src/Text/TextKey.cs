/*
 * Identifies a text by id, language and type, with value equality so it can serve as a dictionary
 * or set key. Two keys are equal when all three strings match ordinally.
 */
using System.Diagnostics;

namespace Cyravex.Base.Text;

[DebuggerDisplay($"Language={{{nameof(Language)}}}, TextId={{{nameof(TextId)}}}, TextType={{{nameof(TextType)}}}")]
public class TextKey
{
    public TextKey(string textId, string language, string textType)
    {
        TextId = textId;
        Language = language;
        TextType = textType;
    }

    public string Language { get; private set; }
    public string TextId { get; private set; }
    public string TextType { get; private set; }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is TextKey && this.Equals((TextKey)obj);
    }

    public bool Equals(TextKey other)
    {
        return string.Equals(TextId, other.TextId) &&
               string.Equals(Language, other.Language) &&
               TextType == other.TextType;
    }

    /// <summary>
    /// Mixes the three hashes by multiplying by 397 and XOR-ing, with null counting as 0. The
    /// unchecked block lets the multiplication wrap instead of throwing.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            return (((TextId != null ? TextId.GetHashCode() : 0) * 397) ^
                    (Language != null ? Language.GetHashCode() : 0)) * 397 ^
                   (TextType?.GetHashCode() ?? 0);
        }
    }
}
