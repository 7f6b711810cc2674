// PredefinedValue<T>, PredefinedOption<T>: an option whose value is one of the entries it offers, each a text with its
// value (missing from the first commit; the order-number drop-downs of the accessory selection are such options).
using System.Collections.ObjectModel;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Predefined
{
    public class PredefinedValue<T>
    {
        public PredefinedValue(string text, T value)
        {
            Text = text;
            Value = value;
        }

        /// <summary>What the entry shows.</summary>
        public string Text { get; }

        public T Value { get; }

        public override string ToString() => Text;
    }

    public class PredefinedOption<T> : DisplayOption
    {
        private PredefinedValue<T> _value;

        public PredefinedOption(string textId = "") : base(textId)
        {
        }

        public ObservableCollection<PredefinedValue<T>> AvailableValues { get; } = new();

        /// <summary>The chosen entry (null for none).</summary>
        public PredefinedValue<T> Value
        {
            get => _value;
            set
            {
                if (SetField(ref _value, value)) OnValueChanged();
            }
        }

        protected virtual void OnValueChanged()
        {
        }
    }
}
