/*
 * Chooses which text to show: Name, Description, Mlfb, or Name combined with Mlfb.
 */
namespace Cyravex.Plugin.Wpf.Controls;

public enum MlfbTextMode
{
    Name,
    Description,
    Mlfb,
    NameAndMlfb
}
