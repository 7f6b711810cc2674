/*
 * Two-way view model for a numeric attribute with a unit. Value holds the full numeric value and
 * is kept in step with ValueAsDouble, the plain number the view edits. Update pulls availability,
 * editability, value and validity from the data provider. Edits flow back through the Value
 * setter, which stores to the provider only when the new value differs from what the provider
 * holds. The ValuePropertySetterRunning flag stops the two setters from feeding each other in a
 * loop, and derived classes change the conversions by overriding the three virtual value methods.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Interfaces;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using Siemens.Sizer.UnitHandling;

namespace Desktop.Common.UI.Frontend.ViewModels.InputItems
{
    public class NumericInputAttributeViewModel<TAttributeId> : InputItemBaseViewModel, IInputItemViewModel
    {
        /// <summary>
        /// Shared fallback that Update uses when the provider has no value.
        /// </summary>
        private static readonly NumericInputValue Default = new NumericInputValue(null, 0, false, 0, null, null);
        private int _significance;
        private NumericInputValue _value = Default;
        private double? _valueAsDouble;
        private bool _isAvailable;
        private bool _isEditable;

        private SingleNumericInputItem<TAttributeId> DataProvider { get; }

        public UnitGroupId UnitGroupId { get; }

        public UnitId UserUnitId { get; }

        /// <summary>
        /// True only while the Value setter runs, so the ValueAsDouble write it makes is not turned
        /// back into a new Value.
        /// </summary>
        private bool ValuePropertySetterRunning { get; set; }

        public NumericInputAttributeViewModel(string nameTextId, string unitTextId, SingleNumericInputItem<TAttributeId> dataProvider, UnitGroupId unitGroupId, UnitId userUnitId) :
            base(nameTextId, unitTextId)
        {
            DataProvider = dataProvider;
            UnitGroupId = unitGroupId;
            UserUnitId = userUnitId;

            // An Unknown group or unit makes construction throw. After both checks pass, the tech
            // unit is taken as the group's default tech unit.
            if (unitGroupId == UnitGroupId.Unknown)
            {
                throw new ArgumentOutOfRangeException(nameof(unitGroupId));
            }

            if (userUnitId == UnitId.Unknown)
            {
                throw new ArgumentOutOfRangeException(nameof(userUnitId));
            }

            var unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();
            TechUnitId = unitGroupInfo.GetDefaultUnit4Tech(unitGroupId);
        }

        public NumericInputAttributeViewModel(string nameTextId, string unitTextId, SingleNumericInputItem<TAttributeId> dataProvider) :
            base(nameTextId, unitTextId)
        {
            DataProvider = dataProvider;
            // Without units, all three unit ids stay Unknown. The unit-selection subclass uses
            // this constructor and keeps the unit in Value instead.
            UnitGroupId = UnitGroupId.Unknown;
            UserUnitId = UnitId.Unknown;
            TechUnitId = UnitId.Unknown;
        }

        public int Significance
        {
            get => _significance;
            set => SetProperty(ref _significance, value);
        }

        public double? ValueAsDouble
        {
            get => _valueAsDouble;
            set
            {
                if (SetProperty(ref _valueAsDouble, value))
                {
                    // Only set value if this is not from view value changed
                    if (!ValuePropertySetterRunning)
                    {
                        // An edit from the view rebuilds Value using the current Significance as
                        // the digit count. For example, typing 2.5 with Significance 7 gives a
                        // domain value of 2.5 at 7 digits, with limits and flags copied from the
                        // current Value.
                        Value = GetPropertyValueFromPropertyValueAsDouble(value);
                    }
                }
            }
        }

        public virtual NumericInputValue GetPropertyValueFromPropertyValueAsDouble(double? value)
        {
            return new NumericInputValue(value == null ? null : new Siemens.Sizer.Significance.SZDouble(value.Value, (byte)Significance), UserUnitId, UnitGroupId, Value.MinValue, Value.MaxValue,
                Value.IsReadOnly, Value.NumberType, Value.FixSigDigits);
        }

        public bool IsAvailable
        {
            get => _isAvailable;
            set => SetProperty(ref _isAvailable, value);
        }

        public bool IsEditable
        {
            get => _isEditable;
            set => SetProperty(ref _isEditable, value);
        }

        public UnitId TechUnitId
        {
            get => _techUnitId;
            set => SetProperty(ref _techUnitId, value);
        }

        public NumericInputValue Value
        {
            get => _value;
            set
            {
                ValuePropertySetterRunning = true;
                // The incoming value is first rebuilt with this model's unit ids, so a value from
                // the provider takes the configured user unit and unit group.
                value = GetPropertyValueFromPropertyValue(value);
                // Comparing with the provider's value keeps Update, which assigns the provider's
                // own value, from storing it straight back.
                if (SetProperty(ref _value, value) &&
                     !EqualityComparer<NumericInputValue>.Default.Equals(DataProvider.Value, value))
                {
                    DataProvider.Store(value);
                }

                // A missing domain value resets Significance to 7 digits.
                Significance = value.DomainValue?.SigDigits ?? 7;

                var valueAsDouble = GetPropertyValueAsDoubleFromPropertyValue(value);

                // ValueAsDouble is updated only for a difference beyond the compare's tolerance.
                // The flag set above keeps that write from rebuilding Value.
                if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(ValueAsDouble, valueAsDouble))
                {
                    ValueAsDouble = valueAsDouble;
                }

                ValuePropertySetterRunning = false;
            }
        }

        protected virtual double? GetPropertyValueAsDoubleFromPropertyValue(NumericInputValue value)
        {
            return value.DomainValue?.Value;
        }

        protected virtual NumericInputValue GetPropertyValueFromPropertyValue(NumericInputValue value)
        {
            return new NumericInputValue(value.DomainValue, UserUnitId, UnitGroupId, value.MinValue, value.MaxValue, value.IsReadOnly,
                value.NumberType, value.FixSigDigits);
        }

        public void Initialize()
        {
            Update();
        }

        public bool IsIncomplete()
        {
            var singleViewModelDataProvider = DataProvider;
            // Incomplete means a provider exists, is available, and reports its value as invalid.
            return singleViewModelDataProvider != null && DataProvider.IsAvailable && !DataProvider.IsValid;
        }

        public virtual void Update()
        {
            IsAvailable = DataProvider.IsAvailable;
            IsEditable = DataProvider.IsEditable;
            // Value falls back to Default when the provider has none, so the setter never receives
            // null here.
            Value = DataProvider.Value ?? Default;
            IsValid = DataProvider.IsValid;
        }

        private UnitId _techUnitId;
    }
}
