using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.DomainModel.Commons;

/// <summary>
/// Provides methods to handle order numbers.
/// It actually handles (combined) MLFB strings and optionally splits the MLFB into a base type of order number,
/// (e.g. 3ZX1281-7TA30-3AA2) and short options, which is a collection of ordering options, which can be switches only, or
/// combined option identifiers such as 'MM13'.
/// </summary>
public class OrderNumberOperations
{
    /// <summary>
    /// Creates an instance of the OrderNumberOperations class.
    /// </summary>
    /// <param name="orderNumber">The base type order number (e.g. 3ZX1281-7TA30-3AA2 </param>
    /// <param name="shortOptions">The collection of short options (as individual switches or combined option codes).</param>
    public OrderNumberOperations( string orderNumber, IEnumerable<string> shortOptions )
    {
      _orderNumber = orderNumber;
      _shortOptions = new HashSet<string>();
      _shortOptions.UnionWith(shortOptions);
      _shortOptions.RemoveWhere(string.IsNullOrEmpty);
      _extensionLines = new HashSet<string>();
    }

    /// <summary>
    /// Creates an instance of the OrderNumberOperations class.
    /// </summary>
    /// <param name="orderNumbersWithShortOptionsAndExtensionLines">The combined combined (MLFB) string containing the 'basic' order number (e.g. 3ZX1281-7TA30-3AA2 ), and
    /// short options, e.g. 3ZX1281-7TA30-3AA2 Z MM13 Z09+O11.</param>
    public OrderNumberOperations( string orderNumbersWithShortOptionsAndExtensionLines )
    {
		  // The set drops duplicate option codes, so "Z09+Z09" keeps one entry.
		  _shortOptions = new HashSet<string>();
      var orderNumber = orderNumbersWithShortOptionsAndExtensionLines ?? string.Empty;
      var shortOptionsText = string.Empty;
      if (!string.IsNullOrEmpty( orderNumbersWithShortOptionsAndExtensionLines ))
      {
        (var pos, var length) = FindOptionsSeparator( orderNumbersWithShortOptionsAndExtensionLines );
        // With no separator the whole text stays the order number and no short options are parsed.
        if (pos >= 0)
        {
          orderNumber = orderNumbersWithShortOptionsAndExtensionLines[..pos].Trim();
          shortOptionsText = orderNumbersWithShortOptionsAndExtensionLines[(pos + length)..];
          var braceIdx = shortOptionsText.IndexOf( ExtensionLineDelimiter );
          if (braceIdx >= 0)
            shortOptionsText = shortOptionsText[..braceIdx];
        }
      }
      _extensionLines = [];

      // Each piece after a '{' gets the '{' put back and trailing blanks trimmed, so "X {a} {b}"
      // yields "{a}" and "{b}".
      if (orderNumbersWithShortOptionsAndExtensionLines?.Contains( '{' ) == true)
      {
        // split at position of '{', take all extension lines
        var extensionLines = orderNumbersWithShortOptionsAndExtensionLines
          .Split(ExtensionLineDelimiter)
          .ToList();
        // remove first (= order number + short options)
        extensionLines.RemoveAt(0);
        if (0 < extensionLines.Count )
        {
          foreach (var extensionLine in extensionLines)
          {
            _extensionLines.Add((ExtensionLineDelimiter + extensionLine).TrimEnd(ShortOptionsDelimiterBlank));
          }
        }
      }

      _orderNumber = orderNumber;
      // The options text splits on blanks and '+', so "Z MM13 Z09+O11" gives Z, MM13, Z09 and O11.
      _shortOptions.UnionWith(SplitShortOptions(shortOptionsText));
    }

	/// <summary>
	/// Tries to find the MLFB short option separator.
	/// If the input string contains the typical short option separator '-Z', this is used,
	/// otherwise a blank ' ' is searched.
	/// </summary>
	internal static (int pos, int length) FindOptionsSeparator(string orderNumbersWithShortOptions)
	{
		if( string.IsNullOrEmpty( orderNumbersWithShortOptions ) )
      return (-1, 0);

		// Ordinal search, so culture rules never change where "-Z" is found.
		int idx = orderNumbersWithShortOptions.IndexOf( ExtensionToken1, StringComparison.Ordinal );
		if( 0 <= idx )
			return (idx, ExtensionToken1.Length);
		idx = orderNumbersWithShortOptions.IndexOf( ExtensionToken2, StringComparison.Ordinal );
		return (idx, ExtensionToken2.Length);
	}

    /// <summary>
    /// Gets the base order number.
    /// </summary>
    /// <returns>The base order number as string.</returns>
    public string GetOrderNumber()
    {
      return _orderNumber;
    }

