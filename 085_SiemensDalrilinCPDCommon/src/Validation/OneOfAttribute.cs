using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Siemens.Dalrilin.CPD.Common.Validation
{
    /// <summary>
    /// Validates that the given property value is contained by an enumerable.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class OneOfAttribute : ValidationAttribute
    {
        /// <summary>
        /// Gets the name of the property holding the enumerable that contains the values that the given property value is validated against.
        /// </summary>
        public string AvailableValuesPropertyName { get; }

        /// <summary>
        /// Gets or sets the path in a object from which the value should be taken.
        /// Use this if you want to compare the property value e.g. with the Name of a base type that is a subtype of the type which is referenced by the given <see cref="AvailableValuesPropertyName"/>.
        /// </summary>
        public string AvailableValuesMemberPath { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OneOfAttribute" /> class.
        /// </summary>
        /// <param name="availableValuesPropertyName">The list that contains the values that the given property value is validated against</param>
        /// <param name="errorMessageTextId">The text id of the error message for invalid values.</param>
        public OneOfAttribute(string availableValuesPropertyName, string errorMessageTextId) : base(errorMessageTextId)
        {
            AvailableValuesPropertyName = availableValuesPropertyName;
        }

        /// <summary>
        /// Validates that the given <paramref name="value" /> is contained in the enumerable, whose name is provided in the contructor. Returns a successful validation for null values.
        /// </summary>
        /// <param name="value">The property value that should be validated.</param>
        /// <param name="validationContext">The context information about the validation operation.</param>
        /// <returns>
        /// An instance of the ValidationResult class.
        /// </returns>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            object validationContextObject = validationContext?.ObjectInstance;
            // The lookup is by name on the runtime type of the validated object, so the named
            // property must be public and must exist on the object being validated; otherwise
            // every value passes.
            PropertyInfo availableValuesProperty = validationContextObject?.GetType().GetProperty(AvailableValuesPropertyName);

            if (availableValuesProperty is not null &&
                typeof(IEnumerable).IsAssignableFrom(availableValuesProperty.PropertyType))
            {
                // Non-IEnumerable values and a null list both end up as null here.
                var realValues = (availableValuesProperty.GetValue(validationContextObject) as IEnumerable)?.Cast<object>();

                // Values may not be loaded yet -> don't validate yet
                if (realValues == null || !realValues.Any())
                {
                    return ValidationResult.Success;
                }

                // check whether the values shall be extracted from a sub path and extract them if necessary
                if (realValues.Any() && !String.IsNullOrEmpty(AvailableValuesMemberPath))
                {
                    PropertyInfo valuePath = realValues.First().GetType().GetProperty(AvailableValuesMemberPath);
                    realValues = realValues.Select(x => valuePath.GetValue(x));
                }

                // Contains uses default equality on boxed objects, so the value must match an
                // element's type and value, and a null value fails unless the list holds a null.
                if (!realValues.Contains(value))
                {
                    // ErrorMessage holds the text id passed to the constructor, not a resolved
                    // message.
                    return new ValidationResult(ErrorMessage, new[] { validationContext.MemberName });
                }
            }
            return ValidationResult.Success;
        }
    }
}
