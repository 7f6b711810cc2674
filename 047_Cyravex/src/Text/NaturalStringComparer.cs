using System;
using System.Collections.Generic;
using System.Text;

namespace Cyravex.Text
{
  /// <summary>
  /// A natural string comparer
  /// </summary>
  /// <remarks>
  /// A "natural" string sorter places more importance on the embedded numbers than one
  /// would naturally expect. For example, in Windows Explorer, files are sorted by
  /// the embedded number rather than by their textual content only.
  /// 
  /// The "natural" format uses these rules:
  /// - split text into string, number, string, number, etc. sections
  /// - compare sections sequentially
  /// - compare number sections by numeric values
  /// - compare alphabetical sections by string comparison
  /// - shorter string sorts before longer when all compared characters are the same
  /// </remarks>
  public class NaturalStringComparer : IComparer<string>
  {
    /// <summary>
    /// Whitespace only separates tokens and is never compared. Throws NullReferenceException for a
    /// null argument.
    /// </summary>
    public int Compare(string lhs, string rhs)
    {
      using (var lhse = Tokenize(lhs).GetEnumerator())
      using (var rhse = Tokenize(rhs).GetEnumerator())
        while (true)
        {
          var lhsegmv = lhse.MoveNext();
          var rhsegmv = rhse.MoveNext();
          if (lhsegmv && rhsegmv)
          {
            var segleftLength = lhse.Current.Text.Length;
            var segRightLength = rhse.Current.Text.Length;

            if (lhse.Current.TokenType == TokenTypes.Number
                && rhse.Current.TokenType == TokenTypes.Number)
            {
              var numberCompare = lhse.Current.Number.CompareTo(rhse.Current.Number);
              if (numberCompare != 0)
                return numberCompare;

              // For equal numbers, the longer text sorts first, so "007" comes before "7".
              if (segleftLength > segRightLength) return -1;
              if (segRightLength > segleftLength) return 1;

              continue;
            }

            // Text, and mixed text/number pairs, compare case-insensitively with the invariant
            // culture.
            var ret = string.Compare(lhse.Current.Text, rhse.Current.Text, StringComparison.InvariantCultureIgnoreCase);
            if (ret != 0) return ret;

            continue;
          }

          // When all shared tokens are equal, the string with more tokens sorts after.
          if (lhsegmv) return 1;
          if (rhsegmv) return -1;
          return 0;
        }
    }

    private static IEnumerable<Token> Tokenize(string value)
    {
      var buff = new StringBuilder();
      TokenTypes? tokenType = null;
      for (var index = 0; index < value.Length; ++index)
      {
        var current = value[index];

        if (char.IsWhiteSpace(current))
        {
          if (0 < buff.Length && tokenType.HasValue)
          {
            yield return new Token(tokenType.Value, buff.ToString());

            buff.Clear();
            tokenType = null;
          }
          continue;
        }

        if (char.IsDigit(current))
        {
          if (tokenType != TokenTypes.Number && 0 < buff.Length && tokenType.HasValue)
          {
            yield return new Token(tokenType.Value, buff.ToString());
            buff.Clear();
          }

          tokenType = TokenTypes.Number;
          buff.Append(current);
          continue;
        }

        // A '.' or ',' between digits stays in the number, so "1.5" is a single token.
        if ((current == '.' || current == ',')
            && tokenType == TokenTypes.Number
            && value.Length > index + 1
            && char.IsDigit(value[index + 1])
        )
        {
          buff.Append(current);
          continue;
        }

        if (tokenType != TokenTypes.String && 0 < buff.Length && tokenType.HasValue)
        {
          yield return new Token(tokenType.Value, buff.ToString());
          buff.Clear();
        }

        tokenType = TokenTypes.String;
        buff.Append(current);
      }
    
      // The last token is written out when the input ends.
      if (0 < buff.Length && tokenType.HasValue)
        yield return new Token(tokenType.Value, buff.ToString());
    }
  }
}
