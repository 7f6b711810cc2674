// WizardOptionValueViewModel: one value of a list, article or graphic option of the configuration wizard, with its
// selection and count (missing from the first commit; written from WizardOptionViewModel, its caller).
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters
{
    internal class WizardOptionValueViewModel : ViewModelBase
    {
        private readonly ConfigurationWizardCore _core;
        private bool _isSelected;
        private int _count;

        public WizardOptionValueViewModel(WizardOptionViewModel parent, IBusinessObject option, IBusinessObject optionValue, ConfigurationWizardCore core, bool isSelected)
        {
            Parent = parent;
            Option = option;
            OptionValue = optionValue;
            _core = core;
            _isSelected = isSelected;
        }

        public WizardOptionViewModel Parent { get; }

        public IBusinessObject Option { get; }

        /// <summary>The value's business object; null for the empty item that clears the choice.</summary>
        public IBusinessObject OptionValue { get; }

        public string Text => OptionValue == null ? string.Empty : _core.GetText(OptionValue, TextTypes.Value);

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>The quantity of this value; a change is handed to the option.</summary>
        public int Count
        {
            get => _count;
            set
            {
                if (_count == value) return;
                _count = value;
                RaisePropertyChanged(nameof(Count));
                CountChanged?.Invoke(this);
            }
        }

        public event Action<WizardOptionValueViewModel> CountChanged;

        /// <summary>Sets the count without telling the option (aligning single-count values).</summary>
        public void ChangedValueCountWithoutEvents(int count)
        {
            _count = count;
            RaisePropertyChanged(nameof(Count));
        }
    }
}
