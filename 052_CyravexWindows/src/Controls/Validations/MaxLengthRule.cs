using System;
using System.Globalization;
using System.Windows.Controls;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.Windows.Controls.Validations;

/// <summary>
/// Validation rule that checks if the maximal allowed string length is exeeded.
/// </summary>
public class MaxLengthRule : ValidationRule
{
    #region Constants

    private const string MaxLengthExceed = "The total length is limited to {0} characters.";

    private const string MaxLengthExceedId = "Gui.ValidationRules.MaxLength";

    #endregion



    #region Properties

    /// <summary>
    /// Gets and sets the maximum character length to test against.
    /// </summary>
    public int MaxLength { get; set; } = int.MaxValue;

    #endregion



    #region Methods

    /// <summary>Performs the validation on the given value.</summary>
    /// <param name="value">The value that is to be validated.</param>
    /// <param name="cultureInfo">The culture info.</param>
    /// <returns>
    /// <c>true</c> if the value is valid, otherwise <c>false</c>.
    /// </returns>
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
        // Null and empty are always valid. This check comes before the MaxLength check, so a bad
        // MaxLength is not noticed for empty input.
        string stringValue = value?.ToString();
        if (string.IsNullOrEmpty(stringValue))
        {
            return new ValidationResult(true, null);
        }

        // A MaxLength of zero or less throws instead of failing validation.
        if (MaxLength <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(MaxLength), MaxLength, $"Invalied value of maximum character length (VALUE: {MaxLength})");
        }

        // Length counts UTF-16 code units, so a surrogate pair counts as two characters.
        if (stringValue.Length <= MaxLength)
        {
            return new ValidationResult(true, null);
        }

        // Text in der aktuellen Sprache ausgeben
        string validationMessage = string.Format(ServiceLocator.Current.GetInstance<ITextProvider<string>>().GetText(MaxLengthExceedId), MaxLength);

        return new ValidationResult(false, validationMessage);
    }

    #endregion
}