    /// <summary>
    /// Gets the composite order number (consisting of base order number and short options).
    /// </summary>
    /// <returns>The composite order number as string (with ' ' delimiter) between short options.</returns>
    public string GetOrderNumberWithShortOptionsAsString()
    {
      return GetOrderNumberWithShortOptionsAsStringInternal(ShortOptionsDelimiterBlank);
    }

    /// <summary>
    /// Gets the composite order number (consisting of base order number and short options).
    /// </summary>
    /// <returns>The composite order number as string where short options are separated by 'delimiter'.</returns>
    public string GetOrderNumberWithShortOptionsAsString(char delimiter2Use)
    {
      return GetOrderNumberWithShortOptionsAsStringInternal( delimiter2Use );
    }

    internal string GetOrderNumberWithShortOptionsAsStringInternal(char delimiter2Use)
    {
      var separatorNeeded = GetSeparatorNeededForShortOptions();
      return GetOrderNumber() + separatorNeeded + GetShortOptionsAsString(delimiter2Use);
    }
    private string GetSeparatorNeededForShortOptions()
    {
      // With no short options the order number is returned alone, with no separator.
      if (_shortOptions.Count <= 0)
        return string.Empty;
      // Only when every option has the form letter-digit-letter (e.g. "A1B") is a single blank
      // used; any other option needs the "-Z " marker.
      return AreAllShortOptionsOfTypeAna(_shortOptions)
        ? " "
        : "-Z ";
    }
    internal static bool AreAllShortOptionsOfTypeAna(IEnumerable<string> shortOptions)
    {
      if (shortOptions == null)
        throw new ArgumentNullException("shortOptions");
      var shortOptionsList = shortOptions.ToList();
      // An empty list counts as not all letter-digit-letter.
      if (shortOptionsList.Count <= 0)
        return false;
      var regex = new Regex("^[A-Za-z][0-9][A-Za-z]$");
      foreach (var shortOption in shortOptionsList)
      {
          // Options are trimmed before matching, so surrounding blanks do not fail the pattern.
          if (!regex.IsMatch(shortOption.Trim()))
            return false;
      }
      return true;
    }

    /// <summary>
    /// Gets the extension lines of the composite order number (consisting of base order number and short options).
    /// </summary>
    /// <returns>The extensionlines.</returns>
    public IEnumerable<string> GetExtensionLines()
    {
      return _extensionLines;
    }

    /// <summary>
    /// Gets the collection of short options.
    /// </summary>
    /// <returns>The collection of short option codes.</returns>
    public IEnumerable<string> GetShortOptions()
    {
      return _shortOptions;
    }

    /// <summary>
    /// Gets the short options part of the composite order number.
    /// </summary>
    /// <returns>The short option codes separated by blanks.</returns>
    public string GetShortOptionsAsString()
    {
      return GetShortOptionsAsStringInternal(ShortOptionsDelimiterBlank);
    }

    /// <summary>
    /// Gets the short options part of the composite order number.
    /// </summary>
    /// <returns>The short option codes separated by 'delimiter2Use'.</returns>
    public string GetShortOptionsAsString(char delimiter2Use)
    {
      return GetShortOptionsAsStringInternal(delimiter2Use);
    }

    internal string GetShortOptionsAsStringInternal(char delimiter2Use)
    {
      var shortOptionsString = "";
      if (0 < _shortOptions.Count)
      {
        var builder = new StringBuilder();
        // The output order follows the set's enumeration, which is not tied to insertion order.
        foreach (var shortOption in _shortOptions)
        {
          if (0 < builder.Length)
          {
            builder.Append( delimiter2Use );
          }
          builder.Append( shortOption );
        }
        shortOptionsString = builder.ToString();
      }
      return shortOptionsString;
    }

    /// <summary>
    /// Combines a list of short options into a string with the specified delimiter.
    /// </summary>
    public static string GetShortOptionsAsString(List<string> shortOptions, char delimiter2Use)
    {
      var shortOptionsString = "";
      if (0 < shortOptions.Count)
      {
        var builder = new StringBuilder();
        foreach (var shortOption in shortOptions)
        {
          if (0 < builder.Length)
          {
            builder.Append(delimiter2Use);
          }
          builder.Append(shortOption);
        }
        shortOptionsString = builder.ToString();
      }
      return shortOptionsString;
    }

    /// <summary>
    /// Indicates whether the second order number can be merged with the base order number.
    /// </summary>
    /// <remarks>
    /// Two characters can be merged if all positions have the same character or if one of the characters is a '.'
    /// </remarks>
    /// <param name="baseOrderNumber">The base order number.</param>
    /// <param name="orderNumber2Merge">The second order number.</param>
    /// <returns>true if the two order numbers can be merged; otherwise false.</returns>
    public static bool IsMergeable(string baseOrderNumber, string orderNumber2Merge)
    {
      if (baseOrderNumber == null)
        return false;
      if (orderNumber2Merge == null)
        return false;
      if (baseOrderNumber.Length != orderNumber2Merge.Length)
        return false;
      for (int i = 0; i < baseOrderNumber.Length; ++i)
      {
        char b = baseOrderNumber[i];
        char b2 = orderNumber2Merge[i];
        // '.' and '?' on either side act as wildcards; only two different concrete characters
        // block a merge.
        if (b != b2 && '.' != b && UNKNOWN_IDENTIFIER != b && '.' != b2 && UNKNOWN_IDENTIFIER != b2)
          return false;
      }
      return true;
    }

