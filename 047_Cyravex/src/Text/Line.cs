/*
 * Holds a list of words and renders them as one text line, with single spaces between words and a
 * newline at the end. Increment lets derived lines advance a word by calling its Inc repeatedly.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Cyravex.Text
{
  [DebuggerDisplay("{ToString()}")]
  public class Line
  {
    private IList<IWord> _words;

    protected void Increment(Word word, int increment)
    {
      for (var i = 0; i < increment; i++)
        word.Inc();
    }

    public IList<IWord> Words {
      // The list is created on first access, so Words never returns null and words can be added
      // before anything else touches it.
      get { return _words ?? (_words = new List<IWord>()); }
    }

    public override string ToString()
    {
      var str = new StringBuilder();

      foreach (var word in Words)
      {
        if (0 < str.Length)
          str.Append(" ");

        str.Append(word.ToString());
      }

      str.AppendLine();

      return str.ToString();
    }
  }
}
