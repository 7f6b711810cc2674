/*
 * Base for the entries of a list, article or graphic option. Each entry keeps the wizard model,
 * its list value business object (null for an empty entry) and the parent option. It takes its
 * selection state from the helper at construction and again on Refresh. Subclasses supply the
 * value, the texts and the hook that runs when the selection is changed through IsSelected.
 */
using System;
using Cyravex.Business.Model;
using Cyravex.Talnedor.Product.ConfigurationWizard.Core;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels
{
    public abstract class ValueViewModel : ViewModelBase
    {
        bool _isSelected;

        protected int _valueCount;

        ConfigurationWizardModel _configurationWizardModel;

        IBusinessObject _optionListValue;

        IBusinessObject _parentOption;

        protected abstract void ChangedOptionListValueState();

        public abstract void ChangedValueCountWithoutEvents(int newCount);
        
        public abstract object GetValue();
        
        public abstract bool IsValueActiv { get; }

        public abstract bool IsValueVisible { get; }

        public abstract string OptionInternalName { get; }

        public abstract string OptionValue { get; }

        public abstract string OptionText { get; }

        protected event Action<int> ValueCountChanged;

        protected ValueViewModel(ConfigurationWizardModel configurationWizardModel,
            IBusinessObject optionListValue, IBusinessObject parentOption)
        {
            _configurationWizardModel = configurationWizardModel;
            _optionListValue = optionListValue;
            _parentOption = parentOption;

            _isSelected = ConfigurationWizardHelper.GetOptionValueSelectionState(_configurationWizardModel, _optionListValue,
                _parentOption);
        }

        public override void Dispose()
        {
            base.Dispose();

            _configurationWizardModel = null;
            _optionListValue = null;
            _parentOption = null;
        }

        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // An unchanged value returns early, so the subclass hook runs only on a real
                // change, and it runs before the change notification is raised.
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;
                ChangedOptionListValueState();

                RaisePropertyChanged("IsSelected");
            }
        }

        public override void Refresh()
        {
            // The field is set directly, so reloading the state from the model does not call
            // ChangedOptionListValueState and write the state back.
            _isSelected = ConfigurationWizardHelper.GetOptionValueSelectionState(_configurationWizardModel,
                _optionListValue, _parentOption);

            RaisePropertyChanged(nameof(IsSelected));
            RaisePropertyChanged(nameof(IsValueActiv));
            RaisePropertyChanged(nameof(IsValueVisible));
        }

        public int ValueCount
        {
            get => _valueCount;
            set
            {
                // Each assignment raises ValueCountChanged and the notification, even for an equal
                // value; subclasses can write the protected _valueCount to avoid both.
                _valueCount = value;
                ValueCountChanged?.Invoke(_valueCount);
                RaisePropertyChanged(nameof(ValueCount));
            }
        }
    }
}
