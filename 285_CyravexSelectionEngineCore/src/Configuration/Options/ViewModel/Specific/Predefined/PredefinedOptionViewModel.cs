// PredefinedOptionViewModel<TOption, TItem>: the drop-down view model of an option whose value is one of the entries it
// offers; the choice is written back on demand (missing from the first commit).
using System.Collections.ObjectModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Predefined;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Predefined
{
    public abstract class PredefinedOptionViewModel<TOption, TItem> : BaseOptionViewModel<TOption>
        where TOption : PredefinedOption<TItem>
    {
        private PredefinedValue<TItem> _selectedValue;

        protected PredefinedOptionViewModel(TOption option) : base(option)
        {
            AvailableValues = option.AvailableValues;
            _selectedValue = option.Value;
        }

        //Needed for decoration
        protected PredefinedOptionViewModel() : base(Guid.Empty)
        {
            AvailableValues = new ObservableCollection<PredefinedValue<TItem>>();
        }

        /// <summary>The option's entries (the same collection, so that a change of the offer shows).</summary>
        public ObservableCollection<PredefinedValue<TItem>> AvailableValues { get; }

        public PredefinedValue<TItem> SelectedValue
        {
            get => _selectedValue;
            set
            {
                if (ReferenceEquals(_selectedValue, value)) return;
                _selectedValue = value;
                OnPropertyChanged();
            }
        }

        public override void WriteValueIntoConfiguration()
        {
            if (Option() is { } option) option.Value = SelectedValue;
        }

        public override bool IsValueDifferentFromConfiguration()
        {
            return Option() is { } option && !ReferenceEquals(option.Value, SelectedValue);
        }
    }
}
