/*
 * Numeric option for a long whose range comes from the field's number information. A field-info
 * update copies Min and Max, truncated to long, and clamps Value into that range. Value raises
 * value-changed only on a real change, and a reset sets it back to Minimum.
 */
using System;
using System.Linq;
using System.Diagnostics;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options
{
    [DebuggerDisplay("{Value}")]
    internal class IntegerOptionViewModel : OptionViewModel
    {
        private long _maximum;
        private long _minimum;
        private long _value;

        public IntegerOptionViewModel(string headerTextId, CalculationField field, ITranslatorFactory translator)
            : base(headerTextId, field, translator, false)
        {
        }

        public long Maximum
        {
            get { return _maximum; }
            set
            {
                if (_maximum.Equals(value)) return;
                _maximum = value;
                OnPropertyChanged("Maximum");
            }
        }

        public long Minimum
        {
            get { return _minimum; }
            set
            {
                if (_minimum.Equals(value)) return;
                _minimum = value;
                OnPropertyChanged("Minimum");
            }
        }

        public long Value
        {
            get { return _value; }
            set
            {
                if (Equals(_value, value)) return;
                _value = value;
                OnPropertyChanged("Value");
                RaiseValueChanged();
            }
        }

        protected override void OnFieldInfoChanged(FieldInformation fieldInfo)
        {
            var numberInfo = fieldInfo as NumberFieldInformation;
            
            // The cast truncates toward zero, so a Min of 0.5 becomes 0 and a Max of 99.9 becomes
            // 99.
            Minimum = (long)numberInfo.Min;
            Maximum = (long)numberInfo.Max;

            // Clamped after the new range is set, so Value 150 with range 0 to 100 becomes 100.
            Value = Math.Min(Maximum, Math.Max(Minimum, Value));
        }

        public override void ResetValue()
        {
            // Minimum is 0 until field info has been applied.
            Value = Minimum;
        }
    }
}
