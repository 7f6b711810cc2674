/*
 * Enum option list that adds translated info texts. One info text describes the option as a whole
 * and is fixed at construction. A second describes the currently selected value and is replaced on
 * each selection. Both text ids are built from the option id. Each `Has...` flag is true only when
 * the translated text is non-empty, so a view can hide empty info.
 */
using System;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;


namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.ViewModels
{
    internal class OptionWithInfoTextsViewModel<T> : EnumOptionViewModel<T> where T : struct
    {
        private readonly string _optionId;

        private readonly ITranslatorFactory _translator;
        private bool _hasValueInfo;
        private IProgramText _valueInfo;


        public OptionWithInfoTextsViewModel (string optionId, Func<T?> valueGetter, Action<T?> valueSetter, ITranslatorFactory translator, bool addNoSelection = true, bool multipleColumns = false)
            : base(optionId, valueGetter, valueSetter, translator, addNoSelection, multipleColumns)
        {
            _optionId = optionId;
            _translator = translator;

            // For example, the option id `SafetyEvaluation.NewFunction.PerformanceLevel` looks up
            // `SafetyEvaluation.NewFunction.PerformanceLevel.Info`. `HasInfo` is computed once and
            // never changes.
            Info = translator.ForText($"{optionId}.Info");
            HasInfo = !string.IsNullOrEmpty(Info.Text);
        }


        public IProgramText Info { get; }

        public bool HasInfo { get; }

        public IProgramText ValueInfo
        {
            get => _valueInfo;
            private set
            {
                // Uses the static `Equals`, which accepts null on either side; assigning the same
                // text again raises nothing.
                if (Equals(value, _valueInfo))
                {
                    return;
                }
                _valueInfo = value;
                OnPropertyChanged(nameof(ValueInfo));
            }
        }

        public bool HasValueInfo
        {
            get => _hasValueInfo;
            private set
            {
                if (value == _hasValueInfo)
                {
                    return;
                }
                _hasValueInfo = value;
                OnPropertyChanged(nameof(HasValueInfo));
            }
        }


        /// <summary>
        /// The base class updates the selection first. The cast assumes every selectable item is an
        /// `EnumOptionValueViewModel&lt;T&gt;`; any other type throws `InvalidCastException`. The
        /// value's `ToString` forms the key, giving `{optionId}.{enum member name}.Info`.
        /// </summary>
        protected override void SetSelectedValue (ViewModelBase viewModel)
        {
            base.SetSelectedValue(viewModel);

            var option = (EnumOptionValueViewModel<T>)viewModel;
            ValueInfo = _translator.ForText($"{_optionId}.{option.Value}.Info");
            HasValueInfo = !string.IsNullOrEmpty(ValueInfo.Text);
        }

        /// <summary>
        /// Clears both properties so that info from the previous value does not stay visible once
        /// nothing is selected.
        /// </summary>
        protected override void UnselectValue ()
        {
            base.UnselectValue();
            ValueInfo = null;
            HasValueInfo = false;
        }
    }
}
