using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.Windows.Controls.Validations;

/// <summary>
/// Validation rule that checks if the collection has no items.
/// </summary>
public class EmptyCollectionRule : ValidationRule
{
    /// <summary>
    /// The rule runs on the raw value before conversion. The second argument also runs it when the
    /// target is first bound, so a list that starts empty is flagged at once.
    /// </summary>
    public EmptyCollectionRule() : base(ValidationStep.RawProposedValue, true)
    {
    }

    /// <summary>
    /// Gets and sets id of the string of the error message.
    /// </summary>
    public string ErrorTextId { get; set; } = string.Empty;

    /// <summary>
    /// Performs the validation on the given value.
    /// </summary>
    /// <param name="value">The value that is to be validated.</param>
    /// <param name="cultureInfo">The culture info.</param>
    /// <returns>
    /// <c>true</c> if the value is valid, otherwise <c>false</c>.
    /// </returns>
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
        // Only IEnumerable<object> counts. Null, non-collections and collections of value types
        // such as List<int> all fail.
        if (value is IEnumerable<object> collection
                && collection.Any())
        {
            return new ValidationResult(true, null);
        }

        ITextProvider<string> stringProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();

        return new ValidationResult(false, stringProvider.GetText(ErrorTextId));
    }
}
