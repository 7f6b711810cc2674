using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels
{
    /// <summary>
    /// Value that can be present in a <see cref="EnumOptionViewModel"/>.
    /// </summary>
    internal class EnumOptionValueViewModel : ViewModelBase
    {
        public EnumOptionValueViewModel(string optionId, string valueId, ITranslatorFactory translator)
        {
            // The translation key is the option id and the value id joined by a dot.
            Text = translator.ForText($"{optionId}.{valueId}");
        }

        /// <summary>
        /// Gets the text of the value.
        /// </summary>
        public IProgramText Text { get; }
    }

    /// <summary>
    /// A value of the enum <typeparamref name="T"/>, whose text is looked up under its member name.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Value}")]
    internal class EnumOptionValueViewModel<T> : EnumOptionValueViewModel where T : struct
    {
        public EnumOptionValueViewModel(string optionId, T value, ITranslatorFactory translator)
            : base(optionId, value.ToString(), translator)
        {
            Value = value;
        }

        public T Value { get; }
    }

    /// <summary>
    /// Allows selecting only a single <see cref="EnumOptionValueViewModel"/> from a collection of
    /// <see cref="Values"/>.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Value}")]
    internal abstract class EnumOptionViewModel : ViewModelBase
    {
        /// <summary>
        /// When set, Values[0] is the no-selection entry, which is not an
        /// EnumOptionValueViewModel&lt;T&gt;.
        /// </summary>
        private readonly bool _addNoSelection;

        /// <summary>
        /// Creates a new <see cref="EnumOptionViewModel"/>.
        /// </summary>
        /// <param name="optionId">Translation index for both the option title and values.</param>
        /// <param name="values">Possible values.</param>
        /// <param name="addNoSelection">Whether to add a no-selection option.</param>
        /// <param name="translator">Localization method.</param>
        protected EnumOptionViewModel(
            string optionId,
            IEnumerable<EnumOptionValueViewModel> values,
            bool addNoSelection,
            ITranslatorFactory translator
        )
        {
            _addNoSelection = addNoSelection;

            Title = translator.ForText(optionId);
            if (addNoSelection)
            {
                // Added before the real values so that it is always the first entry.
                Values.Add(new EnumOptionValueViewModel(optionId, "NoSelection", translator));
            }

            foreach (var value in values)
            {
                Values.Add(value);
            }
        }

        /// <summary>
        /// Gets the localized title of the option.
        /// </summary>
        public IProgramText Title { get; }

        /// <summary>
        /// Gets all available option values.
        /// </summary>
        public ObservableCollection<ViewModelBase> Values { get; } = new ObservableCollection<ViewModelBase>();

        /// <summary>
        /// Sets or gets the selected option.
        /// </summary>
        /// <remarks>
        /// Only a string representation of the enum.
        /// </remarks>
        public ViewModelBase Value
        {
            get
            {
                // The no-selection entry is skipped because GetSelectedValue casts every entry to
                // the typed value model.
                var valuesSkippingNoSelection = _addNoSelection ? Values.Skip(1) : Values;

                // With nothing selected this falls back to the first entry. That is the
                // no-selection entry, or the first real value when none was added, even though the
                // source then holds null.
                return GetSelectedValue(valuesSkippingNoSelection) ?? Values.First();
            }

            set
            {
                // Picking the first entry clears the value only when it is the no-selection entry.
                // Otherwise the first entry is a real value.
                if (ReferenceEquals(value, Values.First()) && _addNoSelection)
                {
                    UnselectValue();
                    return;
                }

                SetSelectedValue(value);
            }
        }

        protected abstract ViewModelBase GetSelectedValue(IEnumerable<ViewModelBase> viewModels);

        protected abstract void SetSelectedValue(ViewModelBase viewModel);

        protected abstract void UnselectValue();
    }

    /// <summary>
    /// Allows selecting only a single <see cref="EnumOptionValueViewModel"/> from a collection of
    /// <typeparamref name="T"/>s.
    /// </summary>
    internal class EnumOptionViewModel<T> : EnumOptionViewModel where T : struct
    {
        private readonly Func<T?> _valueGetter;
        private readonly Action<T?> _valueSetter;

        /// <summary>
        /// Offers every value of T in Enum.GetValues order. T must be an enum type, or
        /// Enum.GetValues throws.
        /// </summary>
        public EnumOptionViewModel(
            string optionId,
            Func<T?> valueGetter,
            Action<T?> valueSetter,
            ITranslatorFactory translator,
            bool addNoSelection = true,
            bool multipleColumns = false
        ) : base(
            optionId,
            from v in Enum.GetValues(typeof(T)).Cast<T>()
            select new EnumOptionValueViewModel<T>(optionId, v, translator),
            addNoSelection,
            translator)
        {
            _valueGetter = valueGetter;
            _valueSetter = valueSetter;
            MultipleColumns = multipleColumns;
        }

        /// <summary>
        /// Whether the view lays the values out in several columns.
        /// </summary>
        public bool MultipleColumns { get; }

        /// <summary>
        /// Offers only the given values, in the order given.
        /// </summary>
        public EnumOptionViewModel(
            string optionId,
            IEnumerable<T> values,
            Func<T?> valueGetter,
            Action<T?> valueSetter,
            ITranslatorFactory translator,
            bool addNoSelection = true
        ) : base(
            optionId,
            from v in values
            select new EnumOptionValueViewModel<T>(optionId, v, translator),
            addNoSelection,
            translator)
        {
            _valueGetter = valueGetter;
            _valueSetter = valueSetter;
        }

        protected override ViewModelBase GetSelectedValue(IEnumerable<ViewModelBase> viewModels)
        {
            var value = _valueGetter();
            if (!value.HasValue)
            {
                return null;
            }

            // Returns null when the stored value is not among the offered values.
            return viewModels.Cast<EnumOptionValueViewModel<T>>().FirstOrDefault(v => Equals(v.Value, value.Value));
        }

        /// <summary>
        /// Call this after the value changes outside this view model, so that the view reads Value
        /// again.
        /// </summary>
        public void Refresh()
        {
            OnPropertyChanged(nameof(Value));
        }

        protected override void SetSelectedValue(ViewModelBase viewModel)
        {
            var value = (EnumOptionValueViewModel<T>)viewModel;
            _valueSetter(value.Value);
        }

        protected override void UnselectValue()
        {
            _valueSetter(null);
        }
    }

    /// <summary>
    /// Common Values.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Value}")]
    internal class StringOptionValueViewModel : ViewModelBase
    {
        public StringOptionValueViewModel(string value, string text)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; }

        public string Value { get; }
    }
}
