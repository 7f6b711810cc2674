// Missing type of this part, written from its callers (ValidateNestedAttribute, 089's view models): a view model that validates its data-annotated properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Base of view models whose properties carry validation attributes; the errors of each property are kept and
    /// reported through <see cref="INotifyDataErrorInfo"/>.
    /// </summary>
    public abstract class ValidatableViewModelBase : ViewModelBase, INotifyDataErrorInfo
    {
        private readonly Dictionary<string, List<string>> m_Errors = new Dictionary<string, List<string>>();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public virtual bool HasErrors => m_Errors.Count > 0;

        public IEnumerable GetErrors(string propertyName)
        {
            return propertyName != null && m_Errors.TryGetValue(propertyName, out var errors) ? errors : Enumerable.Empty<string>();
        }

        /// <summary>
        /// Validates <paramref name="value"/> against the attributes of the property and records its errors.
        /// </summary>
        public void ValidateProperty(string propertyName, object value)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateProperty(value, new ValidationContext(this) { MemberName = propertyName }, results);
            SetErrors(propertyName, results.Select(result => result.ErrorMessage).ToList());
        }

        /// <summary>
        /// Validates every property that carries a validation attribute.
        /// </summary>
        public void ValidateErrors()
        {
            foreach (var property in GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0
                         && p.GetCustomAttributes(typeof(ValidationAttribute), true).Length > 0))
            {
                ValidateProperty(property.Name, property.GetValue(this));
            }
        }

        /// <summary>
        /// Tells the bindings that the errors of the property (an empty name: of the whole object) changed.
        /// </summary>
        protected void OnErrorsChanged(string propertyName) => ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));

        private void SetErrors(string propertyName, List<string> errors)
        {
            bool hadErrors = HasErrors;
            bool changed = errors.Count > 0
                ? !m_Errors.TryGetValue(propertyName, out var old) || !old.SequenceEqual(errors)
                : m_Errors.ContainsKey(propertyName);
            if (errors.Count > 0)
            {
                m_Errors[propertyName] = errors;
            }
            else
            {
                m_Errors.Remove(propertyName);
            }

            if (changed)
            {
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            }

            if (hadErrors != HasErrors)
            {
                OnPropertyChanged(nameof(HasErrors));
            }
        }
    }
}
