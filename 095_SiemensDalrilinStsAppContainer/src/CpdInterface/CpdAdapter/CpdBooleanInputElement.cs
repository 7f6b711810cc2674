/*
 * Adapts an engine BooleanInputElement to the boolean CPD adapter interface by passing reads and
 * writes through to the wrapped element. The constructor subscribes to the element's change events
 * and re-raises them as change notices for this adapter's own properties, so bound views refresh.
 */
using System.ComponentModel;
using Sts.Engine;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter
{
    public class CpdBooleanInputElement : ICpdElementAdapter<bool>, INotifyPropertyChanged
    {
        private readonly BooleanInputElement booleanInputElement;

        public event PropertyChangedEventHandler PropertyChanged;

        private CpdBooleanInputElement() {}

        /// <summary>
        /// The subscription dereferences the argument, so passing null throws
        /// NullReferenceException here.
        /// </summary>
        public CpdBooleanInputElement(BooleanInputElement booleanInputElement)
        {
            this.booleanInputElement = booleanInputElement;
            this.booleanInputElement.PropertyChanged += this.BooleanInputElement_PropertyChanged;
        }
        
        /// <summary>
        /// The incoming property name is ignored, so any change to the wrapped element raises
        /// Value, DisplayText, IsVisible and IsEnabled in turn.
        /// </summary>
        private void BooleanInputElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Value)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.DisplayText)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsVisible)));
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsEnabled)));
        }

        public string DisplayText => this.booleanInputElement.DisplayText;

        public bool Value
        {
            get => this.booleanInputElement.Value;
            set
            {
                // An assignment equal to the current value returns early, so UpdateValue is called
                // only when the value actually changes.
                if (this.Value == value) { return; }

                this.booleanInputElement.UpdateValue(value);
            }
        }

        public bool IsVisible => this.booleanInputElement.IsVisible;
        public bool IsEnabled => this.booleanInputElement.IsEnabled;
    }
}
