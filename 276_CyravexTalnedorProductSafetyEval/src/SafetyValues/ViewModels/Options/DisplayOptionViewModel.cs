/*
 * Read-only display of one calculated result for a calculation field. Callers push results through
 * the SetValue overloads. Doubles and plain strings are stored as given, while booleans and enum
 * values are turned into translated text first. Each store raises change notices for Value and
 * IsVisible. Value formats the stored object on every read, using either the current culture or,
 * for fields outside a fixed list, ResultFormatter. Field information updates are ignored, and a
 * reset just empties the stored value.
 */
using System;
using System.Diagnostics;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options
{
    [DebuggerDisplay("{Value}")]
    internal class DisplayOptionViewModel : OptionViewModel
    {
        private readonly ICultureProvider _cultureProvider;
        private readonly CalculationField _field;
        private readonly ResultFormatter _formatter;
        private readonly ITranslatorFactory _translator;

        /// <summary>
        /// Holds a double or a string, or null when nothing has been set; both Value and IsVisible
        /// depend on it.
        /// </summary>
        private object _rawValue;

        public DisplayOptionViewModel(string headerTextId, CalculationField field, ICultureProvider cultureProvider, ITranslatorFactory translator)
            : base(headerTextId, field, translator, true)
        {
            this._field = field;
            this._cultureProvider = cultureProvider;
            _translator = translator;
            _formatter = new ResultFormatter(cultureProvider);
        }

        public override bool IsVisible
        {
            get
            {
                // A CcfPoints display stays hidden until a value arrives; other fields follow the
                // base visibility.
                if (_field == CalculationField.CcfPoints && _rawValue == null)
                {
                    return false;
                }

                return base.IsVisible;
            }
            set { base.IsVisible = value; }
        }

        internal object RawValue
        {
            get { return _rawValue; }
        }

        public string Value
        {
            get
            {
                // Null, NaN and infinite doubles all show as an empty string; strings and finite
                // doubles are formatted.
                if (_rawValue != null && (!(_rawValue is double) || double.IsFinite((double)_rawValue)))
                {
                    switch (DisplayModeForField())
                    {
                        case DisplayMode.Exponential:
                            // Exponential mode casts to double, so fields outside the ToString
                            // list are expected to receive SetValue(double).
                            return _formatter.FormatResult((double)_rawValue);
                        default:
                            // Uses the current culture, so 0.5 shows as 0,5 under a culture with a
                            // decimal comma.
                            return Convert.ToString(_rawValue, _cultureProvider.GetCurrentCulture());
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Fields listed here get plain culture formatting; any field not listed gets exponential
        /// formatting.
        /// </summary>
        private DisplayMode DisplayModeForField()
        {
            switch (_field)
            {
                case CalculationField.None:
                case CalculationField.ArchitectureIso:
                case CalculationField.Dc:
                case CalculationField.Dc1:
                case CalculationField.Dc2:
                case CalculationField.Mttfd:
                case CalculationField.WearRelatedServiceLife:
                case CalculationField.Pfhd:
                case CalculationField.Pl:
                case CalculationField.Sil:
                case CalculationField.SilCl:
                case CalculationField.SafeStateViaTestingChannel:
                case CalculationField.MttfdTestingChannel:
                case CalculationField.CcfFactor:
                case CalculationField.CcfPoints:
                case CalculationField.ArchitecturalConstraints:
                    return DisplayMode.ToString;
                default:
                    return DisplayMode.Exponential;
            }
        }

        /// <summary>
        /// A display value has no range or step, so field limits need no handling here.
        /// </summary>
        protected override void OnFieldInfoChanged(FieldInformation fieldInfo)
        {
            // do nothing
        }

        public override void ResetValue()
        {
            this._rawValue = null;
            OnPropertyChanged("Value");
            // IsVisible is raised as well because its result depends on whether a value is stored.
            OnPropertyChanged("IsVisible");
        }

        private void SetRawValue(object value)
        {
            this._rawValue = value;
            OnPropertyChanged("Value");
            OnPropertyChanged("IsVisible");
        }

        public void SetValue(double value)
        {
            SetRawValue(value);
        }

        public void SetValue(bool value)
        {
            // Stores the translated Yes or No text rather than the boolean itself.
            SetRawValue(_translator.ForText(value ? "Yes" : "No").Text);
        }

        public void SetValue(ArchitectureIso value)
        {
            SetRawValue(GetTranslatorText("SafetyEvaluation.SafetyValues.ArchitectureIso", value));
        }

        public void SetValue(ArchitectureIec value)
        {
            SetRawValue(GetTranslatorText("SafetyEvaluation.SafetyValues.ArchitectureIec", value));
        }

        public void SetValue(SubsystemType subsystem)
        {
            SetRawValue(GetTranslatorText("SafetyEvaluation.SafetyValues.Subsystem", subsystem));
        }

        public void SetValue(SafeState value)
        {
            SetRawValue(GetTranslatorText("SafetyEvaluation.SafetyValues.SafeStateViaTestingChannel", value));
        }

        public void SetValue(CcfPoints value)
        {
            SetRawValue(GetTranslatorText("SafetyEvaluation.SafetyValues.CcfPoint", value));
        }
        
        public void SetValue(CcfFactors value)
        {
            SetRawValue(GetTranslatorText("SafetyEvaluation.SafetyValues.CcfFactor", value));
        }

        public void SetValue(TestingChannelMttfd value)
        {
            SetRawValue(GetTranslatorText("SafetyEvaluation.SafetyValues.TestingChannelMttfd", value));
        }

        public void SetValue(ArchitecturalConstraints value)
        {
            SetRawValue(GetTranslatorText("SafetyEvaluation.SafetyValues.ArchitecturalConstraint", value));
        }

        public void SetValue(PerformanceLevel value)
        {
            SetRawValue(GetTranslatorText("SafetyEvaluation.SafetyValues.Pl", value));
        }

        public void SetValue(SafetyIntegrityLevel value)
        {
            SetRawValue(GetTranslatorText("SafetyEvaluation.SafetyValues.Sil", value));
        }

        public void SetValue(string stringValue)
        {
            SetRawValue(stringValue);
        }

        /// <summary>
        /// Builds the text id from the prefix and the value's ToString. For example,
        /// CcfPoints.Smaller65 gives SafetyEvaluation.SafetyValues.CcfPoint.Smaller65.
        /// </summary>
        private string GetTranslatorText(string safetyValueId, object value)
        {
            return _translator.ForText(safetyValueId + "." + value).Text;
        }
    }
}
