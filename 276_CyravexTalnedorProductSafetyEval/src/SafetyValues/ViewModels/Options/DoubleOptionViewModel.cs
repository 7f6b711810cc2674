/*
 * Numeric option for a double whose range comes from the field's number information. A field-info
 * update sets Minimum and Maximum, clamps Value into that range, and derives a step size from the
 * value's order of magnitude. Setting Value raises value-changed only when it actually changes.
 * With isMaxDefault the maximum serves as the default instead of the minimum, both on reset and
 * when the clamped value sits at the minimum.
 */
using System;
using System.Linq;
using System.Diagnostics;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options
{
    [DebuggerDisplay("{Value}")]
    internal class DoubleOptionViewModel : OptionViewModel
    {
        private readonly bool _isMaxDefault;
        private double _maximum;
        private double _minimum;
        private double _stepSize;
        private double _value;

        public DoubleOptionViewModel(string headerTextId, CalculationField field, ITranslatorFactory translator)
            : base(headerTextId, field, translator, false)
        {
        }

        public DoubleOptionViewModel(string headerTextId, CalculationField field, ITranslatorFactory translator, bool isMaxDefault)
            : base(headerTextId, field, translator, false)
        {
            this._isMaxDefault = isMaxDefault;
        }

        public double Maximum
        {
            get { return _maximum; }
            set
            {
                if (_maximum.Equals(value)) return;

                _maximum = value;
                OnPropertyChanged("Maximum");
            }
        }

        public double Minimum
        {
            get { return _minimum; }
            set
            {
                if (_minimum.Equals(value))
                {
                    return;
                }

                _minimum = value;
                OnPropertyChanged("Minimum");
            }
        }

        public double StepSize
        {
            get { return _stepSize; }
            set
            {
                if (_stepSize.Equals(value))
                {
                    return;
                }

                _stepSize = value;
                OnPropertyChanged("StepSize");
            }
        }

        public double Value
        {
            get { return _value; }
            set
            {
                // Boxed Equals treats NaN as equal to NaN, so assigning NaN twice notifies only
                // once.
                if (Equals(_value, value)) return;
                _value = value;
                OnPropertyChanged("Value");
                RaiseValueChanged();
            }
        }

        private double CalculateStepSize()
        {
            // The step is one hundredth of the next power of ten. Value 250 gives ceiling(2.4) = 3
            // and 10^1 = 10. Value 0 gives 10^-infinity = 0, so Minimum is used.
            double log = Math.Ceiling(Math.Log(Value, 10));
            return Math.Max(Math.Pow(10, log - 2), Minimum);
        }

        protected override void OnFieldInfoChanged(FieldInformation fieldInfo)
        {
            // The field is expected to carry NumberFieldInformation.
            var numberInfo = fieldInfo as NumberFieldInformation;

            Minimum = numberInfo.Min;
            Maximum = numberInfo.Max;

            // Minimum and Maximum must be set before clamping. For example, Value 15 with range 0
            // to 10 becomes 10.
            Value = Math.Min(Maximum, Math.Max(Minimum, Value));
            // A value at the minimum counts as unset and moves to the maximum.
            if (_isMaxDefault && Value == Minimum)
            {
                Value = Maximum;
            }

            // Computed last so it reflects the clamped value.
            StepSize = CalculateStepSize();
        }

        public override void ResetValue()
        {
            // Uses whatever range is current, which is 0 to 0 before any field info; StepSize
            // stays 1 until the next field-info update.
            Value = _isMaxDefault ? Maximum : Minimum;
            StepSize = 1;
        }
    }
}
