/*
 * Pulls the id out of a graph path key: "Node{Id=42}" splits on "Id=" into two parts, and "42}"
 * becomes "42".
 */
using System.Collections.Generic;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.Helpers
{
  internal static class ArticleChooserHelper
  {
    public static string ExtractGraphPathValueId(KeyValuePair<string, IScalarTypeDictionary<string, object>> graphPathValue)
    {
      var key = graphPathValue.Key;
      if (string.IsNullOrEmpty(key))
        return null;

      var splittedKey = key.Split(new[] { "Id=" }, System.StringSplitOptions.RemoveEmptyEntries);
      // A key with no "Id=", with two of them, or with nothing before it ("Id=5" leaves one part)
      // gives null.
      return splittedKey.Length != 2 ? null : splittedKey[1].Replace("}", "");
    }
  }
}
