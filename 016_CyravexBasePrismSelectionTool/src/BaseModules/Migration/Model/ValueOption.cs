/*
 * An option that holds a current Value and a DefaultValue of type T. Each setter stores the new
 * value and reports the previous one through NotifyPropertyChanged.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.Diagnostics;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    [DebuggerDisplay("Id={Id}, TextId={TextId}, DefaultValue={DefaultValue}, Value={Value}")]
    public class ValueOption<T> : Option
    {
        private T _defaultValue;
        private T _value;

        /// <summary>
        /// DefaultValue is not set here, so it stays default(T), for example null when T is string.
        /// </summary>
        public ValueOption(Ids id, string textId, T value) : base(id, textId)
        {
            Value = value;
        }

        public ValueOption(Ids id, string textId, T value, T defaultValue) : base(id, textId)
        {
            Value = value;
            DefaultValue = defaultValue;
        }

        public T DefaultValue
        {
            get => _defaultValue;
            set
            {
                var oldValue = _defaultValue;
                _defaultValue = value;
                NotifyPropertyChanged<T>(oldValue);
            }
        }

        public T Value
        {
            get => _value;
            set
            {
                var oldValue = _value;
                _value = value;
                // The notification fires on every assignment, even when the value does not change,
                // but only while RaiseEvents is true.
                NotifyPropertyChanged<T>(oldValue);
            }
        }
    }
}
