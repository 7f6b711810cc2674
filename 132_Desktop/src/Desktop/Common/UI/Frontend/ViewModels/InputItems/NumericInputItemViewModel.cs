/*
 * Numeric input view model without unit handling. Update copies availability, value and validity
 * from a SingleInputItem, and edits to Value or ValueAsDouble are stored back when they differ
 * from the provider's value.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller.InputItems;
using Desktop.Common.UI.Backend.Interfaces;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.UI.Frontend.ViewModels.InputItems
{
    public class NumericInputItemViewModel : InputItemBaseViewModel, IInputItemViewModel
    {
        /// <summary>
        /// Shared fallback for Update when the provider's value is null.
        /// </summary>
        private static readonly NumericInputValue Default = new NumericInputValue(null, 0, false, 0, null, null);
        private NumericInputValue _value = Default;
        private bool _isAvailable;
        private double? _valueAsDouble;

        private SingleInputItem<NumericInputValue> DataProvider { get; }

        public NumericInputItemViewModel(string nameTextId, string unitTextId, SingleInputItem<NumericInputValue> dataProvider) :
            base(nameTextId, unitTextId)
        {
            DataProvider = dataProvider;
        }

        public bool IsAvailable
        {
            get => _isAvailable;
            set => SetProperty(ref _isAvailable, value);
        }

        public double? ValueAsDouble
        {
            get => _valueAsDouble;
            set
            {
                if (SetProperty(ref _valueAsDouble, value))
                {
                    // Builds a new value from the typed number with no explicit digit count,
                    // keeping the units, limits and flags of the current Value. A null number
                    // gives a null domain value.
                    Value = new NumericInputValue(value == null ? null : new Siemens.Sizer.Significance.SZDouble(value.Value),
                        Value.UserUnitId, Value.UnitGroupId, Value.MinValue, Value.MaxValue, Value.IsReadOnly,
                        Value.NumberType, Value.FixSigDigits);
                }
            }
        }

        public NumericInputValue Value
        {
            get => _value;
            set
            {
                // Skipping the store when the provider already holds an equal value keeps Update
                // from writing the provider's value back.
                if (SetProperty(ref _value, value) &&
                    !EqualityComparer<NumericInputValue>.Default.Equals(DataProvider.Value, value))
                {
                    DataProvider.Store(value);
                }

                // This write updates the double directly and does not rebuild or re-enter Value.
                SetProperty(ref _valueAsDouble, value.DomainValue?.Value, nameof(ValueAsDouble));
            }
        }

        public void Initialize()
        {
            Update();
        }

        public bool IsIncomplete()
        {
            var wizardViewModelDataProvider = DataProvider;
            // Incomplete only when a provider exists, is available, and reports an invalid value.
            return wizardViewModelDataProvider != null && DataProvider.IsAvailable && !DataProvider.IsValid;
        }

        public void Update()
        {
            IsAvailable = DataProvider.IsAvailable;
            Value = DataProvider.Value ?? Default;
            IsValid = DataProvider.IsValid;
        }
    }
}
