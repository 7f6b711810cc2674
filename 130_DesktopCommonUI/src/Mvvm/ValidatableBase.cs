// Base for view models that carry a validity flag (IValidatable), written from its callers in 151 and 172.
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.Mvvm
{
    public abstract class ValidatableBase : BindableBase, IValidatable
    {
        private bool _isValid = true;

        public bool IsValid
        {
            get => _isValid;
            set => SetProperty(ref _isValid, value);
        }
    }
}