    /// <summary>
    /// Merges the input order number with this instance.
    /// </summary>
    /// <param name="orderNumber2Merge">The input order number.</param>
    /// <returns>true if the input order number could be merged; otherwise false.</returns>
    public bool Merge(OrderNumberOperations? orderNumber2Merge)
    {
      if( orderNumber2Merge == null ) return false;

      // The instance changes only on success; a failed merge leaves order number and options
      // untouched, and extension lines are never merged.
      if( TryMerge( _orderNumber, orderNumber2Merge._orderNumber, out var orderNumber ) )
      {
        _orderNumber = orderNumber;
        if (orderNumber2Merge.GetShortOptions().Any())
          _shortOptions.UnionWith(orderNumber2Merge.GetShortOptions());
        return true;
      }
      return false;
    }


    /// <summary>
    /// Tries to merge two short order numbers and provides the resulting order number.
    /// </summary>
    /// <param name="baseOrderNumber">The base order number.</param>
    /// <param name="orderNumber2Merge">The order number to merge.</param>
    /// <param name="resultingOrderNumber">The resulting order number.</param>
    /// <returns>true if both order numbers could be merged; otherwise false.</returns>
    public static bool TryMerge(string baseOrderNumber, string orderNumber2Merge, out string resultingOrderNumber)
    {
      resultingOrderNumber = null;
      if( baseOrderNumber == null ) return false;
      if( orderNumber2Merge == null ) return false;
      if( baseOrderNumber.Length != orderNumber2Merge.Length ) return false;
      var chars = new char[baseOrderNumber.Length];
      for( var i = 0; i < baseOrderNumber.Length; ++i )
      {
        var c1 = baseOrderNumber[i];
        var c2 = orderNumber2Merge[i];
        // A concrete character beats '.', and anything beats '?'. So "3.?" with "?A." gives "3A.",
        // and '.' against '?' keeps the '.'.
        if( c1 == c2 )
          chars[i] = c1;
        else if( '.' == c1 && UNKNOWN_IDENTIFIER != c2 )
          chars[i] = c2;
        else if( UNKNOWN_IDENTIFIER != c1 && '.' == c2 )
          chars[i] = c1;
        else if( UNKNOWN_IDENTIFIER == c1 )
          chars[i] = c2;
        else if( UNKNOWN_IDENTIFIER == c2 )
          chars[i] = c1;
        else
          return false;
      }
      resultingOrderNumber = new string( chars );
      return true;
    }

    /// <summary>
    /// Splits the short order options by blanks and '+' signs.
    /// </summary>
    /// <param name="shortOptions">The short options.</param>
    /// <returns>The list of short options split by blanks and '+' signs.</returns>
    public static List<string> SplitShortOptions(string? shortOptions)
    {
      if( string.IsNullOrEmpty( shortOptions ) )
        return new List<string>();
      // Repeated blanks or '+' produce no empty entries.
      return new List<string>( shortOptions.Split( StringSplitDelimiters, StringSplitOptions.RemoveEmptyEntries ) );
    }

    /// <summary>
    /// Validates an MLFB of type Base.
    /// </summary>
    public static bool IsBaseTypeOrderNumberValid(string orderNumber)
    {
      // Only digits, uppercase letters, '.' and '?' are allowed. The empty string also matches.
      Regex regex = new Regex( "^[0-9A-Z\\.\\?]*$" );
      return regex.IsMatch( orderNumber );
    }

    /// <summary>
    /// Mergers an order number with the short options and eventually extension codes.
    /// </summary>
    public static string
      GetOrderNumberAndShortOptions(
      string orderNumber,
      string? shortOptions )
    {
      var op = new OrderNumberOperations( orderNumber, SplitShortOptions( shortOptions ) );
      return op.GetOrderNumberWithShortOptionsAsString();
    }

