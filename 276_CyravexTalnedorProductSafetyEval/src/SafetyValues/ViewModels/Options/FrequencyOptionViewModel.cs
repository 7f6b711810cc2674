/*
 * Frequency option built from a whole-number Amount and a chosen time span, combined into a
 * Frequency on each read of Value. Changing either part raises change notices for that part and
 * for Value, then value-changed. The selection starts on the first listed span, None. A reset sets
 * Amount to 1 and picks the first span other than None. Field information does not affect this
 * option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using System.Collections;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options
{
    internal class FrequencyOptionViewModel : OptionViewModel
    {
        private const string OptionId = "SafetyEvaluation.SafetyValues.TimeSpan";
        private readonly ITranslatorFactory _translator;
        private long _amount;
        private EnumOptionValueViewModel<FrequencyTimeSpan> _selectedTimeSpan;

        public FrequencyOptionViewModel(string headerTextId, CalculationField field, ITranslatorFactory translator)
            : base(headerTextId, field, translator, false)
        {
            _translator = translator;
            // Stores the iterator itself, so each enumeration of AvailableTimeSpanList builds new
            // entry objects; that is why selections are compared by enum value, not by reference.
            AvailableTimeSpanList = AvailableTimeSpans(translator);
            _selectedTimeSpan = AvailableTimeSpanList.FirstOrDefault();
        }

        public long Amount
        {
            get { return _amount; }
            set
            {
                if (_amount == value) return;
                _amount = value;
                OnPropertyChanged("Amount");
                OnPropertyChanged("Value");
                RaiseValueChanged();
            }
        }
        
        public IEnumerable<EnumOptionValueViewModel<FrequencyTimeSpan>> AvailableTimeSpanList { get; }

        public EnumOptionValueViewModel<FrequencyTimeSpan> SelectedTimeSpan
        {
            get { return _selectedTimeSpan; }
            set
            {
                // Compares enum values because the new entry may come from a different enumeration
                // than the stored one.
                if (_selectedTimeSpan.Value == value.Value) return;
                _selectedTimeSpan = value;
                OnPropertyChanged("SelectedTimeSpan");
                OnPropertyChanged("Value");
                RaiseValueChanged();
            }
        }

        public Frequency Value
        {
            get
            {
                // When the helper maps the span to TimeSpan.MaxValue, the amount is replaced by
                // NaN.
                var timespan = FrequencyTimeSpanHelper.ConvertToTimeSpan(SelectedTimeSpan.Value);
                return new Frequency(
                    timespan == TimeSpan.MaxValue ? double.NaN : Amount,
                    timespan);
            }
        }

        /// <summary>
        /// Yields the entries in display order, with None first and Week last.
        /// </summary>
        public IEnumerable<EnumOptionValueViewModel<FrequencyTimeSpan>> AvailableTimeSpans(ITranslatorFactory translator)
        {
            yield return new EnumOptionValueViewModel<FrequencyTimeSpan>(OptionId, FrequencyTimeSpan.None, translator);
            yield return new EnumOptionValueViewModel<FrequencyTimeSpan>(OptionId, FrequencyTimeSpan.Hour, translator);
            yield return new EnumOptionValueViewModel<FrequencyTimeSpan>(OptionId, FrequencyTimeSpan.Day, translator);
            yield return new EnumOptionValueViewModel<FrequencyTimeSpan>(OptionId, FrequencyTimeSpan.Month, translator);
            yield return new EnumOptionValueViewModel<FrequencyTimeSpan>(OptionId, FrequencyTimeSpan.Year, translator);
            yield return new EnumOptionValueViewModel<FrequencyTimeSpan>(OptionId, FrequencyTimeSpan.Week, translator);
        }

        protected override void OnFieldInfoChanged(FieldInformation fieldInfo)
        {
        }

        public override void ResetValue()
        {
            Amount = 1;
            // Takes the first span other than None, which is Hour in the order above; the fallback
            // applies only if no such span is yielded.
            SelectedTimeSpan = AvailableTimeSpans(_translator).FirstOrDefault(v => v.Value != FrequencyTimeSpan.None)
                   ?? AvailableTimeSpans(_translator).FirstOrDefault();
        }
    }
}
