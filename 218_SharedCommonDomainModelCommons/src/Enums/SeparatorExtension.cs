/*
 * Turns a separator choice into the text placed between items, spaces included.
 */
namespace Shared.Common.DomainModel.Commons.Enums;

public static class SeparatorExtension
{
    public static string GetSeparatorText(this Separator separator)
    {
        // Starts as an empty string, so a value with no matching case returns empty text rather
        // than throwing.
        var text = "";
        switch (separator)
        {
            case Separator.Comma:
                text = ", ";
                break;
            case Separator.Hyphen:
                text = " - ";
                break;
            case Separator.ForwardSlash:
                text = " / ";
                break;
            case Separator.Backslash:
                text = " '' ";
                break;
            case Separator.Empty:
                text = " ";
                break;
        }

        return text;
    }
}
