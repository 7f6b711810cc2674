/*
 * Joins a sequence of strings into one string with a separator between items, using a fixed
 * default separator when none is given. Null arguments throw, and an empty sequence yields an
 * empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Cyravex.Text
{
  public class MultiValueStringHelper
  {
    public static string Merge(IEnumerable<string> subStrings)
    {
      return Merge(subStrings, "#-;-#");
    }

    public static string Merge(IEnumerable<string> subStrings, string separator)
    {
      if (subStrings == null)
        throw new ArgumentNullException("subStrings");
      if (separator == null)
        throw new ArgumentNullException("separator");

      var index = 0;
      var sb = new StringBuilder();

      foreach (var substr in subStrings)
      {
        // index only flags whether the first item has been written. For example, {"a","b"} with
        // ";" gives "a;b", with no leading or trailing separator.
        if (index == 0)
        {
          sb.Append(substr);
          index = 1;
        }
        else
        {
          sb.Append(separator);
          sb.Append(substr);
        }
      }

      return sb.ToString();
    }
  }
}
