namespace Desktop.Cable.UI.Frontend.Themes;

/// <summary>
/// Resource Dictionary.
/// </summary>
public partial class Generic : System.Windows.ResourceDictionary
{
}
