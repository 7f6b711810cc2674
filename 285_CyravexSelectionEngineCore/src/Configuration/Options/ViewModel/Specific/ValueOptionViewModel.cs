// ValueOptionViewModel<T>, StringOptionViewModel, IntOptionViewModel, ReadOnlyStringOptionViewModel: view models of
// one-value options; the value shown follows the option and an edit is written back on demand (missing from the
// first commit).
using System.ComponentModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific
{
    /// <summary>
    /// Holds an edited copy of the option's value, follows changes made to the option and writes
    /// the copy back only when asked.
    /// </summary>
    public abstract class ValueOptionViewModel<T> : BaseOptionViewModel<IValueOption<T>>
    {
        private T _value;

        protected ValueOptionViewModel(IValueOption<T> option) : base(option)
        {
            // Starts from the option's current value, so a new view model shows no difference.
            _value = option.Value;
            // Only an option that raises PropertyChanged keeps the shown value current.
            if (option is INotifyPropertyChanged notifying) notifying.PropertyChanged += OnOptionChanged;
        }

        //Needed for decoration
        protected ValueOptionViewModel() : base(Guid.Empty)
        {
        }

        public T Value
        {
            get => _value;
            set
            {
                // Setting an equal value raises no notification, so writing 5 over 5 is silent.
                if (EqualityComparer<T>.Default.Equals(_value, value)) return;
                _value = value;
                OnPropertyChanged();
            }
        }

        private void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of Value is followed; it replaces any edit that has not been written
            // back yet.
            if (e.PropertyName == nameof(IValueOption<T>.Value) && Option() is { } option) Value = option.Value;
        }

        public override void WriteValueIntoConfiguration()
        {
            // Does nothing once the option can no longer be found.
            if (Option() is { } option) option.Value = Value;
        }

        public override bool IsValueDifferentFromConfiguration()
        {
            // If the option holds 5 and the edit is 7, this gives true; without an option, it
            // gives false.
            return Option() is { } option && !EqualityComparer<T>.Default.Equals(option.Value, Value);
        }

        public override void Dispose()
        {
            base.Dispose();
            // Unsubscribes so that later changes of the option no longer reach the disposed view
            // model.
            if (Option() is INotifyPropertyChanged notifying) notifying.PropertyChanged -= OnOptionChanged;
        }
    }

    /// <summary>
    /// The view model for options that hold text.
    /// </summary>
    public class StringOptionViewModel : ValueOptionViewModel<string>
    {
        public StringOptionViewModel(IValueOption<string> option) : base(option)
        {
        }

        //Needed for decoration
        public StringOptionViewModel()
        {
        }
    }

    /// <summary>
    /// The view model for options that hold a whole number.
    /// </summary>
    public class IntOptionViewModel : ValueOptionViewModel<int>
    {
        public IntOptionViewModel(IValueOption<int> option) : base(option)
        {
        }

        //Needed for decoration
        public IntOptionViewModel()
        {
        }
    }
}

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.ReadOnly
{
    /// <summary>Shows a text that the user does not edit: nothing is written back.</summary>
    public class ReadOnlyStringOptionViewModel : StringOptionViewModel
    {
        public ReadOnlyStringOptionViewModel(IValueOption<string> option) : base(option)
        {
        }

        //Needed for decoration
        public ReadOnlyStringOptionViewModel()
        {
        }

        /// <summary>
        /// The shown text still follows the option through the base class, but nothing is written
        /// back.
        /// </summary>
        public override void WriteValueIntoConfiguration()
        {
        }

        /// <summary>
        /// Never reports a difference, so this view model never counts as changed.
        /// </summary>
        public override bool IsValueDifferentFromConfiguration() => false;
    }
}
