/*
 * Numeric input whose user unit is chosen from a list. The domain value is kept in the technical
 * unit, and the number shown in ValueAsDouble is converted to and from the selected unit.
 * SelectedItem and Value.UserUnitId mirror each other: choosing a unit rebuilds Value with the new
 * unit, and the base Value setter then recomputes the displayed number. ValueList and KeyValueList
 * are filled once, in the order of the unit ids passed to the constructor.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.UI.Frontend.ViewModels.InputItems
{
    public class NumericInputAttributeWithUnitSelectionViewModel<TAttributeId> : NumericInputAttributeViewModel<TAttributeId>
    {
        /// <summary>
        /// Unit texts only, in the same order as KeyValueList.
        /// </summary>
        public List<string> ValueList { get; } = new List<string>();

        private List<SerializableKeyValuePair<object, string>> _keyValueList =
            new List<SerializableKeyValuePair<object, string>>();

        private UnitId _selectedItem;

        public NumericInputAttributeWithUnitSelectionViewModel(string nameTextId, List<UnitId> unitIds,
            SingleNumericInputItem<TAttributeId> dataProvider, IUnitGlobalization unitGlobalization)
            : base(nameTextId, string.Empty, dataProvider)
        {
            FillValueList(unitIds, unitGlobalization);
        }

        private void FillValueList(List<UnitId> unitIds, IUnitGlobalization unitGlobalization)
        {
            ValueList.Clear();
            var keyValueList = new List<SerializableKeyValuePair<object, string>>();
            foreach (var unitId in unitIds)
            {
                // Each key is the UnitId itself, boxed, paired with its localized text.
                var unitText = unitGlobalization.GetUnitText(unitId);
                ValueList.Add(unitText);
                keyValueList.Add(new SerializableKeyValuePair<object, string>(unitId, unitText));
            }
            // A new list is assigned so the setter raises a change notification. ValueList, by
            // contrast, is refilled in place.
            KeyValueList = keyValueList;
        }

        public List<SerializableKeyValuePair<object, string>> KeyValueList
        {
            get => _keyValueList;
            private set => SetProperty(ref _keyValueList, value);
        }

        public UnitId SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (SetProperty(ref _selectedItem, value))
                {
                    // Only the user unit changes and the domain value stays the same, so the view
                    // shows the same quantity in the new unit.
                    Value = new NumericInputValue(Value.DomainValue, SelectedItem,
                        Value.UnitGroupId, Value.MinValue, Value.MaxValue, Value.IsReadOnly,
                        Value.NumberType, Value.FixSigDigits);
                }
            }
        }

        public override void Update()
        {
            base.Update();
            // Brings the selection in line with the unit of the value just read from the provider.
            SelectedItem = Value.UserUnitId;
        }

        public override NumericInputValue GetPropertyValueFromPropertyValueAsDouble(double? value)
        {
            var valueAsDouble = value;
            if (valueAsDouble != null)
            {
                var unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();
                // The typed number is in the user unit and is converted to the technical unit
                // before it becomes the domain value.
                valueAsDouble = unitGlobalization.ConvertValueToTechUnit(new Siemens.Sizer.Significance.SZDouble(valueAsDouble.Value, (byte)Significance), Value.UnitGroupId, Value.UserUnitId);
            }
            return new NumericInputValue(valueAsDouble == null ? null : new Siemens.Sizer.Significance.SZDouble(valueAsDouble.Value, (byte)Significance), Value.UserUnitId, Value.UnitGroupId, Value.MinValue, Value.MaxValue,
                Value.IsReadOnly, Value.NumberType, Value.FixSigDigits);
        }

        protected override NumericInputValue GetPropertyValueFromPropertyValue(NumericInputValue value)
        {
            // Returned unchanged because the base rebuild would stamp this model's Unknown unit
            // ids over the value's own units.
            return value;
        }

        protected override double? GetPropertyValueAsDoubleFromPropertyValue(NumericInputValue value)
        {
            var asDouble = value.DomainValue?.Value;

            if (value.DomainValue != null)
            {
                var tgl = Desktop.Common.Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();
                // The domain value, held in the technical unit, is shown converted into
                // Value.UserUnitId. A null domain value gives null.
                asDouble = tgl.ConvertValueFromTechUnit(value.DomainValue.Value, value.UnitGroupId, value.UserUnitId);
            }
            return asDouble;
        }
    }
}