    /// <summary>
    /// Matches short options of client array and the specific db value.
    /// </summary>
    /// <param name="client">array of required short options.</param>
    /// <param name="db">db specific text of short options.</param>
    /// <param name="dbExclusions">db specific text of short options exclusions.</param>
    /// <returns>true or false.</returns>
    public static bool MatchShortOptionsExtended(string? client, string? db, string? dbExclusions)
    {
      // Two empty rule sides count as a match.
      if (string.IsNullOrEmpty(client) && string.IsNullOrEmpty(db))
        return true;
      var shortOptionsList4Action = ExtractShortOptions(client).shortOptionsList;
      // check result matches any of the exclusions
      if (shortOptionsList4Action.Any())
      {
        // A client option that is mergeable with any exclusion rejects the rule. Wildcards count
        // here, so "M?" excludes "M1".
        var exclusionsList = ExtractShortOptions(dbExclusions).shortOptionsList;
        foreach (var exclusion in exclusionsList)
        {
          if (shortOptionsList4Action.Any(x => IsMergeable(x, exclusion)))
            return false;
        }
      }

      var (shortOptionsList, negated) = ExtractShortOptions(db);
      // A db rule of just "*" matches any client that passed the exclusions, even an empty one.
      if (negated && shortOptionsList.Count == 0)
        return true;
      if (string.IsNullOrEmpty(client) || string.IsNullOrEmpty(db))
        return false;
      foreach (var it in shortOptionsList)
      {
        // Each db option must equal one of the client option codes.
        if (!shortOptionsList4Action.Contains(it))
          return false;
      }
      // With "*", the client may carry options beyond the db list.
      if (negated)
        return true;
      // Without "*", every client option must also appear in the db text, so both sides must
      // contain each other.
      foreach (var it in shortOptionsList4Action)
      {
        if (!shortOptionsList.Contains(it))
          return false;
      }
      return true;
    }

    /// <summary>
    /// extracts negation and short options.
    /// </summary>
    public static (IList<string> shortOptionsList, bool negated) ExtractShortOptions(string? shortOptionsText)
    {
      //Supporting * in shortOptionsText to set rule anyway
      List<string> shortOptionsList = SplitShortOptions(shortOptionsText);
      // "*" only marks the rule. It is removed so it is never matched as an option code.
      var negated = shortOptionsList.Contains(AllSpecificationIdentifier);
      if (negated)
        shortOptionsList.RemoveAll(x => x == AllSpecificationIdentifier);
      return (shortOptionsList.ToList(), negated);
    }

    /// <summary>
    /// Checks the specified character in an order number identified by its index.
    /// </summary>
    public static bool CheckCharInOrderNumber( string orderNumber, int index, char value)
    {
      // An out-of-range index returns false instead of throwing.
      if (string.IsNullOrEmpty(orderNumber) || orderNumber.Length <= index || index < 0)
      {
        return false;
      }
      return orderNumber.ElementAt(index).Equals(value);
    }

    /// <summary>
    /// Returns composed string with ordernumber and short options and parts of extension texts.
    /// </summary>
    public static string GetCompleteOrderNumberWithExtensionTexts(ProductId productId)
    {
      return GetCompleteOrderNumberWithExtensionTexts(productId.OrderNumber, productId.ShortOptions, productId.ExtensionTexts);
    }

    /// <summary>
    /// Returns composed string with ordernumber and short options and parts of extension texts.
    /// </summary>
    public static string GetCompleteOrderNumberWithExtensionTexts(string orderNumber, string? shortOptions, string? extensionTexts)
    {
      var completeOrderNumber = new StringBuilder();

      var op = new OrderNumberOperations(orderNumber, SplitShortOptions(shortOptions));
      completeOrderNumber.Append(op.GetOrderNumberWithShortOptionsAsString());
      if (!string.IsNullOrEmpty(extensionTexts))
      {
        // A single blank separates extension texts from the order number and options.
        completeOrderNumber.Append(" ");
        completeOrderNumber.Append(extensionTexts);
      }

      return completeOrderNumber.ToString();
    }

    /// <summary>
    /// Compares OrderNumberOperations for equality with another instance.
    /// </summary>
    /// <param name="other">The instance to compare with.</param>
    /// <returns>true if instances are equal, otherwise false.</returns>
    public bool IsEqual(OrderNumberOperations other)
    {
      if (_orderNumber != other._orderNumber)
        return false;
      // Short options and extension lines compare as sets, so order and duplicates do not matter.
      if (!_shortOptions.SetEquals(other._shortOptions))
        return false;
      if (!_extensionLines.SetEquals(other._extensionLines))
        return false;
      return true;
    }

    #region private members

    static readonly char[] StringSplitDelimiters = [ ShortOptionsDelimiterBlank, ShortOptionsDelimiterPlus ];
    public const char ShortOptionsDelimiterBlank = ' ';
    public const char ShortOptionsDelimiterPlus = '+';

    private const char ExtensionLineDelimiter = '{';
    private const string ExtensionToken1 = "-Z";
    private const string ExtensionToken2 = " ";
    private const char UNKNOWN_IDENTIFIER = '?';
    private const string AllSpecificationIdentifier = "*";

    private string _orderNumber;
    private readonly HashSet< string > _shortOptions;
    private readonly HashSet< string > _extensionLines;

    #endregion
  }
