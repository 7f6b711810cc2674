/*
 * An abstract value option that adds Min, Max and Interval bounds of the same type T as the value.
 * Each of the three setters stores the new value and then reports the previous one through
 * NotifyPropertyChanged. That report is delivered only while RaiseEvents is true.
 */
using System.Diagnostics;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    [DebuggerDisplay("Id={Id}, TextId={TextId}, Min={Min}, Max={Max}, Value={Value}")]
    public abstract class RangeOption<T> : ValueOption<T>
    {
        private T _max;
        private T _min;
        private T _interval;

        /// <summary>
        /// The base constructor sets Value before Min and Max are assigned here. Interval is not
        /// set, so it stays default(T) until a caller assigns it, for example 0 when T is int.
        /// </summary>
        protected RangeOption(Ids id, string textId, T min, T max, T value) : base(id, textId, value)
        {
            Min = min;
            Max = max;
        }

        public T Interval
        {
            get => _interval;
            set
            {
                var oldValue = _interval;
                _interval = value;
                // The setter notifies on every assignment, even when the new value equals the old
                // one. CallerMemberName supplies "Interval" as the property name.
                NotifyPropertyChanged<T>(oldValue);
            }
        }

        public T Max
        {
            get => _max;
            set
            {
                var oldValue = _max;
                _max = value;
                NotifyPropertyChanged<T>(oldValue);
            }
        }

        public T Min
        {
            get => _min;
            set
            {
                var oldValue = _min;
                _min = value;
                NotifyPropertyChanged<T>(oldValue);
            }
        }
    }
}
