/*
 * A yes/no option that starts at a default value, kept in DefaultValue. Setting Value raises
 * PropertyChanged only when the value really changes.
 */
using System.ComponentModel;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific
{
    /// <summary>
    /// A yes/no option; a change of <see cref="Value" /> is notified.
    /// </summary>
    public abstract class BaseBoolOption : ConfigurationPart, INotifyPropertyChanged
    {
        private bool _value;

        /// <summary>
        /// Defaults to false with an empty caption text id.
        /// </summary>
        protected BaseBoolOption() : this(false)
        {
        }

        protected BaseBoolOption(bool defaultValue, string textId = "") : base(textId)
        {
            DefaultValue = defaultValue;
            _value = defaultValue;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool DefaultValue { get; }

        public bool Value
        {
            get => _value;
            set
            {
                // Assigning the current value returns here, so listeners get no notification.
                if (_value == value)
                {
                    return;
                }

                _value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }
    }
}
