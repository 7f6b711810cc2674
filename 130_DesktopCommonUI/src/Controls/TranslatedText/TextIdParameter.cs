namespace Desktop.Common.UI.Controls.TranslatedText
{
  /// <summary>
  /// Wrap a lookup for text identified by the specified id
  /// </summary>
  public class TextIdParameter : TextParameter
  {
  }
}
