using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Desktop.Common.UI.Frontend.Helpers;

/// <summary>
/// Helper class to handle the parsing and formatting of an Order Number for searching.
/// </summary>
public static class SearchOrderNumberHelper
{
  /// <summary>
  /// Validate if the search for article input string contains only allowed values.
  /// The input string from user can contain only:
  ///  - digits, letters, white spaces and hyphens; OR
  ///  - wildcard characters '.', '?' and '+' which are used to extend a Base type order number.
  /// </summary>
  /// <param name="orderNumber">Order number input from the user</param>
  /// <returns> True if the order number contains only the allowed chars, else false.</returns>
  public static bool IsInputForSearchingOrderNumberValid(string orderNumber)
  {
    // The star quantifier accepts an empty string; \s also admits tabs and line breaks, not just
    // spaces.
    var regex = new Regex(@"^[0-9A-Za-z\.\?\+\-\s]*$"); // get only 0..9, a..z and A..Z,s.,?,+,-, 
    // Regex.IsMatch throws ArgumentNullException for a null input.
    return regex.IsMatch(orderNumber);
  }


  /// <summary>
  /// Format the search for article input string to fulfill the requirements for searching:
  ///  - remove leading white spaces from the string;
  ///  - convert to upper case; AND
  ///  - replace old wildcards with new wildcards '?' for Base Type and Options.
  /// </summary>
  /// <param name="orderNumberFromUser"></param>
  /// <returns></returns>
  public static (bool success, string baseTypeOrderNumber, IList<string> shortOptions) FormatOrderNumberForDomain(
    string orderNumberFromUser)
  {
    var success = IsInputForSearchingOrderNumberValid(orderNumberFromUser);
    if (!success)
    {
      // On invalid input the caller gets empty, non-null results, so it can check the flag without
      // null tests.
      return (false, string.Empty, new List<string>());
    }

    // Order matters: upper-casing first makes "-z" match "-Z" too, and every '.' becomes '?'
    // before splitting. For example "6ug4612-8k." becomes "6UG4612-8K?".
    var (mlfbString, optionsString, _) = ArticleWithQuantity.SplitOrderNumberAndShortOptions(
      orderNumberFromUser.ToUpper().TrimStart().Replace('.', '?')        // replace '.' wildcards by question marks
                         .Replace("-Z", " ")); // M-Option must be followed by a space

    var baseTypeOrderNumber = ArticleWithQuantity.RemoveHyphens(mlfbString); // Cut off the '-'
    var shortOptionsList    = ArticleWithQuantity.SplitShortOptionsToList(optionsString);

    return (true, baseTypeOrderNumber, shortOptionsList);
  }

  /// <summary>
  /// Return the BaseTypeOrderNumber completed with '?' up to 16 characters.
  /// Due to restrictions in BTOX addition of the wildcards to BaseType+shortOptions is not correct. E.g. 6UG4612-8K? D Z PR0+K10+K37 with shortOptions Z
  /// cannot be searched with "baseType+Options" but BT+Position+Options, i.e. 6UG4612-8K? D Z PR0+K10+K37
  /// </summary>
  /// <param name="baseTypeOrderNumber"></param>
  /// <returns></returns>
  public static string FillBaseTypeOrderNumberIfIncomplete(string baseTypeOrderNumber)
  {
    // Inputs of 16 or more characters are returned unchanged, never truncated.
    if (baseTypeOrderNumber.Length >= 16)
    {
      return baseTypeOrderNumber; // nothing to fill up
    }

    var length             = baseTypeOrderNumber.Length;
    // For example a 10-character base type gets six '?' appended, giving 16 characters.
    var baseTypeOrderEnder = new string('?', 16 - length);

    return baseTypeOrderNumber + baseTypeOrderEnder;
  }
}
