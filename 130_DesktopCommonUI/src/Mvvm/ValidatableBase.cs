// Base for view models that carry a validity flag (IValidatable), written from its callers in 151 and 172.
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.Mvvm
{
    /// <summary>
    /// Also validates its properties by their data annotations (INotifyDataErrorInfo): a property is checked when it
    /// is set, all of them on <see cref="Validate"/>; the load editors (172) read <see cref="HasErrors"/>.
    /// </summary>
    public abstract class ValidatableBase : BindableBase, IValidatable, INotifyDataErrorInfo
    {
        private bool _isValid = true;
        private readonly Dictionary<string, List<string>> _errors = new();

        public bool IsValid
        {
            get => _isValid;
            set => SetProperty(ref _isValid, value);
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public virtual bool HasErrors => _errors.Count > 0;

        /// <summary>When false, setting a property does not validate it (172's load cycle rows built without validation).</summary>
        protected bool RaiseValidationPropertyChange { get; set; } = true;

        public IEnumerable GetErrors(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return _errors.Values.SelectMany(e => e).ToList();
            }

            return _errors.TryGetValue(propertyName, out var errors) ? errors : Enumerable.Empty<string>();
        }

        protected override bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            var changed = base.SetProperty(ref storage, value, propertyName);
            if (changed && RaiseValidationPropertyChange)
            {
                ValidateProperty(propertyName);
            }

            return changed;
        }

        /// <summary>Checks every property that carries a validation attribute.</summary>
        public void Validate()
        {
            foreach (var property in GetType().GetProperties())
            {
                if (property.GetIndexParameters().Length == 0 && property.GetCustomAttributes(typeof(ValidationAttribute), true).Length > 0)
                {
                    ValidateProperty(property.Name);
                }
            }
        }

        private void ValidateProperty(string propertyName)
        {
            var property = propertyName == null ? null : GetType().GetProperty(propertyName);
            if (property == null || property.GetIndexParameters().Length > 0 || property.GetCustomAttributes(typeof(ValidationAttribute), true).Length == 0)
            {
                return;
            }

            var results = new List<ValidationResult>();
            Validator.TryValidateProperty(property.GetValue(this), new ValidationContext(this) { MemberName = propertyName }, results);
            var hadErrors = _errors.ContainsKey(propertyName);
            if (results.Count == 0)
            {
                _errors.Remove(propertyName);
                if (!hadErrors)
                {
                    return;
                }
            }
            else
            {
                _errors[propertyName] = results.Select(r => r.ErrorMessage).ToList();
            }

            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            OnPropertyChanged(nameof(HasErrors));
        }
    }
}
